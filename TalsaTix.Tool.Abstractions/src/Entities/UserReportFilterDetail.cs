/*
 * Persists the fields of a ReportFilterDetail (module, field, operator, value and logical
 * operator) plus an active flag, tied by GraphId to its UserReportGraphDetail, so one graph can
 * have many conditions.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// One filter condition of a saved report graph.
    /// </summary>
    public class UserReportFilterDetail : BaseEntity
    {
        [Key]
        public long FilterId { get; set; }

        [ForeignKey("UserReportGraphDetail")]
        public long GraphId { get; set; }
        public virtual UserReportGraphDetail UserReportGraphDetail { get; set; }

        public string ModuleName { get; set; }
        public string FieldName { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
        public string LogicalOperator { get; set; }
        public bool IsActive { get; set; }
    }
}
