namespace TalsaTix.Tool.Abstractions
{
    using TalsaTix.Tool.Abstractions.DomainModels;

    /// <summary>
    /// Setup is tracked per user and project pair.
    /// </summary>
    public interface IProjectSetupService
    {
        /// <summary>
        /// Gets the version project.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>Framework Path</returns>
        RepositoryConfiguration GetVersionProject(long userId, long projectId);

        /// <summary>
        /// Confirms the user project setup.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        OperationStatus ConfirmUserProjectSetup(long userId, long projectId);
    }
}
