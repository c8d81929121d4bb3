/*
 * A parameter inside one ProjectConfig that also points to a MasterConfigParameter. Both foreign
 * keys are non-nullable, so every row needs both, and it has its own key name, flags and
 * description.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectConfigParameter : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectConfigParameterId { get; set; }

        [ForeignKey("ProjectConfig")]
        public long ProjectConfigId { get; set; }
        public virtual ProjectConfig ProjectConfig { get; set; }

        [ForeignKey("MasterConfigParameter")]
        public long MasterConfigParameterId { get; set; }
        public virtual MasterConfigParameter MasterConfigParameter { get; set; }

        public string KeyName { get; set; }
        public bool IsActive { get; set; }
        public bool IsConfig { get; set; }

        public string ParameterDescription { get; set; }
    }
}
