/*
 * Entity for a named field of one TemplateForm; its key maps to the column Id, and BaseEntity adds
 * the audit columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class TemplateField : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateFieldId { get; set; }

        [ForeignKey("TemplateForm")]
        public long TemplateFormId { get; set; }
        public virtual TemplateForm TemplateForm { get; set; }

        public string FieldName { get; set; }
    }
}
