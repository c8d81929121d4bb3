/*
 * Entity describing one column of a file connection detail: its name plus range, alignment and
 * path strings. It is linked by FileConnectionDetailsId to ETL_fileconnectiondetail.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_filecolumnsdetail : BaseEntity
    {
        [Key]
        [Column("FileColumnsDetailsId")]
        public int FileColumnsDetailsId { get; set; }
        /// <summary>
        /// ForeignKey names the fileconnectiondetail navigation, so each column row belongs to one
        /// file connection detail.
        /// </summary>
        [ForeignKey("fileconnectiondetail")]
        public int FileConnectionDetailsId { get; set; }
        public virtual ETL_fileconnectiondetail fileconnectiondetail { get; set; }
        [Column("ColumnName")]
        public string ColumnName { get; set; }
        [Column("ColumnRange")]
        public string ColumnRange { get; set; }
        [Column("ColumnAlignment")]
        public string ColumnAlignment { get; set; }
        [Column("ColumnPath")]
        public string ColumnPath { get; set; }
        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }
    }
}
