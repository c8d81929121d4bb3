/*
 * Entity for one source-to-target column pair under a data validation, linked to its
 * ETL_datavalidationdetail through DataValidationId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_datavalidationcolumndetail : BaseEntity
    {
        [Key]
        [Column("DataValidationColumnId")]
        public int DataValidationColumnId { get; set; }
        /// <summary>
        /// ForeignKey names the datavalidationdetail navigation, so many column rows can share one
        /// parent validation.
        /// </summary>
        [ForeignKey("datavalidationdetail")]
        public int DataValidationId { get; set; }
        public virtual ETL_datavalidationdetail datavalidationdetail { get; set; }
        [Column("SourceColumn")]
        public string SourceColumn { get; set; }
        [Column("TargetColumn")]
        public string TargetColumn { get; set; }
        public bool IsDeleted { get; set; }
    }
}
