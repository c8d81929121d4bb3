/*
 * Keyed by column Id, each row carries a key name, a description and an active flag, and its
 * values live in UserProjectConfigParameterValue rows that point back to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Ties a user project configuration to a master parameter, like ProjectConfigParameter.
    /// </summary>
    public class UserProjectConfigParameter : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long UserProjectConfigParameterId { get; set; }

        /// <summary>
        /// Each parameter belongs to exactly one UserProjectConfig through this foreign key.
        /// </summary>
        [ForeignKey("UserProjectConfig")]
        public long UserProjectConfigId { get; set; }
        public virtual UserProjectConfig UserProjectConfig { get; set; }

        [ForeignKey("MasterConfigParameter")]
        public long MasterConfigParameterId { get; set; }
        public virtual MasterConfigParameter MasterConfigParameter { get; set; }

        public string KeyName { get; set; }
        public bool IsActive { get; set; }

        public string ParameterDescription { get; set; }
    }
}
