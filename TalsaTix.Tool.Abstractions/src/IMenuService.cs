namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IMenuService
    {
        /// <summary>
        /// Gets the all menus.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>menu Information object</returns>
        IEnumerable<MenuInformation> GetAllMenus(string userName);

        /// <summary>
        /// Gets the all right menus.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>Menu information object</returns>
        IEnumerable<MenuInformation> GetAllRightMenus(string userName);

        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>User iD</returns>
        long GetUserId(string userName);

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>Project name</returns>
        string GetProjectName(int projectId);

        /// <summary>
        /// Updates the selected project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>True if update success</returns>
        bool UpdateSelectedProject(int projectId, long userId);
    }
}
