/*
 * Assigns one Template of a given MasterTemplateType to a Project. Each link is a required foreign
 * key, and active, assigned and deleted flags describe the assignment.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectTemplate : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectTemplateId { get; set; }

        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }

        /// <summary>
        /// The type is kept on this row separately from the TemplateTypeId that Template itself
        /// holds.
        /// </summary>
        [ForeignKey("MasterTemplateType")]
        public long TemplateTypeId { get; set; }
        public virtual MasterTemplateType MasterTemplateType { get; set; }

        [ForeignKey("Template")]
        public long TemplateId { get; set; }
        public virtual Template Template { get; set; }

        public bool IsActive { get; set; }
        public bool IsAssigned { get; set; }
        public bool IsDeleted { get; set; }


    }
}
