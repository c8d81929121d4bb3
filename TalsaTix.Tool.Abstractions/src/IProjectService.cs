namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IProjectService
    {
        /// <summary>
        /// Gets all projects.
        /// </summary>
        /// <param name="loginUser">The login user.</param>
        /// <returns>List of Projects</returns>
        IEnumerable<ProjectInformation> GetAllProjects(string loginUser);

        /// <summary>
        /// Creates the new project.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Number of record updated</returns>
        MessageInfo CreateNewProject(ProjectDetail request);

        /// <summary>
        /// Updates the project configuration and tool configuration.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool UpdateProjectConfigurationAndToolConfiguration(ProjectInformation request, long projectId);

        /// <summary>
        /// Updates the project.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Number of record updated</returns>
        MessageInfo UpdateProject(ProjectDetail request);

        /// <summary>
        /// Updates the project configurations.
        /// </summary>
        /// <param name="projectConfigs">The project configs.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool UpdateProjectConfigurations(IEnumerable<ProjectConfiguration> projectConfigs, long projectId);

        /// <summary>
        /// Updates the project configuration values.
        /// </summary>
        /// <param name="projectConfigs">The project configs.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool UpdateProjectConfigurationValues(IEnumerable<ProjectConfiguration> projectConfigs, long projectId);

        /// <summary>
        /// Updates the project tool configuration.
        /// </summary>
        /// <param name="toolConfig">To ol configuration.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool UpdateProjectToolConfiguration(ProjectToolConfiguration toolConfig, long projectId);

        /// <summary>
        /// Gets the user for selected project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>list of users</returns>
        IEnumerable<UserInformation> GetUserForSelectedProject(long projectId);

        /// <summary>
        /// Gets the group for selected project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>list of user group</returns>
        IEnumerable<GroupDetail> GetGroupForSelectedProject(long projectId);

        /// <summary>
        /// Deletes the project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>Project role</returns>
        RoleDependency DeleteProject(long projectId);

        /// <summary>
        /// Active or in active project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <returns>true or false value</returns>
        bool ActiveOrInActiveProject(long projectId, bool isActive);

        /// <summary>
        /// Deletes the user dependency.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool DeleteUserDependency(long userId, long projectId);

        /// <summary>
        /// Deletes the group dependency.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>true or false value</returns>
        bool DeleteGroupDependency(long userId, long projectId, long groupId);

        /// <summary>
        /// Validates the name of the new project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>Message Status</returns>
        MessageInfo ValidateNewProjectName(string projectName);
    }
}
