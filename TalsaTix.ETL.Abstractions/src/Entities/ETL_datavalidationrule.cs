/*
 * Entity for a validation rule applied to one named column of a data validation, with an
 * IsSelected flag. It is linked to ETL_datavalidationdetail by DataValidationId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_datavalidationrule : BaseEntity
    {
        [Key]
        [Column("DataValidationRulesId")]
        public int DataValidationRulesId { get; set; }
        /// <summary>
        /// ForeignKey names the datavalidationdetail navigation that this id loads.
        /// </summary>
        [ForeignKey("datavalidationdetail")]
        public int DataValidationId { get; set; }
        public virtual ETL_datavalidationdetail datavalidationdetail { get; set; }
        [Column("ColumnName")]
        public string ColumnName { get; set; }
        [Column("ValidationRule")]
        public string ValidationRule { get; set; }
        [Column("IsSelected")]
        public bool IsSelected { get; set; }
        public bool IsDeleted { get; set; }
    }
}
