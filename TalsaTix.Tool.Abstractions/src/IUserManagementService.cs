namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IUserManagementService
    {
        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="currentpassword">The currentpassword.</param>
        /// <param name="newPassword">The new password.</param>
        /// <returns>return success if done</returns>
        string ChangePassword(string userName, string currentpassword, string newPassword);

        /// <summary>
        /// Gets all users.
        /// </summary>
        /// <returns>List of users</returns>
        IEnumerable<UserInformation> GetAllUsers();

        /// <summary>
        /// Gets all LDAP users.
        /// </summary>
        /// <returns>LDAP users</returns>
        LdapUserResponse GetAllLdapUsers();
        
        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <returns>list of group</returns>
        IEnumerable<GroupDetail> GetGroups();

        /// <summary>
        /// Gets the projects.
        /// </summary>
        /// <returns>list of projects</returns>
        IEnumerable<ProjectDetail> GetProjects();

        /// <summary>
        /// Creates the user.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Message information object</returns>
        MessageInfo CreateUser(UserInformation request);

        /// <summary>
        /// Deletes the user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>User dependency details</returns>
        UserDependency DeleteUser(long userId);

        /// <summary>
        /// Active or inactive user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <returns>Message information object</returns>
        MessageInfo ActiveOrInActiveUser(long userId, bool isActive);

        /// <summary>
        /// Updates the user details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Message information object</returns>
        MessageInfo UpdateUserDetails(UserInformation request);

        /// <summary>
        /// Assigned or unassigned user to project.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="isAssigned">if set to <c>true</c> [is assigned].</param>
        /// <returns>Updated id</returns>
        int AssignedOrUnassignedUserToProject(long userId, long projectId, bool isAssigned);

        /// <summary>
        /// Gets all user with selected project.
        /// </summary>
        /// <param name="selectedProjectId">The selected project identifier.</param>
        /// <returns>User Information detail</returns>
        IEnumerable<UserInformation> GetAllUserWithSelectedProject(long selectedProjectId);

        /// <summary>
        /// Gets the user group role.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>User Group Role</returns>
        IEnumerable<RoleMapping> GetUserGroupRole(string userName);
    }
}
