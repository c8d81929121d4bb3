/*
 * Stores the same URL, user name, password and framework path that RepositoryConfiguration
 * carries, apart from ToolVersionName, against one MasterVersionRepository, plus setup, active and
 * assigned flags.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Links a user to a project together with that user's version repository settings.
    /// </summary>
    public class UserProjectMap : BaseEntity
    {
        [Key]
        public long UserProjectId { get; set; }
        [ForeignKey("User")]
        public long UserId { get; set; }
        public virtual User User { get; set; }
        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }
        /// <summary>
        /// Each user-project link names exactly one version repository through this key, so the
        /// same user can use a different repository in each project.
        /// </summary>
        [ForeignKey("MasterVersionRepository")]
        public long MasterVersionRepositoryId { get; set; }
        public virtual MasterVersionRepository MasterVersionRepository { get; set; }
        public string VersionRepositoryUrl { get; set; }
        public string VersionRepositoryUsername { get; set; }
        public string VersionRepositoryPassword { get; set; }
        public string FrameworkPath { get; set; }
        public bool IsSetup { get; set; }
        public bool IsActive { get; set; }
        public bool IsAssigned { get; set; }
    }
}
