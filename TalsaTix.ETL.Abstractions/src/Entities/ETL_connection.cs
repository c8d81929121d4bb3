/*
 * Entity for a named connection that belongs to a data source; the file and database connection
 * entities point back to it through their ConnectionId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_connection : BaseEntity
    {
        [Key]
        [Column("ConnectionId")]
        public int ConnectionId { get; set; }
        /// <summary>
        /// Bound to the DataSourceId column, the same column name that ETL_datasource uses for its
        /// key.
        /// </summary>
        [Required]
        [Column("DataSourceId")]
        public int SourceID { get; set; }
        [Required]
        [Column("ConnectionName")]
        public string ConnectionName { get; set; }
        /// <summary>
        /// The DataSource property is stored in the ConnectionType column.
        /// </summary>
        [Column("ConnectionType")]
        public string DataSource { get; set; }
        [Column("Status")]
        public string Status { get; set; }
        [Column("IsActive")]
        public bool IsActive { get; set; }
        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }

    }
}
