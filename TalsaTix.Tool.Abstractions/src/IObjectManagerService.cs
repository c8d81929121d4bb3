using System.Collections.Generic;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Abstractions
{
    /// <summary>
    /// Manages object repositories, the pages inside them and the objects on each page. It covers
    /// create, update and delete at each level, cut and copy between pages and repositories,
    /// comparison of two repositories, updates from a browser or an AI engine, and search. Most
    /// write methods report their outcome as a string.
    /// </summary>
    public interface IObjectManagerService
    {
        IEnumerable<PageDetailsResponse> GetAllPagesByRepositoryId(long repoId);
        /// <summary>
        /// Saves an object from its details request.
        /// </summary>
        string saveObjectDetails(ObjectDetailsRequest bbjectDetailsRequest);
        /// <summary>
        /// Overloaded below with a version that saves a whole sequence of repository details at
        /// once.
        /// </summary>
        string saveRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest);
        IEnumerable<ObjectDetailsResponse> GetAllObjectsByPageId(long pageId);
        string updateRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest, long repoId);
        string deleteObjectDetailsByObjectId(long objectId);
        string updateObjectDetails(PageObjectDetails pageObjectDetailsRequest, long objectId);
        string deletePageDetailsByPageId(long pageId);
        string deleteRepositoryDetailsByRepoId(long repoId);
        string updatePageDetails(ObjectDetailsRequest pageDetailsRequest, long pageId);
        string exceuteObjectCutCopy(ObjectUtilityRequest objectUtilityRequest);
        /// <summary>
        /// Returns repository lists grouped under string keys for one project.
        /// </summary>
        Dictionary<string,List<RepositoryDetails>> repositoryName(long projectId);
        string exceutePageCutCopy(PageUtilityRequest pagetUtilityObject);
        /// <summary>
        /// Compares the left-hand repository with the right-hand repository, in argument order.
        /// </summary>
        RepositoryComparisionResponse CompareRepositories(long LHRepoId, long RHRepoId);
        /// <summary>
        /// Returns nothing, so a caller gets no status string for this update.
        /// </summary>
        void updateFromBrowser(long objectId, ObjectDetailsRequest objectDetailsRequest);
        string updateAIEngine(long repoId);
        string saveRepositoryDetails(IEnumerable<RepositoryDetails> repositoryDetails);
        /// <summary>
        /// Returns the pages whose objects match the locate request.
        /// </summary>
        IEnumerable<PageDetailsResponse> getAllMatchedObjectInRepository(LocateObjectRequest locateObjectRequest);
    }
}
