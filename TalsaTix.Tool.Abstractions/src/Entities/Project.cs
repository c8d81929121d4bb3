/*
 * A project with a name, type, methodology, client, optional start and end dates and a creator
 * name. It also holds details for connecting to a version repository, and active and deleted flags
 * mark its state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class Project : BaseEntity
    {
        [Key]
        public long ProjectId { get; set; }

        [Required]
        public string ProjectName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Nullable, so a project may have no version repository kind, in which case the navigation
        /// property stays null.
        /// </summary>
        [ForeignKey("MasterVersionRepository")]
        public long? MasterVersionRepositoryId { get; set; }
        public virtual MasterVersionRepository MasterVersionRepository { get; set; }

        /// <summary>
        /// Capped at 1000 characters by both validation and the column mapping.
        /// </summary>
        [StringLength(1000)]
        public string VersionRepositoryUrl { get; set; }
        public string VersionRepositoryUsername { get; set; }
        public string VersionRepositoryPassword { get; set; }
        public string ProjectType { get; set; }
        public string ProjectMethodology { get; set; }
        public string ClientName { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string CreateUser { get; set; }
    }
}
