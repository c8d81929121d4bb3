/*
 * Web API endpoints under the Group prefix for groups, their roles, and their links to projects
 * and users. Every action forwards its route or body values to the injected IGroupService and
 * returns that answer as is. All state-changing actions use POST. None is marked AllowAnonymous,
 * so the global token check applies to each of them.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace TalsaTix.Tool.Web.Controllers
{
    [RoutePrefix("Group")]
    public class GroupController : ApiController
    {
        private readonly IGroupService _groupService;

        public GroupController(IGroupService groupService)
        {
            _groupService = groupService;
        }

        /// <summary>
        /// Creates a group and its roles from one GroupInformation body; update below takes the
        /// same body shape.
        /// </summary>
        [Route("save")]
        [HttpPost]
        public MessageInfo SaveNewGroupAndGroupRoles(GroupInformation groupInfo)
        {
            return _groupService.SaveNewGroupAndGroupRoles(groupInfo);
        }

        [Route("update")]
        [HttpPost]
        public MessageInfo UpdateGroupAndGroupRoles(GroupInformation groupInfo)
        {
            return _groupService.UpdateGroupAndGroupRoles(groupInfo);
        }

        [Route("getGroups")]
        [HttpGet]
        public IEnumerable<GroupInformation> GetGroups()
        {
           return _groupService.GetGroups();
        }

        /// <summary>
        /// Returns whatever collection the service yields for this id, not a single object.
        /// </summary>
        [Route("getGroupById/{id}")]
        [HttpGet]
        public IEnumerable<GroupInformation> GetGroupById(int id)
        {
            return _groupService.GetGroupById(id);
        }

        [Route("getAllGroupWithSelectedProject/{selectedProjectId}")]
        [HttpGet]
        public IEnumerable<GroupInformation> GetAllGroupWithSelectedProject(long selectedProjectId)
        {
            return _groupService.GetAllGroupWithSelectedProject(selectedProjectId);
        }

        [Route("getRoles")]
        [HttpGet]
        public IEnumerable<RoleMapping> GetRoleAndRolesActivity()
        {
            return _groupService.GetRoleAndRolesActivity();
        }

        /// <summary>
        /// The reply is the service's RoleDependency rather than a success flag.
        /// </summary>
        [Route("delete/{groupId}")]
        [HttpPost]
        public RoleDependency DeleteGroupAndGroupRoles(long groupId)
        {
            return _groupService.DeleteGroupAndGroupRoles(groupId);
        }

        [Route("activeInactiveGroup/{groupId}/{isActive}")]
        [HttpPost]
        public bool ActiveOrInActiveGroup(long groupId, bool isActive)
        {
            return _groupService.ActiveOrInActiveGroup(groupId, isActive);
        }


        /// <summary>
        /// isAssigned picks the direction. For example,
        /// /assignedOrUnassignedGroupToProjectUser/5/12/true passes groupId 5, projectId 12 and
        /// true to the service, and the int it returns goes back unchanged.
        /// </summary>
        [Route("assignedOrUnassignedGroupToProjectUser/{groupId}/{projectId}/{isAssigned}")]
        [HttpPost]
        public int AssignedOrUnassignedGroupToProjectUser(long groupId, long projectId, bool isAssigned)
        {
            return _groupService.AssignedOrUnassignedGroupToProjectUser(groupId, projectId, isAssigned);
        }


        [Route("getUserForSelectedGroup/{groupId}")]
        [HttpGet]
        public IEnumerable<UserInformation> GetUserForSelectedGroup(long groupId)
        {
            return _groupService.GetUserForSelectedGroup(groupId);
        }


        /// <summary>
        /// Follows the same pattern as the project link, in the order userId, groupId, then
        /// isAssigned.
        /// </summary>
        [Route("assignedOrUnassignedUserToGroup/{userId}/{groupId}/{isAssigned}")]
        [HttpPost]
        public int AssignedOrUnassignedUserToGroup(long userId, long groupId, bool isAssigned)
        {
            return _groupService.AssignedOrUnassignedUserToGroup(userId, groupId, isAssigned);
        }

        /// <summary>
        /// Calls a different service method than getUserForSelectedGroup above, with the same group
        /// id.
        /// </summary>
        [Route("getAllUserForSelectedGroup/{groupId}")]
        [HttpGet]
        public IEnumerable<UserInformation> GetAllUserForSelectedGroup(long groupId)
        {
            return _groupService.GetAllUserForSelectedGroup(groupId);
        }

        /// <summary>
        /// Only GroupName is taken from the posted GroupDetail; a missing body throws before the
        /// service is called.
        /// </summary>
        [Route("validateNewGroupName")]
        [HttpPost]
        public MessageInfo ValidateNewGroupName(GroupDetail groupDetail)
        {
            return _groupService.ValidateNewGroupName(groupDetail.GroupName);
        }
    }
}
