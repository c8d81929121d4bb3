/*
 * A parameter belonging to one MasterConfig, with active and config flags and a description; its
 * key and name are stored in columns Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterConfigParameter : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterConfigParameterId { get; set; }

        /// <summary>
        /// ForeignKey names the MasterConfig navigation property, and because the key is
        /// non-nullable, every parameter must reference a config.
        /// </summary>
        [ForeignKey("MasterConfig")]
        public long MasterConfigId { get; set; }
        public virtual MasterConfig MasterConfig { get; set; }

        [Column("Name")]
        public string MasterConfigParameterName { get; set; }
        public bool IsActive { get; set; }
        public bool IsConfig { get; set; }

        public string ParameterDescription { get; set; }
    }
}
