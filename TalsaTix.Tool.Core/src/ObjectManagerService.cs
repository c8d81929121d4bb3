/*
 * Manages a three-level object repository through a unit of work: repositories
 * (OR_repositorydetails, whose id is MenuId), pages that belong to a repository, and objects that
 * belong to a page, each carrying a JSON property string and image files on disk. Read methods
 * project rows into response models, turning stored JSON text into lists of CustomObject
 * name/value pairs and prefixing stored relative image paths with the VirtualPath or BasePath of
 * the ORConfig row whose StorageType is "Local". Write methods insert, update or delete through
 * repositories, call Save after an insert before reading the new row's id, and finish with Commit.
 * Cut/copy moves or duplicates pages and objects, giving them names made unique with "_n"
 * suffixes. Repository comparison matches pages and objects by the text before the first
 * underscore in their names and marks them with colour codes 1, 2 and 3.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Exceptions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TalsaTix.Tool.Core
{
    /// <summary>
    /// Keeps no state besides the injected unit of work and logger, so each call queries the data
    /// afresh; updateRepositoryDetails is an explicit interface implementation and is reachable
    /// only through IObjectManagerService.
    /// </summary>
    public class ObjectManagerService : IObjectManagerService
    {
        /// <summary>
        /// Every repository comes from this unit of work; writes follow the order
        /// Insert/Update/Delete, then Save, then Commit once the whole operation is done.
        /// </summary>
        readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        public ObjectManagerService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            this._logger = logger;

        }
        /// <summary>
        /// Returns every page of the repository, deleted ones included, since there is no IsDeleted
        /// filter here; IsDeleted is copied so callers can tell them apart. ToList runs the
        /// projection immediately, so a malformed PageProperties string fails during this call
        /// rather than later.
        /// </summary>
        public IEnumerable<PageDetailsResponse> GetAllPagesByRepositoryId(long repoId)
        {
            this._logger.Debug("ObjectManagerService.GetAllPagesByRepositoryId method calling.");
            // Read once and reused for every row of the projection below.
            ORConfig orConfig = getConfigDetails();

            var pages = from p in _unitOfWork.GetRepository<PageDetails>().Get()
                        where p.RepositoryId == repoId
                        select p;
            if (pages != null)
            {
                var pageDetailsResponse = (from p in pages
                                           select new PageDetailsResponse
                                           {
                                               PageId = p.PageId,
                                               PageName = p.PageName,
                                               ImageName = $"{orConfig.VirtualPath}{p.PageImageName?.Replace("\\", "/")}",
                                               RepositoryId = p.RepositoryId,
                                               CreatedByUserId = p.CreatedByUserId,
                                               CreatedDate = p.CreatedDate,
                                               ModifiedByUserId = p.ModifiedByUserId,
                                               CreatedBy = p.CreatedBy,
                                               ModifiedBy = p.ModifiedBy,
                                               PageProperties=getUpdatedJsonString(p.PageProperties),
                                               IsDeleted=p.IsDeleted

                                           }).ToList();

                this._logger.Debug("ObjectManagerService.GetAllPagesByRepositoryId method called.");
                return pageDetailsResponse;
            }
            return null;
        }


        /// <summary>
        /// A RepositoryType of exactly "Local" maps to the parent menu "Local Repository"; any
        /// other value maps to "Global Repository". A repository counts as a duplicate when title,
        /// parent menu, type and project all match, and the outcome is reported as a message
        /// string, never as an exception.
        /// </summary>
        public string saveRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest)
        {

            string title = repositoryDetailsRequest.RepositoryType == "Local" ? "Local Repository" : "Global Repository";
            // MenuId is a value type, so FirstOrDefault yields 0 when no menu has this title, and
            // 0 is then used as the parent id.
            int parentMenuId= _unitOfWork.GetRepository<Menu>().Queryable().Where(m => m.Title == title).Select(y => y.MenuId).FirstOrDefault();
            var repository = (from o in _unitOfWork.GetRepository<OR_repositorydetails>().Queryable()
                              where o.Title == repositoryDetailsRequest.Title && o.ParentMenuId == parentMenuId && o.RepositoryType == repositoryDetailsRequest.RepositoryType && o.ProjectId==repositoryDetailsRequest.ProjectId
                              select o).FirstOrDefault();

            // On a duplicate nothing is written; the entity built below only supplies the title
            // for the message.
            if (repository != null)
            {
                OR_repositorydetails objectRepository = new OR_repositorydetails()
                {
                    Title = repositoryDetailsRequest.Title,


                };
                return "object repository " + objectRepository.Title + " already exits in the project ";
            }
            else
            {
                OR_repositorydetails repositoryDetails = new OR_repositorydetails()
                {
                    Title = repositoryDetailsRequest.Title,
                    Description = repositoryDetailsRequest.Description,
                    RoleTypeId = repositoryDetailsRequest.RoleTypeId,
                    CreatedBy = repositoryDetailsRequest.CreatedBy,
                    ParentMenuId = parentMenuId,
                    ImagePath = repositoryDetailsRequest.ImagePath,
                    DisplayOrder = repositoryDetailsRequest.DisplayOrder,
                    RepositoryType = repositoryDetailsRequest.RepositoryType,
                    PageState = repositoryDetailsRequest.PageState,
                    ProjectId = repositoryDetailsRequest.ProjectId
                };

                // The new row is inserted, flushed and committed in one call, so it is durable
                // when "repository saved" is returned.
                _unitOfWork.GetRepository<OR_repositorydetails>().Insert(repositoryDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                return "repository saved";

            }

        }

        /// <summary>
        /// Unlike the page listing, soft-deleted objects are left out; ObjectImageName is
        /// dereferenced without a null check, so every listed object needs an image name, and
        /// backslashes become slashes to form a URL under VirtualPath.
        /// </summary>
        public IEnumerable<ObjectDetailsResponse> GetAllObjectsByPageId(long pageId)
        {
            this._logger.Debug("ObjectManagerService.GetAllObjectsByPageId method calling.");

            ORConfig orConfig = getConfigDetails();
            var objectDetailsResponse = (from o in _unitOfWork.GetRepository<ObjectDetails>().Get()
                                         where o.PageId == pageId && !o.IsDeleted
                                         select new ObjectDetailsResponse()
                                         {
                                             ObjectId = o.ObjectId,
                                             ObjectName = o.ObjectName,
                                             PageId = o.PageId,
                                             ImageName = $"{orConfig.VirtualPath}{o.ObjectImageName.Replace("\\", "/")}",
                                             ObjectProperties = getUpdatedJsonString(o.ObjectProperties),
                                             CreatedByUserId =o.CreatedByUserId,
                                             CreatedDate=o.CreatedDate,
                                             ModifiedByUserId=o.ModifiedByUserId,
                                             CreatedBy=o.CreatedBy,
                                             ModifiedBy=o.ModifiedBy,
                                             IsDeleted=o.IsDeleted
                                         }
                                         ).ToList();

            this._logger.Debug("ObjectManagerService.GetAllObjectsByPageId method called.");
            return objectDetailsResponse;
        }
        /// <summary>
        /// Finds or creates the named page in the repository, then for each requested object
        /// inserts a row, writes its images under BasePath and records their relative paths. All
        /// rows go through a single Commit at the end; any exception is logged in full and replaced
        /// by an ApiExcecuteException with a generic message.
        /// </summary>
        public string saveObjectDetails(ObjectDetailsRequest objectDetailsRequest)
        {
            this._logger.Debug("ObjectManagerService.saveObjectDetails method calling.");

            try
            {
                PageDetails pageDetails = new PageDetails();

                // Yields 0 when no active user has this name, and 0 is then stored as
                // CreatedByUserId.
                long userId = getUserIdByUserName(objectDetailsRequest.userName);
                ORConfig orConfig = getConfigDetails();

                if (objectDetailsRequest.pageName != null)
                {
                    // Page lookup is by repository id and exact page name; only when nothing
                    // matches is a new page created.
                    pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.RepositoryId == objectDetailsRequest.repositoryId && x.PageName == objectDetailsRequest.pageName).FirstOrDefault();
                    if (pageDetails == null)
                    {
                        PageDetails pageDetail = new PageDetails()
                        {
                            PageName = objectDetailsRequest.pageName,
                            RepositoryId = objectDetailsRequest.repositoryId,
                            PageProperties = JsonConvert.SerializeObject(objectDetailsRequest.pageProperties),
                            CreatedBy = objectDetailsRequest.userName,
                            CreatedByUserId = userId,
                            CreatedDate = DateTime.Now

                        };
                        // Save runs before the page is used so that its PageId is available for
                        // the object rows and the folder name below.
                        pageDetail = _unitOfWork.GetRepository<PageDetails>().Insert(pageDetail);
                        _unitOfWork.Save();
                        pageDetails = pageDetail;
                    }
                }


                // Each object is inserted and saved on its own, so its ObjectId exists before the
                // image file name is built from it.
                foreach (var pageObject in objectDetailsRequest.pageObjectDetails)
                {
                    var objectDetails = new ObjectDetails()
                    {
                        ObjectName = getUniquesObjectNameByPage(pageDetails.PageId, pageObject.objectName),
                        PageId = pageDetails.PageId,
                        ObjectProperties = JsonConvert.SerializeObject(pageObject.objectProperties),
                        CreatedBy = objectDetailsRequest.userName,
                        CreatedByUserId = userId,
                        CreatedDate = DateTime.Now
                    };
                    objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Insert(objectDetails);
                    _unitOfWork.Save();

                    string dynamicPath = "project_" + objectDetailsRequest.projectId + "\\" + "user_" + userId + "\\" + "repository_" + objectDetailsRequest.repositoryId + "\\" + "page_" + pageDetails.PageId + "\\";
                    string path = $"{orConfig.BasePath}{dynamicPath}";
                    // Directory.CreateDirectory also creates any missing parent folders, so the
                    // whole chain appears on the first save for a page.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    string objectFileName = "object_" + objectDetails.ObjectId + ".png";
                    // Drops a data-URL header up to the first comma, e.g.
                    // "data:image/png;base64,iVBOR..." decodes only "iVBOR..."; with no comma
                    // IndexOf returns -1, so the start index is 0 and the whole string is decoded.
                    // Text that is not valid Base64 throws, which lands in the catch below.
                    var objectImage = Convert.FromBase64String(pageObject.objectImage.Substring(pageObject.objectImage.IndexOf(',') + 1));
                    // WriteAllBytes replaces any existing file of the same name.
                    File.WriteAllBytes(path + objectFileName, objectImage);
                    // Only the relative part is stored; readers prepend VirtualPath or BasePath
                    // when building the image location.
                    objectDetails.ObjectImageName = dynamicPath + objectFileName;

                    if (pageObject.pageImage != null)
                    {
                        // This per-object snapshot of the page is named
                        // page_{PageId}_{ObjectId}.png, so each object keeps its own copy.
                        string objectMappedPageFileName = "page_" + pageDetails.PageId + "_" + objectDetails.ObjectId + ".png";
                        var pageImageForEachObject = Convert.FromBase64String(pageObject.pageImage.Substring(pageObject.pageImage.IndexOf(',') + 1));
                        File.WriteAllBytes(path + objectMappedPageFileName, pageImageForEachObject);
                        objectDetails.PageImageName = dynamicPath + objectMappedPageFileName;
                    }

                    // This page-level file has one name per page, so every object on the page
                    // shares it.
                    string pageFileName = "page_" + pageDetails.PageId + ".png";

                    if (pageObject.pageImage != null && pageObject.pageImage.Length > 50)// if the image string is too small then ignore storing it 
                    {
                        if (!File.Exists(path + pageFileName))// if same page present no need to override as it is not used for mapping anywhere 
                        {
                            var pageImage = Convert.FromBase64String(pageObject.pageImage.Substring(pageObject.pageImage.IndexOf(',') + 1));
                            File.WriteAllBytes(path + pageFileName, pageImage);
                            // PageImageName is set only when this shared file is first written, so
                            // later saves leave the stored name unchanged.
                            pageDetails.PageImageName = dynamicPath + pageFileName;
                            _unitOfWork.GetRepository<PageDetails>().Update(pageDetails);
                        }
                    }

                    // The second Update and Save persist the image names, which could only be
                    // known after the first Save produced the ObjectId.
                    _unitOfWork.GetRepository<ObjectDetails>().Update(objectDetails);
                    _unitOfWork.Save();
                }
                // One Commit covers the page and all objects; an exception before this point skips
                // it, although files already written stay on disk.
                _unitOfWork.Commit();
            }
            catch (Exception ex)
            {
                // The full exception goes only to the log; the thrown exception carries a fixed
                // message and no inner exception.
                this._logger.Error("Something went wrong" + ex?.ToString());
                throw new ApiExcecuteException("Something went wrong.try again!");
            }

            this._logger.Debug("ObjectManagerService.saveObjectDetails method called.");
            return "data saved successfully.";

        }
        /// <summary>
        /// Matches user names without regard to case by lower-casing both sides, considers only
        /// active users, and returns 0 when none match.
        /// </summary>
        private long getUserIdByUserName(string userName)
        {
            return _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName.ToLower() == userName.ToLower() && x.IsActive == true).Select(y => y.UserId).FirstOrDefault();
        }
        /// <summary>
        /// Takes the first ORConfig whose StorageType is "Local", or null if none exists; its
        /// BasePath is used for file writes and its VirtualPath for image URLs in responses.
        /// </summary>
        private ORConfig getConfigDetails()
        {
            return _unitOfWork.GetRepository<ORConfig>().Queryable().FirstOrDefault(x => x.StorageType == "Local");
        }

        /// <summary>
        /// repoId is compared with MenuId, which serves as the repository id throughout; only Title
        /// and Description change, and a missing repository is reported in the returned message.
        /// </summary>
        string IObjectManagerService.updateRepositoryDetails(RepositoryDetailsRequest repositoryDetailsRequest, long repoId)
        {
            var repoDetails = _unitOfWork.GetRepository<OR_repositorydetails>().Queryable().Where(x => x.MenuId == repoId).FirstOrDefault();

            if (repoDetails != null)
            {
                repoDetails.Title = repositoryDetailsRequest.Title;
                repoDetails.Description = repositoryDetailsRequest.Description;

                _unitOfWork.GetRepository<OR_repositorydetails>().Update(repoDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                return $"Repository updated sucessfully";
            }
            else
            {
                return $"No Repository found with the repoId: {repoId}";
            }
        }

        /// <summary>
        /// Removes the object row through Delete rather than setting IsDeleted. An exception inside
        /// the try goes to the console and is swallowed, in which case the initial empty string is
        /// returned.
        /// </summary>
        public String deleteObjectDetailsByObjectId(long objectId)
        {
            this._logger.Debug("ObjectManagerService.deleteObjectDetailsByObjectId method calling...");
            String response = "";

            // This lookup is outside the try, so a failure here reaches the caller.
            var objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == objectId).FirstOrDefault();

            try
            {
                if (objectDetails != null)
                {
                    _unitOfWork.GetRepository<ObjectDetails>().Delete(objectDetails);
                    _unitOfWork.Save();
                    _unitOfWork.Commit();
                    response = "The data deleted successfully based on the ObjectId - " + objectId;
                }
                else
                {
                    response = "The ObjectId - " + objectId + " does not exist..!";
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("========= " + ex?.ToString());
            }

            this._logger.Debug("ObjectManagerService.deleteObjectDetailsByObjectId method called!");
            return response;
        }
        /// <summary>
        /// The new name is stored as given; unlike inserts and cut/copy it is not passed through
        /// getUniquesObjectNameByPage, so it can repeat a name already on the page.
        /// </summary>
        public string updateObjectDetails(PageObjectDetails pageObjectDetailsRequest, long objectId)
        {
            var objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == objectId).FirstOrDefault();

            if (objectDetails != null)
            {
                objectDetails.ObjectName = pageObjectDetailsRequest.objectName;

                _unitOfWork.GetRepository<ObjectDetails>().Update(objectDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                return $"ObjectDetails updated sucessfully";
            }
            else
            {
                return $"No Object found with the objectId: {objectId}";
            }
        }

        /// <summary>
        /// The page and all its objects are deleted before a single Save and Commit, so they are
        /// removed together; exceptions are written to the console and swallowed, leaving an empty
        /// response.
        /// </summary>
        public String deletePageDetailsByPageId(long pageId)
        {
            this._logger.Debug("ObjectManagerService.deletePageDetailsByPageId method calling...");
            String response = "";

            var pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.PageId == pageId).FirstOrDefault();

            try
            {
                if (pageDetails != null)
                {
                    _unitOfWork.GetRepository<PageDetails>().Delete(pageDetails);
                    deleteObjectDetailsByPageId(pageId);
                    _unitOfWork.Save();
                    _unitOfWork.Commit();
                    response = "The data deleted successfully based on the pageId - " + pageId;
                }
                else
                {
                    response = "The pageId - " + pageId + " does not exist..!";
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("========= " + ex?.ToString());
            }

            this._logger.Debug("ObjectManagerService.deletePageDetailsByPageId method called!");
            return response;
        }
        /// <summary>
        /// Marks every object of the page for deletion, soft-deleted ones included; it neither
        /// saves nor commits, so the caller must do both.
        /// </summary>
        private void deleteObjectDetailsByPageId(long pageId)
        {
            var objectDetailsList = _unitOfWork.GetRepository<ObjectDetails>().Get().Where(o => o.PageId == pageId).ToList();
            if (objectDetailsList.Count != 0)
            {
                foreach (var item in objectDetailsList)
                {
                    _unitOfWork.GetRepository<ObjectDetails>().Delete(item);
                }
            }
        }

        /// <summary>
        /// Cascades from objects to pages to the repository itself; Save and Commit also run when
        /// the repository is not found. Unlike the other deletes, an exception is rethrown after
        /// being written to the console.
        /// </summary>
        public String deleteRepositoryDetailsByRepoId(long repoId)
        {
            this._logger.Debug("ObjectManagerService.deleteRepositoryDetailsByRepoId method calling...");
            String response = "";

            var repoDetails = _unitOfWork.GetRepository<OR_repositorydetails>().Queryable().Where(x => x.MenuId == repoId).FirstOrDefault();

            try
            {
                if (repoDetails != null)
                {
                    deletePageDetailsByRepositoryId(repoId);
                    _unitOfWork.GetRepository<OR_repositorydetails>().Delete(repoDetails);
                    response = "The data deleted successfully based on the RepositoryId - " + repoId;
                }
                else
                {
                    response = "The RepositoryId - " + repoId + " does not exist..!";
                }
                _unitOfWork.Save();
                _unitOfWork.Commit();

            }
            catch (Exception ex)
            {
                Console.WriteLine("========= " + ex?.ToString());
                throw;
            }

            this._logger.Debug("ObjectManagerService.deleteRepositoryDetailsByRepoId method called!");
            return response;
        }

        /// <summary>
        /// For each page the objects are deleted before the page; nothing is saved here, and the
        /// caller's Save and Commit make the whole cascade take effect.
        /// </summary>
        private void deletePageDetailsByRepositoryId(long repoId)
        {
            this._logger.Debug("ObjectManagerService.deletePageDetailsByRepositoryId method calling...");
            var pageDetailsList = _unitOfWork.GetRepository<PageDetails>().Get().Where(o => o.RepositoryId == repoId).ToList();

            if (pageDetailsList.Count != 0)
            {
                foreach (var item in pageDetailsList)
                {
                    deleteObjectDetailsByPageId(item.PageId);
                    _unitOfWork.GetRepository<PageDetails>().Delete(item);
                }
            }
            else
            {
                Console.WriteLine(" Sorry! No Pages associated with the Repository whose RepositoryId - " + repoId);
            }

            this._logger.Debug("ObjectManagerService.deletePageDetailsByRepositoryId method called!");
        }

        /// <summary>
        /// The stored name gets the repository id appended, e.g. "Login" in repository 12 becomes
        /// "Login_12"; comparison uses only the text before the first underscore, so both forms
        /// still match "Login".
        /// </summary>
        public string updatePageDetails(ObjectDetailsRequest pageDetailsRequest, long pageId)
        {
            var pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.PageId == pageId).FirstOrDefault();

            if (pageDetails != null)
            {
                pageDetails.PageName = pageDetailsRequest.pageName + "_" + pageDetails.RepositoryId;
                // Stored as the ToString of the request value, whereas inserts use
                // JsonConvert.SerializeObject; the readers parse the text with JObject.Parse, so
                // it must form a JSON object.
                pageDetails.PageProperties = pageDetailsRequest.pageProperties.ToString();

                _unitOfWork.GetRepository<PageDetails>().Update(pageDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                return $"pageDetails updated sucessfully";
            }
            else
            {
                return $"No page found with the pageId: {pageId}";
            }
        }
        /// <summary>
        /// Flattens one level of a JSON object into name/value pairs. Example:
        /// {"id":"user","attrs":{"a":"b"}} gives ("id","user") and ("attrs","{\"a\":\"b\"}").
        /// Nested objects are re-serialized to JSON text, other values go through the explicit
        /// string conversion, and JObject.Parse throws on text that is not a JSON object.
        /// </summary>
        private Object getUpdatedJsonString(String json)
        {
            var objJsonObject = JObject.Parse(json);
            List<CustomObject> propertyObjectDetails = new List<CustomObject>();
            foreach (var o in objJsonObject.Properties())
            {
                if (o.Value != null && o.Value.Type != JTokenType.Object)
                {
                    CustomObject obj = new CustomObject()
                    {
                        Property = o.Name,
                        Value = (string)o.Value
                    };
                    propertyObjectDetails.Add(obj);
                }
                else
                {
                    CustomObject obj = new CustomObject()
                    {
                        Property = o.Name,
                        Value = JsonConvert.SerializeObject(o.Value)
                    };
                    propertyObjectDetails.Add(obj);
                }
            }
            return propertyObjectDetails;
        }

        /// <summary>
        /// A copy inserts a new row on the target page that points to the same image file and
        /// properties; a cut moves the existing row. The action must equal "copy" or "cut" exactly;
        /// any other value changes nothing but still commits and returns "sucess".
        /// </summary>
        public string exceuteObjectCutCopy(ObjectUtilityRequest objectUtilityRequest)
        {
            try
            {
                var objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == objectUtilityRequest.objectId).FirstOrDefault();
                // For an unknown objectId the lookup returns null and reading ObjectName throws,
                // so the catch below returns "operation failed".
                string objectNameToInsert = objectDetails.ObjectName;
                if (objectDetails != null)
                {
                    // The name is made unique on the target page before either action, e.g. "btn"
                    // becomes "btn_1" if the target already has "btn".
                    objectNameToInsert = getUniquesObjectNameByPage(objectUtilityRequest.targetPageId, objectNameToInsert);

                    if ("copy".Equals(objectUtilityRequest.action))
                    {
                        var newObjectDetails = new ObjectDetails
                        {
                            ObjectName = objectNameToInsert,
                            PageId = objectUtilityRequest.targetPageId,
                            ObjectImageName = objectDetails.ObjectImageName,
                            ObjectProperties = objectDetails.ObjectProperties,
                            CreatedBy = objectUtilityRequest.createdBy
                        };
                        newObjectDetails = _unitOfWork.GetRepository<ObjectDetails>().Insert(newObjectDetails);
                        _unitOfWork.Save();
                    }
                    else if ("cut".Equals(objectUtilityRequest.action))
                    {
                        objectDetails.ObjectName = objectNameToInsert;
                        objectDetails.PageId = objectUtilityRequest.targetPageId;
                        objectDetails.CreatedBy = objectUtilityRequest.createdBy;
                        _unitOfWork.GetRepository<ObjectDetails>().Update(objectDetails);
                        _unitOfWork.Save();
                    }
                }
                _unitOfWork.Commit();
                return "sucess";
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug level and reported only through the "operation
                // failed" string, never thrown.
                this._logger.Debug("error occured in cut/copy of object " + ex?.ToString());
                return "operation failed";
            }

        }

        /// <summary>
        /// Groups the project's repositories into "local" and "global" lists by an exact
        /// RepositoryType of "Local" or "Global"; other types are skipped. Both keys are always
        /// present, possibly with empty lists, and each entry carries MenuId as both RepoId and
        /// value and Title as both RepoName and label.
        /// </summary>
        public Dictionary<string, List<RepositoryDetails>> repositoryName(long  projectId)
        {
           

            List<RepositoryDetails> localRepositoryList = new List<RepositoryDetails>();
            List<RepositoryDetails> localReposityList = new List<RepositoryDetails>();
            List<RepositoryDetails> globalReposityList = new List<RepositoryDetails>();
            Dictionary<string, List<RepositoryDetails>> dic = new Dictionary<string, List<RepositoryDetails>>();
            var repositoryDetails = (from x in _unitOfWork.GetRepository<OR_repositorydetails>().Get() where x.ProjectId==projectId select x).ToList();
            foreach (var repoName in repositoryDetails)
            {
                var ReposityDetailsObj = new TalsaTix.Tool.Abstractions.DomainModels.RepositoryDetails();
                ReposityDetailsObj.RepoId =repoName.MenuId;
                ReposityDetailsObj.value = repoName.MenuId;
                if (repoName.RepositoryType.Equals("Local"))
                {
                    ReposityDetailsObj.RepoName = repoName.Title;
                    ReposityDetailsObj.label = repoName.Title;
                    localReposityList.Add(ReposityDetailsObj);
                }
                else if (repoName.RepositoryType.Equals("Global"))
                {
                    ReposityDetailsObj.RepoName = repoName.Title;
                    ReposityDetailsObj.label = repoName.Title;
                    globalReposityList.Add(ReposityDetailsObj);

                }
            }
            dic.Add("local", localReposityList);
            dic.Add("global", globalReposityList);
            return dic;
        }
   

        /// <summary>
        /// A copy inserts a new page that shares the source's image path and properties and then
        /// duplicates its objects; a cut only reassigns the page, so its objects follow it through
        /// their unchanged PageId. Exceptions are swallowed without logging and reported as
        /// "cut/copy operation failed".
        /// </summary>
        public string exceutePageCutCopy(PageUtilityRequest pagetUtilityObject)
        {
            try
            {
                var pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.PageId == pagetUtilityObject.pageId).FirstOrDefault();
                if (pageDetails != null)
                {
                    string pageNameToInsert = pageDetails.PageName;
                    // Made unique within the target repository, e.g. "Login" becomes "Login_1"
                    // when the target already has "Login".
                    pageNameToInsert = getUniquePageNameByRepo(pageNameToInsert, pagetUtilityObject.targetRepoId);


                    //cut / copy page and insert page in target repositoty
                    if ("copy".Equals(pagetUtilityObject.action))
                    {
                        var newPageDetails = new PageDetails
                        {
                            PageName = pageNameToInsert,
                            RepositoryId = pagetUtilityObject.targetRepoId,
                            PageImageName = pageDetails.PageImageName,
                            PageProperties = pageDetails.PageProperties,
                            CreatedBy = pagetUtilityObject.createdBy,
                            CreatedDate = DateTime.Now
                        };
                        newPageDetails = _unitOfWork.GetRepository<PageDetails>().Insert(newPageDetails);
                        // Save runs before createPageObjects so that the new PageId exists for the
                        // object copies.
                        _unitOfWork.Save();
                        createPageObjects(pagetUtilityObject, newPageDetails.PageId);
                    }
                    else if ("cut".Equals(pagetUtilityObject.action))
                    {
                        pageDetails.PageName = pageNameToInsert;
                        pageDetails.RepositoryId = pagetUtilityObject.targetRepoId;
                        pageDetails.CreatedBy = pagetUtilityObject.createdBy;
                        _unitOfWork.GetRepository<PageDetails>().Update(pageDetails);
                        _unitOfWork.Save();
                    }
                    _unitOfWork.Commit();
                    return "sucess";
                }

                return "page Not Found";
            }
            catch (Exception ex)
            {
                return "cut/copy operation failed";
            }

        }
        /// <summary>
        /// Copies every object row of the source page, soft-deleted ones included since there is no
        /// IsDeleted filter, onto newPageId with its name, image path and properties. Errors are
        /// logged and swallowed, so rows saved before a failure are still committed by the caller.
        /// </summary>
        public void createPageObjects(PageUtilityRequest pagetUtilityRequest, long newPageId)
        {
            try
            {
                var objectDetailsList = _unitOfWork.GetRepository<ObjectDetails>().Get().Where(o => o.PageId == pagetUtilityRequest.pageId).ToList();
                if (objectDetailsList.Count != 0)
                {
                    foreach (var objectDetailsRecord in objectDetailsList)
                    {
                        var newObjectDetails = new ObjectDetails
                        {
                            ObjectName = objectDetailsRecord.ObjectName,
                            PageId = newPageId,
                            ObjectImageName = objectDetailsRecord.ObjectImageName,
                            ObjectProperties = objectDetailsRecord.ObjectProperties,
                            CreatedBy = pagetUtilityRequest.createdBy
                        };
                        newObjectDetails = _unitOfWork.GetRepository<ObjectDetails>().Insert(newObjectDetails);
                        _unitOfWork.Save();
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error("error occured while completing the copy/cut operation");
            }

        }

        /// <summary>
        /// Returns the name unchanged when the page has no object with exactly that name,
        /// soft-deleted ones included. Otherwise it tries suffixes: "btn" taken gives "btn_1"; the
        /// first pass strips the last character and appends 1, so "btn_1" is checked; if that is
        /// taken, "btn_2" is checked, and so on until a free name is found.
        /// </summary>
        public string getUniquesObjectNameByPage(long pageId, string objectName)
        {
            var objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.PageId == pageId && x.ObjectName == objectName).FirstOrDefault();
            if (objectDetails != null)
            {
                int i = 1;
                objectName = objectName + "_" + i;
                while (objectDetails != null)
                {
                    // if same object name in target exists then separate with number
                    objectName = objectName.Remove(objectName.Length - 1, 1) + i;
                    objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.PageId == pageId && x.ObjectName == objectName).FirstOrDefault();
                    i++;
                }
            }

            return objectName;

        }
        /// <summary>
        /// Works the same way as getUniquesObjectNameByPage, but within one repository: "Login"
        /// taken and "Login_1" taken gives "Login_2".
        /// </summary>
        public string getUniquePageNameByRepo(string pageName, long repoId)
        {
            var pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.RepositoryId == repoId && x.PageName == pageName).FirstOrDefault();
            if (pageDetails != null)
            {
                int i = 1;
                pageName = pageName + "_" + i;
                while (pageDetails != null)
                {
                    // if same page name in target exists then separate with number
                    pageName = pageName.Remove(pageName.Length - 1, 1) + i;
                    pageDetails = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.RepositoryId == repoId && x.PageName == pageName).FirstOrDefault();
                    i++;
                }
            }

            return pageName;

        }

        /// <summary>
        /// Runs the comparison in both directions so each side's pages and objects get colour codes
        /// relative to the other; the first call changes only the left-hand items and reads only
        /// names from the right-hand list.
        /// </summary>
        public RepositoryComparisionResponse CompareRepositories(long LHRepoId, long RHRepoId)
        {
            IEnumerable<PageDetailsResponse> pagesRepoId1 = GetAllPagesByRepositoryId(LHRepoId);
            IEnumerable<PageDetailsResponse> pagesRepoId2 = GetAllPagesByRepositoryId(RHRepoId);


            IEnumerable<PageDetailsResponse> LHRepositoryResponse = CompareRepoAndSetColourCode(pagesRepoId1, pagesRepoId2);
            IEnumerable<PageDetailsResponse> RHRepositoryResponse = CompareRepoAndSetColourCode(pagesRepoId2, pagesRepoId1);


            RepositoryComparisionResponse obj = new RepositoryComparisionResponse()
            {
                LHRepositoryPages = LHRepositoryResponse,
                RHRepositoryPages = RHRepositoryResponse
            };

            return obj;
        }

        /// <summary>
        /// Colours each page of the first list against the second: 1 when no page of the second
        /// list shares its base name, 2 when one does, and 3 when every object also compares as 3.
        /// Base name is the text before the first underscore, so "Login_12" and "Login_7" match.
        /// With an empty second list the page colour is left untouched, and the page's sorted
        /// objects are always attached as PageObjects.
        /// </summary>
        private IEnumerable<PageDetailsResponse> CompareRepoAndSetColourCode(IEnumerable<PageDetailsResponse> pagesRepoId1, IEnumerable<PageDetailsResponse> pagesRepoId2)
        {
            foreach (var page1 in pagesRepoId1)
            {
                // GetObjectsByPageId returns a materialized list, so re-enumerating this OrderBy
                // yields the same instances, and colour codes set in the loop below stay visible
                // through PageObjects.
                IEnumerable<ObjectDetailsResponse> objectsinPagesRepoId1 = GetObjectsByPageId(page1.PageId).OrderBy(obj => obj.ObjectName);

                foreach (var page2 in pagesRepoId2)
                {
                    // Each non-matching page sets colour 1 and the scan continues; the first match
                    // overrides it and the break below ends the scan, so later pages of the second
                    // list are not considered.
                    if (page1.PageName.Split('_')[0] != page2.PageName.Split('_')[0])
                    {
                        page1.ColorCode = 1;
                    }
                    else if (page1.PageName.Split('_')[0] == page2.PageName.Split('_')[0])
                    {
                        page1.ColorCode = 2;


                        var objectsinPagesRepoId2 = GetObjectsByPageId(page2.PageId);
                        // Counter counts every left-hand object and objectLastComaparisionCounter
                        // counts those that compared fully equal; with no left-hand objects both
                        // stay 0 and the page becomes 3.
                        int objectLastComaparisionCounter = 0;
                        int Counter = 0;
                        foreach (var object1 in objectsinPagesRepoId1)
                        {
                            foreach (var object2 in objectsinPagesRepoId2)
                            {
                                // Only the first right-hand object with the same base name is
                                // compared; a left-hand object with no counterpart keeps its
                                // colour and stops the page from reaching 3.
                                if (object1.ObjectName.Split('_')[0] == object2.ObjectName.Split('_')[0])
                                {
                                    // These casts hold because GetObjectsByPageId fills
                                    // ObjectProperties from ConstructJsonAsPerUI, which returns a
                                    // List<CustomObject>.
                                    int ColorCode = CompareObjectProperties((List<CustomObject>)object1.ObjectProperties, (List<CustomObject>)object2.ObjectProperties);
                                    object1.ColorCode = ColorCode;

                                    if (ColorCode == 3)
                                    {
                                        objectLastComaparisionCounter++;
                                    }
                                    break;
                                }
                            }
                            Counter++;
                        }
                        if (objectLastComaparisionCounter == Counter)
                        {
                            page1.ColorCode = 3;
                        }
                        break;

                    }
                }
                page1.PageObjects = objectsinPagesRepoId1;
            }
            return pagesRepoId1;
        }

        /// <summary>
        /// Marks each left-hand property 3 when some right-hand property has the same name and the
        /// same value by ordinal string equality, otherwise 1. Returns 3 when all match, including
        /// an empty left list, 2 when some match and 1 when none do. Example: left {id:a, name:b},
        /// right {id:a, name:c} gives id 3, name 1 and a result of 2. Extra right-hand properties
        /// do not affect the result.
        /// </summary>
        public int CompareObjectProperties(List<CustomObject> objectProperties1, List<CustomObject> objectProperties2)
        {
            int LHobjectType;

            int countLHpropertyMathcedinRHobjectProperty = 0;
            int countLHpropertyNOTMathcedinRHobjectProperty = 0;

            foreach (CustomObject customObject in objectProperties1)
            {
                Boolean isSamePropertyPresentInRHobject = false;

                var LHPropertyName = customObject.Property;
                var LHObjectValue = customObject.Value;

                foreach (CustomObject customObj in objectProperties2)
                {
                    if (LHPropertyName == customObj.Property && LHObjectValue == customObj.Value)
                    {
                        customObject.ColorCode = 3;
                        countLHpropertyMathcedinRHobjectProperty++;
                        isSamePropertyPresentInRHobject = true;
                        break;
                    }

                }
                if (!isSamePropertyPresentInRHobject)
                {
                    customObject.ColorCode = 1;
                    countLHpropertyNOTMathcedinRHobjectProperty++;
                }

            }

            if (countLHpropertyMathcedinRHobjectProperty == objectProperties1.Count)
            {
                LHobjectType = 3;
            }
            else if (countLHpropertyMathcedinRHobjectProperty > 0)
            {
                LHobjectType = 2;
            }
            else
            {
                LHobjectType = 1;
            }
            return LHobjectType;
        }

        /// <summary>
        /// First throws InvalidOperationException when no page has this id.
        /// </summary>
        public string getPageNameById(long pageId)
        {
            var pages = _unitOfWork.GetRepository<PageDetails>().Get().Where(o => o.PageId == pageId);
            var pageName = pages.Where(s => s.PageId == pageId).Select(s => s.PageName).First();
            return pageName;
        }

        /// <summary>
        /// Differs from GetAllObjectsByPageId: ObjectImageName is BasePath plus the stored relative
        /// path with backslashes kept, PageName is filled in, and properties carry labels from
        /// ConstructJsonAsPerUI. The page must exist, since getPageNameById throws otherwise, even
        /// when there are no objects.
        /// </summary>
        public IEnumerable<ObjectDetailsResponse> GetObjectsByPageId(long pageId)
        {
            ORConfig orConfig = getConfigDetails();

            var objects = _unitOfWork.GetRepository<ObjectDetails>().Get().Where(o => o.PageId == pageId && !o.IsDeleted);
            var pageName = getPageNameById(pageId);

            var objectDetailsResponse = (from o in objects
                                         select new ObjectDetailsResponse()
                                         {

                                             ObjectId = o.ObjectId,
                                             ObjectName = o.ObjectName,
                                             PageName = pageName,
                                             PageId = o.PageId,
                                             ObjectImageName = $"{orConfig.BasePath}{o.ObjectImageName}",
                                             ObjectProperties = ConstructJsonAsPerUI(o.ObjectProperties),
                                             CreatedByUserId = o.CreatedByUserId,
                                             CreatedDate = o.CreatedDate,
                                             ModifiedByUserId = o.ModifiedByUserId,
                                             CreatedBy = o.CreatedBy,
                                             ModifiedBy = o.ModifiedBy,
                                             IsDeleted = o.IsDeleted

                                         }
                                         ).ToList();

            return objectDetailsResponse;
        }

        /// <summary>
        /// Uses the same flattening as getUpdatedJsonString, but builds each pair through
        /// CreateObject so it also gets a label and a starting colour code of 1.
        /// </summary>
        private Object ConstructJsonAsPerUI(String json)
        {
            var objJsonObject = JObject.Parse(json);
            List<CustomObject> propertyObjectDetails = new List<CustomObject>();
            foreach (var o in objJsonObject.Properties())
            {
                if (o.Value != null && o.Value.Type != JTokenType.Object)
                {
                    CustomObject obj = CreateObject(o.Name, (string)o.Value);
                    propertyObjectDetails.Add(obj);
                }
                else
                {
                    CustomObject obj = CreateObject(o.Name, JsonConvert.SerializeObject(o.Value));
                    propertyObjectDetails.Add(obj);
                }
            }
            return propertyObjectDetails;
        }

        /// <summary>
        /// The label is "name :- value"; a value of 30 or more characters shows its first 30
        /// followed by "...", e.g. a 35-character value keeps 30 of them. The value must be
        /// non-null because its length is read.
        /// </summary>
        private CustomObject CreateObject(string property, string value)
        {
            int propertyValueLenght = value.ToString().Length;
            CustomObject obj = new CustomObject()
            {
                Property = property,
                Value = value,
                label = property + " :- " + (propertyValueLenght >= 30 ? value.ToString().Substring(0, 30) + "..." : value),
                ColorCode = 1
            };
            return obj;
        }

        /// <summary>
        /// Applies only the first entry of pageObjectDetails: replaces the object's properties and
        /// modifier and commits, then overwrites its image file at BasePath plus the stored
        /// relative path. The database change is committed before the file is written, so a file
        /// failure leaves the new properties in place; every exception is logged without details
        /// and rethrown.
        /// </summary>
        public void updateFromBrowser(long objectId, ObjectDetailsRequest objectDetailsRequest)
        {
            try
            {
                long userId = getUserIdByUserName(objectDetailsRequest.userName);
                ORConfig orConfig = getConfigDetails();
                var pageObjectDetails = objectDetailsRequest.pageObjectDetails.First();

                var objectDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == objectId).FirstOrDefault();
                objectDetails.ObjectProperties = JsonConvert.SerializeObject(pageObjectDetails.objectProperties);
                objectDetails.ModifiedBy = objectDetailsRequest.userName;
                // ModifiedByUserId comes straight from the request's userid, not from the user id
                // looked up by name above.
                objectDetails.ModifiedByUserId = objectDetailsRequest.userid;
                _unitOfWork.GetRepository<ObjectDetails>().Update(objectDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                string imagePath = objectDetails.ObjectImageName;
                string path = orConfig.BasePath + imagePath;
                // The data-URL header up to the first comma is stripped the same way as in
                // saveObjectDetails.
                var objectImage = Convert.FromBase64String(pageObjectDetails.objectImage.Substring(pageObjectDetails.objectImage.IndexOf(',') + 1));
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.WriteAllBytes(path, objectImage);
            }
            catch (Exception ex)
            {
                this._logger.Info("Exception occured while updating the object");
                throw;
            }
        }

        /// <summary>
        /// For a non-zero id that names an existing repository, builds one UpdateAIModel per
        /// non-deleted object, pairing the project's name with the object's name; the method
        /// returns "sucess" whether or not a repository was found.
        /// </summary>
        public string updateAIEngine(long repoId)
        {
            List<UpdateAIModel> updateAIModelList = new List<UpdateAIModel>();


            if (repoId != 0)
            {

                var repoDetails = _unitOfWork.GetRepository<OR_repositorydetails>().Queryable().Where(x => x.MenuId == repoId).FirstOrDefault();

                if (repoDetails != null)
                {
                    var projectdetails = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectId == repoDetails.ProjectId).FirstOrDefault();

                    var pages = GetAllPagesByRepositoryId(repoId).ToList();

                    if (pages.Count() != 0)
                    {
                        foreach (var page in pages)
                        {
                            var objects = GetObjectsByPageId(page.PageId).ToList();
                            foreach (var objectRecord in objects)
                            {
                                var updateAImodelObj = new TalsaTix.Tool.Abstractions.DomainModels.UpdateAIModel()
                                {
                                    Project_name = projectdetails.ProjectName,
                                    Object_name = objectRecord.ObjectName
                                };
                                updateAIModelList.Add(updateAImodelObj);
                            }
                        }
                    }
                }
            }
            var result = "sucess";
            return result;
        }

        /// <summary>
        /// Processes a batch by entry type: "object" copies an object row onto newPageId,
        /// "objectProperties" replaces an object's properties, and "page" copies a page into
        /// newRepoId together with its objects. Types are compared case-sensitively, unknown types
        /// are skipped and entries whose source row is missing are ignored. One Commit covers the
        /// batch; a null list returns "list is empty", while an empty list still commits and
        /// reports success.
        /// </summary>
        public string saveRepositoryDetails(IEnumerable<RepositoryDetails> repositoryDetails)
        {
            ObjectDetails objDetails;
            ObjectDetails objDetails1;
            ObjectDetails objDetails2;
            PageDetails pageDetails;
            PageDetails pageDetails1;

            if (repositoryDetails != null)
            {
                foreach (var repoDetails in repositoryDetails)
                {

                    if (repoDetails.type.Equals("object"))
                    {
                        objDetails = new ObjectDetails();
                        objDetails1 = new ObjectDetails();


                        objDetails = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == repoDetails.objectId).FirstOrDefault();
                        if (objDetails != null)
                        {
                            // The copy keeps every field of the source, including timestamps and
                            // IsDeleted, except PageId and CreatedBy, which come from the request
                            // entry.
                            objDetails1.ObjectName = objDetails.ObjectName;
                            objDetails1.PageId = repoDetails.newPageId;
                            objDetails1.ObjectImageName = objDetails.ObjectImageName;
                            objDetails1.ObjectProperties = objDetails.ObjectProperties;
                            objDetails1.CreatedByUserId = objDetails.CreatedByUserId;
                            objDetails1.ModifiedByUserId = objDetails.ModifiedByUserId;
                            objDetails1.CreatedBy = repoDetails.createdBy;
                            objDetails1.IsDeleted = objDetails.IsDeleted;
                            objDetails1.ModifiedBy = objDetails.ModifiedBy;
                            objDetails1.ModifiedDate = objDetails.ModifiedDate;
                            objDetails1.CreatedDate = objDetails.CreatedDate;

                            objDetails = _unitOfWork.GetRepository<ObjectDetails>().Insert(objDetails1);
                            _unitOfWork.Save();
                        }
                    }
                    else if (repoDetails.type.Equals("objectProperties"))
                    {
                        objDetails2 = new ObjectDetails();

                        objDetails2 = _unitOfWork.GetRepository<ObjectDetails>().Queryable().Where(x => x.ObjectId == repoDetails.objectId).FirstOrDefault();

                        if (objDetails2 != null)
                        {
                            // The request's properties are serialized with JsonConvert, which is
                            // the form JObject.Parse reads back.
                            objDetails2.ObjectProperties =JsonConvert.SerializeObject (repoDetails.properties);
                            objDetails2.ModifiedBy = repoDetails.createdBy;

                            _unitOfWork.GetRepository<ObjectDetails>().Update(objDetails2);
                            _unitOfWork.Save();
                        }
                    }
                    else if (repoDetails.type.Equals("page"))
                    {
                        pageDetails = new PageDetails();
                        pageDetails1 = new PageDetails();

                        pageDetails1 = _unitOfWork.GetRepository<PageDetails>().Queryable().Where(x => x.PageId == repoDetails.oldPageId).FirstOrDefault();

                        if (pageDetails1 != null)
                        {
                            pageDetails.PageName = pageDetails1.PageName;
                            pageDetails.RepositoryId = repoDetails.newRepoId;
                            pageDetails.PageProperties = pageDetails1.PageProperties;
                            pageDetails.CreatedByUserId = pageDetails1.CreatedByUserId;
                            pageDetails.CreatedBy = repoDetails.createdBy;
                            pageDetails.CreatedDate = pageDetails1.CreatedDate;
                            pageDetails.ModifiedBy = pageDetails1.ModifiedBy;
                            pageDetails.ModifiedByUserId = pageDetails1.ModifiedByUserId;
                            pageDetails.ModifiedDate = pageDetails1.ModifiedDate;
                            pageDetails.IsDeleted = pageDetails1.IsDeleted;

                            // Save follows the insert so the new page's PageId can be given to the
                            // copied objects below.
                            pageDetails1 = _unitOfWork.GetRepository<PageDetails>().Insert(pageDetails);
                            _unitOfWork.Save();

                            // Reads every object of the source page, soft-deleted ones included,
                            // and their IsDeleted flag is carried into the copies.
                            var objDetailsList = _unitOfWork.GetRepository<ObjectDetails>().Get().Where(o => o.PageId == repoDetails.oldPageId).ToList();

                            var objDetailsListObj = new List<ObjectDetails>();
                            var objDetailsObj = new ObjectDetails();

                            foreach (var objDetailsRecord in objDetailsList)
                            {
                                objDetailsObj.ObjectName = objDetailsRecord.ObjectName;
                                objDetailsObj.PageId = pageDetails1.PageId;
                                objDetailsObj.ObjectImageName = objDetailsRecord.ObjectImageName;
                                objDetailsObj.ObjectProperties = objDetailsRecord.ObjectProperties;
                                objDetailsObj.CreatedByUserId = objDetailsRecord.CreatedByUserId;
                                objDetailsObj.ModifiedByUserId = objDetailsRecord.ModifiedByUserId;
                                objDetailsObj.CreatedBy = repoDetails.createdBy;
                                objDetailsObj.IsDeleted = objDetailsRecord.IsDeleted;
                                objDetailsObj.ModifiedBy = objDetailsRecord.ModifiedBy;
                                objDetailsObj.ModifiedDate = objDetailsRecord.ModifiedDate;
                                objDetailsObj.CreatedDate = objDetailsRecord.CreatedDate;

                                objDetailsListObj.Add(objDetailsObj);

                                _unitOfWork.GetRepository<ObjectDetails>().Insert(objDetailsObj);
                                _unitOfWork.Save();
                            }
                        }

                    }
                }
                _unitOfWork.Commit();
                return $"Record saved succcessfully";
            }
            else
                return $"list is empty";

        }

        /// <summary>
        /// Returns the repository's pages that hold at least one non-deleted object with a property
        /// value exactly equal to the request's id, name or placeholder. Each returned page's
        /// PageObjects holds only its matching objects, each added once because of the break, and
        /// pages without matches are left out.
        /// </summary>
        public IEnumerable<PageDetailsResponse> getAllMatchedObjectInRepository(LocateObjectRequest locateObjectRequest)
        {
            List<PageDetailsResponse> matchedObjectList = new List<PageDetailsResponse>();

            IEnumerable<PageDetailsResponse> pages = GetAllPagesByRepositoryId(locateObjectRequest.RepositoryId);

            foreach (PageDetailsResponse page in pages)
            {
                var objectsInPage = GetAllObjectsByPageId(page.PageId);
                List<ObjectDetailsResponse> matchedObjects = new List<ObjectDetailsResponse>();

                foreach (ObjectDetailsResponse objectInPage in objectsInPage)
                {
                    // The cast holds because GetAllObjectsByPageId fills ObjectProperties from
                    // getUpdatedJsonString, which returns a List<CustomObject>.
                    IEnumerable<CustomObject> objectProperties = (IEnumerable<CustomObject>)objectInPage.ObjectProperties;

                    foreach (CustomObject objectProperty in objectProperties)
                    {
                        if (locateObjectRequest.id == objectProperty.Value ||
                            locateObjectRequest.name == objectProperty.Value ||
                            locateObjectRequest.placeholder == objectProperty.Value)
                        {
                            matchedObjects.Add(objectInPage);
                            break;
                        }
                    }

                }

                if (matchedObjects.Count > 0)
                {
                    page.PageObjects = matchedObjects;
                    matchedObjectList.Add(page);
                }

            }
            return matchedObjectList;
        }
    }
    

}
