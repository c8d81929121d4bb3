/*
 * Keeps the JSON in its own row, linked to the Template by TemplateId, with the key mapped to
 * column Id and the audit columns supplied by BaseEntity.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// The layout JSON of a template.
    /// </summary>
    public class TemplateJsonDetail : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateJsonDetailId { get; set; }

        [ForeignKey("Template")]
        public long TemplateId { get; set; }
        public virtual Template Template { get; set; }

        public string TemplateJson { get; set; }
    }
}
