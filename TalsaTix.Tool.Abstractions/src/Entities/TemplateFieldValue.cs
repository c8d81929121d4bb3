using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// A value of a template field; IsAssigned false keeps a removed value as history.
    /// </summary>
    public class TemplateFieldValue : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateFieldValueId { get; set; }

        [ForeignKey("TemplateField")]
        public long TemplateFieldId { get; set; }
        public virtual TemplateField TemplateField { get; set; }

        public string FieldValue { get; set; }
        public bool IsAssigned { get; set; }
    }
}
