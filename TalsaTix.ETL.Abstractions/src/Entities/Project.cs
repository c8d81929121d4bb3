/*
 * Entity for a project: its name, status flags, client, methodology and dates. It also holds an
 * optional link to a MasterVersionRepository and its own repository URL and credentials.
 */
using System.ComponentModel.DataAnnotations;
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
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
        /// Nullable, so a project can exist without a master version repository.
        /// </summary>
        [ForeignKey("MasterVersionRepository")]
        public long? MasterVersionRepositoryId { get; set; }
        public virtual MasterVersionRepository MasterVersionRepository { get; set; }


        /// <summary>
        /// StringLength caps the URL at 1000 characters for validation and, when EF builds the
        /// schema, sets the column size.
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
