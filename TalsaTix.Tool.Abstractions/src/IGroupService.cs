/*
 * Group administration: it lists, creates, updates, deletes and activates groups, assigns groups
 * to projects and users to groups, and checks new group names. Creates, updates and name checks
 * return MessageInfo, while assignments return an int.
 */
namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IGroupService
    {
        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <returns>
        /// List of groups
        /// </returns>
        IEnumerable<GroupInformation> GetGroups();

        /// <summary>
        /// Takes an int, while the other group methods take long ids, and it returns a sequence
        /// rather than one group.
        /// </summary>
        IEnumerable<GroupInformation> GetGroupById(int id);

        IEnumerable<GroupInformation> GetAllGroupWithSelectedProject(long selectedProjectId);

        MessageInfo SaveNewGroupAndGroupRoles(GroupInformation groupInfo);

        IEnumerable<RoleMapping> GetRoleAndRolesActivity();

        MessageInfo UpdateGroupAndGroupRoles(GroupInformation groupInfromation);

        /// <summary>
        /// Returns the role strings tied to the group instead of a success flag.
        /// </summary>
        RoleDependency DeleteGroupAndGroupRoles(long groupId);

        bool ActiveOrInActiveGroup(long groupId, bool isActive);

        /// <summary>
        /// The isAssigned flag chooses between assigning and unassigning in a single call.
        /// </summary>
        int AssignedOrUnassignedGroupToProjectUser(long groupId, long projectId, bool isAssigned);
        
        IEnumerable<UserInformation> GetUserForSelectedGroup(long groupId);

        int AssignedOrUnassignedUserToGroup(long userId, long groupId, bool isAssigned);

        IEnumerable<UserInformation> GetAllUserForSelectedGroup(long groupId);

        MessageInfo ValidateNewGroupName(string groupName);
        
    }
}
