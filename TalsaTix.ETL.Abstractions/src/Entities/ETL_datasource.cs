/*
 * Entity for a data source within a project, keyed by SourceId in the DataSourceId column that
 * ETL_connection.SourceID also refers to.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_datasource : BaseEntity
    {
        [Key]
        [Column("DataSourceId")]
        public int SourceId { get; set; }

        [Column("ProjectId")]
        public int ProjectId { get; set; }

        /// <summary>
        /// Required, as Environment is, so validation rejects a null or empty name.
        /// </summary>
        [Required]
        [Column("DataSourceName")]
        public string sourceName { get; set; }

        [Required]
        [Column("Environment")]
        public string Environment { get; set; }

        /// <summary>
        /// sourcetypeDatabase holds the DataSourceType column.
        /// </summary>
        [Column("DataSourceType")]
        public string sourcetypeDatabase { get; set; }

        [Column("Path")]
        public string Path { get; set; }

        [Column("SourceDatabase")]
        public string SourceDatabase { get; set; }

        [Column("FileServer")]
        public string FileServer { get; set; }

        [Column("ShareLocation")]
        public string ShareLocation { get; set; }

        /// <summary>
        /// IsDeleted has no Column attribute and maps by name.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
