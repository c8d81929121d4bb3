using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// One filled-in instance of a template; its fields and table columns hang off TemplateFormId.
    /// </summary>
    public class TemplateForm : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateFormId { get; set; }

        [ForeignKey("Template")]
        public long TemplateId { get; set; }
        public virtual Template Template { get; set; }

        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
