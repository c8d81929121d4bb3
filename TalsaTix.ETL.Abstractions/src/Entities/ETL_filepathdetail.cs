/*
 * Entity for one path and file name under a file table detail, linked by FileTableDetailsId to
 * ETL_filetabledetail through the filetabledetail navigation.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_filepathdetail : BaseEntity
    {
        [Key]
        [Column("FilePathDetailsId")]
        public int FilePathDetailsId { get; set; }
        [ForeignKey("filetabledetail")]
        public int FileTableDetailsId { get; set; }
        public virtual ETL_filetabledetail filetabledetail { get; set; }
        [Column("Path")]
        public string Path { get; set; }
        [Column("FileName")]
        public string FileName { get; set; }
        /// <summary>
        /// IsDeleted maps by property name, having no Column attribute.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
