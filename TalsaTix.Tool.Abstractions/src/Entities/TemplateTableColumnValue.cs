using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// A cell value of a template table column; TemplateFieldId holds the TemplateTableColumnId.
    /// </summary>
    public class TemplateTableColumnValue : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long TemplateTableColumnValueId { get; set; }

        [ForeignKey("TemplateTableColumn")]
        public long TemplateFieldId { get; set; }
        public virtual TemplateTableColumn TemplateTableColumn { get; set; }

        public string TableColumnValue { get; set; }
        public bool IsAssigned { get; set; }
        public long OrderBy { get; set; }
    }
}
