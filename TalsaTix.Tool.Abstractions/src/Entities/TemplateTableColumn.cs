/*
 * A table column name attached to one TemplateForm through the required TemplateFormId key, with
 * its own key stored in the Id column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class TemplateTableColumn : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateTableColumnId { get; set; }

        [ForeignKey("TemplateForm")]
        public long TemplateFormId { get; set; }
        public virtual TemplateForm TemplateForm { get; set; }

        public string TableColumnName { get; set; }
    }
}
