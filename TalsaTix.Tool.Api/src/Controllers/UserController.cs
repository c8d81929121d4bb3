using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Api.Filters;

namespace TalsaTix.Tool.Api.Controllers
{
    /// <summary>
    /// All routes sit under "User".
    /// </summary>
    [RoutePrefix("User")]
    public class UserController : ApiController
    {
        private readonly IUserManagementService _userManagementService;

        private readonly ISessionService _sessionService;

        /// <summary>
        /// Constructor For User role access
        /// </summary>
        /// <param name="userManagementService"></param>
        public UserController(IUserManagementService userManagementService, ISessionService sessionService)
        {
            _userManagementService = userManagementService;
            _sessionService = sessionService;
        }

        /// <Description>
        /// func for user changepassword
        /// </Description>
        /// <param name="username">username</param>
        /// <param name="currentpassword">currentpassword</param>
        /// <param name="newpassword">newpassword</param>
        /// <returns>Returns string of validation msg</returns>
        [Route("changepassword/{username}/{currentpassword}/{newpassword}")]
        [HttpGet]
        public string ChangePassword(string userName, string currentpassword, string newpassword)
        {
            // The route names the segment {username} while the parameter is userName; route values
            // match without regard to case. The result is a message string, not an HTTP status.
            return _userManagementService.ChangePassword(userName, currentpassword, newpassword);
        }

        /// <Description>
        /// func for user getallusers
        /// </Description>
        /// <returns>Get the listing of all users</returns>
        [Route("getUsers")]
        [HttpGet]
        public IEnumerable<UserInformation> GetAllUsers()
        {
            // Returns every user with no paging or filter.
            return _userManagementService.GetAllUsers();
        }

        /// <Description>
        /// func for user get all ldap users
        /// </Description>
        /// <returns>Get the listing of all ldap users</returns>
        [Route("getLdapUsers")]
        [HttpGet]
        public LdapUserResponse GetAllLdapUsers()
        {
            // LDAP users come back wrapped in one response object rather than as a list.
            return _userManagementService.GetAllLdapUsers();
        }
        /// <Description>
        /// func for user get all groups
        /// </Description>
        /// <returns>Get the listing of all groups</returns>
        [Route("getGroups")]
        [HttpGet]
        public IEnumerable<GroupDetail> GetGroups()
        {
            return _userManagementService.GetGroups();
        }

        /// <Description>
        /// func for user get all projects
        /// </Description>
        /// <returns>Get the listing of all projects</returns>
        [Route("getProjects")]
        [HttpGet]
        public IEnumerable<ProjectDetail> GetProjects()
        {
            return _userManagementService.GetProjects();
        }

        /// <Description>
        /// func for save user
        /// </Description>
        /// <param name="request">request</param>
        /// <returns>Returns the message info of saving user.</returns>
        [Route("save")]
        [HttpPost]
        public MessageInfo CreateUser(UserInformation request)
        {
            // The body is passed straight to the service; this action does no checking of its own.
            return _userManagementService.CreateUser(request);
        }
        
        /// <Description>
        /// func for update user details
        /// </Description>
        /// <param name="request">request</param>
        /// <returns>Returns the message info of updating userdetails.</returns>
        [Route("update")]
        [HttpPost]
        public MessageInfo UpdateUserDetails(UserInformation request)
        {
            // Same as CreateUser: the body goes to the service unchanged and the result is a
            // MessageInfo.
            return _userManagementService.UpdateUserDetails(request);
        }
        
        /// <Description>
        /// func for delete the user
        /// </Description>
        /// <param name="userId">userId</param>
        /// <returns>Returns the dependency details of the user.</returns>
        [Route("delete/{userId}")]
        [HttpPost]
        public UserDependency DeleteUser(long userId)
        {
            // Deletion is routed as POST, and the result describes the user's dependencies rather
            // than a plain success flag.
            return _userManagementService.DeleteUser(userId);
        }
        
        /// <Description>
        /// func for change the user status
        /// </Description>
        /// <param name="userId">userId</param>
        /// <param name="isActive">boolean</param>
        /// <returns>Returns the message info of changing the userstatus.</returns>
        [Route("activeInactiveUser/{userId}/{isActive}")]
        [HttpPost]
        public MessageInfo ActiveOrInActiveUser(long userId, bool isActive)
        { 
           // isActive is bound from the route and must parse as a boolean.
           return _userManagementService.ActiveOrInActiveUser(userId, isActive);
        }     
        
        /// <Description>
        /// func for Assigned or Unassigned the User to Project
        /// </Description>
        /// <param name="userId">userId</param>
        /// <param name="projectId">projectId</param>
        /// <param name="isAssigned">boolean</param>
        /// <returns>Returns the result of the assignment.</returns>

        [Route("assignedOrUnassignedUserToProject/{userId}/{projectId}/{isAssigned}")]
        [HttpPost]
        public int AssignedOrUnassignedGroupToProjectUser(long userId, long projectId, bool isAssigned)
        {
            // The action name says Group, but it calls the user-to-project assignment; clients
            // only see the route name. The service's int result is returned as is.
            return _userManagementService.AssignedOrUnassignedUserToProject(userId, projectId, isAssigned);
        }


        /// <Description>
        /// func for Get user with Selected Project Id
        /// </Description>
        /// <param name="selectedProjectId">Selected ProjectId</param>
        /// <returns>Get the listing of all users</returns>
        [Route("getAllUserWithSelectedProject/{selectedProjectId}")]
        [HttpGet]
        public IEnumerable<UserInformation> GetAllUserWithSelectedProject(long selectedProjectId)
        {
            // selectedProjectId is bound from the route and must parse as a long.
            return _userManagementService.GetAllUserWithSelectedProject(selectedProjectId);
        }

        /// <Description>
        /// func for get the group roles of a user
        /// </Description>
        /// <returns>Get the listing of the group roles of the user</returns>
        [Route("getUserGroupRole/{userName}")]
        [HttpGet]
        public IEnumerable<RoleMapping> GetUserGroupRole(string userName)
        {
            // The user is taken from the route, not from the signed-in identity.
            return _userManagementService.GetUserGroupRole(userName);
        }
    }
}
