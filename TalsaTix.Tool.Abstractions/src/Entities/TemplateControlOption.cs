/*
 * One option text linked to a TemplateControl through TemplateControlId. The ForeignKey attribute
 * names the navigation property FK_TemplateControlOption, not a database constraint.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class TemplateControlOption : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateControlOptionId { get; set; }

        [ForeignKey("FK_TemplateControlOption")]
        public long TemplateControlId { get; set; }
        public virtual TemplateControl FK_TemplateControlOption { get; set; }

        public string ControlOption { get; set; }
    }
}
