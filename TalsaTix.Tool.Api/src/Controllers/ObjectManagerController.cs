/*
 * Exposes an object repository over HTTP, where pages are listed by repository id and objects by
 * page id. Each action forwards route ids and request bodies to the injected object manager
 * service. Writes, deletes and cut or copy requests return the service's string, the lists return
 * response collections, and two updates return nothing. Routes use PUT for updates and DELETE for
 * removals, with POST for saves and searches.
 */
using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("objectManager")]
    public class ObjectManagerController : ApiController
    {
        private readonly IObjectManagerService _IObjectManagerService;

        public ObjectManagerController(IObjectManagerService objectManagerService)
        {
            _IObjectManagerService = objectManagerService;
        }

        [Route("getPages/{repoId}")]
        [HttpGet]
        public IEnumerable<PageDetailsResponse> getAllPages(long repoId)
        {
            // Lists the pages under the repository id taken from the path.
            return _IObjectManagerService.GetAllPagesByRepositoryId(repoId);
        }

        [Route("saveObject")]
        [HttpPost]
        public string saveObjectDetails(ObjectDetailsRequest objectDetailsRequest)
        {
            return _IObjectManagerService.saveObjectDetails(objectDetailsRequest);
        }

        [Route("saveRepository")]
        [HttpPost]
        public string saveRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest)
        {
            return _IObjectManagerService.saveRepositoryDetails(repositoryDetailsRequest);
        }

        [Route("updateRepository/{repoId}")]
        [HttpPut]
        public string updateRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest, long repoId)
        {
            return _IObjectManagerService.updateRepositoryDetails(repositoryDetailsRequest, repoId);
        }

        [Route("getObjects/{pageId}")]
        [HttpGet]
        public IEnumerable<ObjectDetailsResponse> getAllObjects(long pageId)
        {
            return _IObjectManagerService.GetAllObjectsByPageId(pageId);
        }

        [Route("deleteObject/{objectId}")]
        [HttpDelete]
        public string deleteObjectDetailsByObjectId(long objectId)
        {
            return _IObjectManagerService.deleteObjectDetailsByObjectId(objectId);
        }

        [Route("updateObjectDetails/{objectId}")]
        [HttpPut]
        public string updateObjectDetails(PageObjectDetails pageObjectDetailsRequest, long objectId)
        {
            return _IObjectManagerService.updateObjectDetails(pageObjectDetailsRequest, objectId);
        }
        
        [Route("deletePage/{pageId}")]
        [HttpDelete]
        public string deletePageDetailsByPageId(long pageId)
        {
            return _IObjectManagerService.deletePageDetailsByPageId(pageId);
        }

        [Route("deleteRepository/{repoId}")]
        [HttpDelete]
        public string deleteRepositoryDetailsByRepoId(long repoId)
        {
            return _IObjectManagerService.deleteRepositoryDetailsByRepoId(repoId);
        }

        [Route("updatePageDetails/{pageId}")]
        [HttpPut]
        public string updatePageDetails(ObjectDetailsRequest pageDetailsRequest, long pageId)
        {
            // Page updates reuse ObjectDetailsRequest, the same body type used to save objects,
            // keyed by the pageId in the path.
            return _IObjectManagerService.updatePageDetails(pageDetailsRequest, pageId);
        }

        [Route("objectUtility")]
        [HttpPost]
        public string objectUtility(ObjectUtilityRequest objectUtilityRequest)
        {
            return _IObjectManagerService.exceuteObjectCutCopy(objectUtilityRequest);
        }

        [Route("pageUtility")]
        [HttpPost]
        public string pagetUtility(PageUtilityRequest pagetUtilityObject){
            return _IObjectManagerService.exceutePageCutCopy(pagetUtilityObject);
        }

        [Route("getRepoName/{projectId}")]
        [HttpGet]
        public Dictionary<string, List<RepositoryDetails>> repositoryName(long projectId)
        {
            // Returns the service's map from a string key to lists of repositories for the given
            // project.
            return _IObjectManagerService.repositoryName(projectId);
        }
        [Route("compareRepos/{repoId1}/{repoId2}")]
        [HttpGet]
        public RepositoryComparisionResponse CompareRepositories(long repoId1, long repoId2)
        {
            // Both repository ids come from the path; the comparison result is the service's
            // response object as is.
            return _IObjectManagerService.CompareRepositories(repoId1, repoId2);
        }

        [Route("updateFromBrowser/{objectId}")]
        [HttpPut]
        public void updateFromBrowser(long objectId, ObjectDetailsRequest objectDetailsRequest)
        {
            _IObjectManagerService.updateFromBrowser(objectId, objectDetailsRequest);
        }

        [Route("updateAIEngine/{repoId}")]
        [HttpPut]
        public void updateAIEngine( long repoId)
        {
            _IObjectManagerService.updateAIEngine( repoId);
        }


        [Route("updateObject")]
        [HttpPost]
        public string saveRepositoryDetails(IEnumerable<RepositoryDetails> repositoryDetails)
        {
            return _IObjectManagerService.saveRepositoryDetails(repositoryDetails);
        }

        [Route("getLocatedObjects")]
        [HttpPost]
        public IEnumerable<PageDetailsResponse> getAllMatchedObjectsInRepository(LocateObjectRequest locateObjectRequest)
        {
            // Search criteria come in the POST body; matches come back grouped as page responses.
            return _IObjectManagerService.getAllMatchedObjectInRepository(locateObjectRequest);
        }
    }
}
