/*
 * Entity storing a default report by its DefaultReportId key and name, with audit columns.
 */
using System.ComponentModel.DataAnnotations;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class UserDefaultReport : BaseEntity
    {
        [Key]
        public long DefaultReportId { get; set; }
        public string DefaultReportName { get; set; }
    }
}
