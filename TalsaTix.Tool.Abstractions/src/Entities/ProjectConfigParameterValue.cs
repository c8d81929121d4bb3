/*
 * A text value for one ProjectConfigParameter, linked through the required
 * ProjectConfigParameterId key, with active and assigned flags and its key stored in the Id
 * column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectConfigParameterValue : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectConfigParameterValueId { get; set; }

        [ForeignKey("ProjectConfigParameter")]
        public long ProjectConfigParameterId { get; set; }
        public virtual ProjectConfigParameter ProjectConfigParameter { get; set; }

        public string Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsAssigned { get; set; }
    }
}
