using System.Collections.Generic;

using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Api.Filters;

namespace TalsaTix.Tool.Api.Controllers
{
    /// <summary>
    /// All routes sit under "UserProject".
    /// </summary>
    [RoutePrefix("UserProject")]
    public class UserProjectController : ApiController
    {
        private readonly IUserProjectService _userProjectService;

        public UserProjectController(IUserProjectService userProjectService)
        {
            _userProjectService = userProjectService;
        }
        /// <Description>
        /// func for get user project
        /// </Description>
        /// <param name="projectId">projectId</param>
        /// <param name="userId">userId</param>
        /// <returns>get the user project</returns>
        [Route("getUserProject/{projectId}/{userId}")]
        [HttpGet]
        public UserProjectInformation GetUserProject(long projectId, long userId)
        {
            // The route takes projectId before userId, in the same order the service expects.
            return _userProjectService.GetUserProject(projectId, userId);
        }

        /// <Description>
        /// func for update user project
        /// </Description>
        /// <param name="request">request</param>
        /// <returns>Returns true while updating userproject,else if exception occurs returns false.</returns>
        [Route("update")]
        [HttpPost]
        public bool UpdateUserProject(RepositoryRequest request)
        {
            // The request object is read from the POST body.
            return _userProjectService.UpdateUserProject(request);
        }

        /// <Description>
        /// func for get user project list
        /// </Description>
        /// <param name="userName">userName</param>
        /// <returns>get the user project list</returns>
        [Route("getUserProjectList/{userName}")]
        [HttpGet]
        public IEnumerable<ProjectDetail> GetUserProjectList(string userName)
        {
            // The user comes from the route segment, not from the signed-in identity.
            return _userProjectService.GetUserProjects(userName);
        }

    }
}
