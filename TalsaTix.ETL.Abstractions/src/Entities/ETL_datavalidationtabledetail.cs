/*
 * Entity pairing a source table name with a target table name under a data validation. It is
 * linked by DataValidationId to ETL_datavalidationdetail through the datavalidationdetail
 * navigation.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_datavalidationtabledetail : BaseEntity
    {
        [Key]
        [Column("DataValidationTableId")]
        public int DataValidationTableId { get; set; }
        [ForeignKey("datavalidationdetail")]
        public int DataValidationId { get; set; }
        public virtual ETL_datavalidationdetail datavalidationdetail { get; set; }
        [Column("SourceTableName")]
        public string SourceTableName { get; set; }
        [Column("TargetTableName")]
        public string TargetTableName { get; set; }
        /// <summary>
        /// IsDeleted maps by property name, having no Column attribute.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
