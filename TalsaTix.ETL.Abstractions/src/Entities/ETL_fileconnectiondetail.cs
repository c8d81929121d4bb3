/*
 * Entity for a path, table name and data node under a file connection, linked by FileConnectionId
 * to ETL_fileconnection; column details point back to it by FileConnectionDetailsId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_fileconnectiondetail : BaseEntity
    {
        [Key]
        [Column("FileConnectionDetailsId")]
        public int FileConnectionDetailsId { get; set; }
        [ForeignKey("fileconnection")]
        public int FileConnectionId { get; set; }
        public virtual ETL_fileconnection fileconnection { get; set; }
        [Column("Path")]
        public string Path { get; set; }
        [Column("TableName")]
        public string TableName { get; set; }
        [Column("DataNode")]
        public string DataNode { get; set; }
        /// <summary>
        /// No Column attribute, so IsDeleted maps by name.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
