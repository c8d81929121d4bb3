/*
 * Carries the settings of a repository in a project: title, description, role type id, image path,
 * display order, page state, repository type and creator name.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class RepositoryDetailsRequest
    {
        public int ProjectId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int RoleTypeId { get; set; }
        public string ImagePath { get; set; }
        public int DisplayOrder { get; set; }
        public string PageState { get; set; }
        public string RepositoryType { get; set; }
        public string CreatedBy { get; set; }
    }
}
