namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IUserProjectService
    {
        /// <summary>
        /// Gets the user project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>User Project Information</returns>
        UserProjectInformation GetUserProject(long projectId, long userId);

        /// <summary>
        /// Updates the user project.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>true or false value</returns>
        bool UpdateUserProject(RepositoryRequest request);

        /// <summary>
        /// Gets the user projects.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>Projects Information</returns>
        IEnumerable<ProjectDetail> GetUserProjects(string userName);
    }
}
