/*
 * Entity for a table name and selection level under a file validation, linked by FileValidationId
 * to ETL_filevalidationdetail; path details point back to it by FileTableDetailsId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_filetabledetail : BaseEntity
    {
        [Key]
        [Column("FileTableDetailsId")]
        public int FileTableDetailsId { get; set; }
        [ForeignKey("filevalidationdetail")]
        public int FileValidationId { get; set; }
        public virtual ETL_filevalidationdetail filevalidationdetail { get; set; }
        [Column("TableName")]
        public string TableName { get; set; }
        /// <summary>
        /// SelectionLevel is free text rather than a typed value.
        /// </summary>
        [Column("SelectionLevel")]
        public string SelectionLevel { get; set; }
        public bool IsDeleted { get; set; }
    }
}
