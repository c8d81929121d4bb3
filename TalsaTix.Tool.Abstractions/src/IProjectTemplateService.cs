namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.DomainModels;

    public interface IProjectTemplateService
    {
        /// <summary>
        /// Gets all published templates.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>Project Templates
        /// </returns>
        IEnumerable<ProjectTemplateResponse> GetAllPublishedTemplates(long projectId);

        /// <summary>
        /// Saves the project templates.
        /// </summary>
        /// <param name="templateIds">The template ids.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool SaveProjectTemplates(List<long> templateIds, long projectId);

        /// <summary>
        /// Updates the project templates.
        /// </summary>
        /// <param name="templateIds">The template ids.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns>true or false value</returns>
        bool UpdateProjectTemplates(Dictionary<string, string> templateIds, long projectId);
    }
}
