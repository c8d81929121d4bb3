/*
 * Entity for a tool user: login name and personal names, an optional domain, status flags and an
 * optional selected project.
 */
using System.ComponentModel.DataAnnotations;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class User : BaseEntity
    {
        [Key]
        public long UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Stored encrypted by UserManagementService; null for domain users.
        /// </summary>
        public string UserPassword { get; set; }
        public string DomainName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsNewUser { get; set; }
        public bool IsSuperAdmin { get; set; }
        /// <summary>
        /// Nullable, so a user may have no selected project; its type is int, not long like
        /// UserProjectMap.ProjectId.
        /// </summary>
        public int? SelectedProject { get; set; }
    }
}
