/*
 * Entity for a file validation under a mapping, linked by MappingId to ETL_mappingfiledetail, that
 * records a data source id and a connection id.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    
    public class ETL_filevalidationdetail : BaseEntity
    {
        [Key]
        [Column("FileValidationId")]
        public int FileValidationId { get; set; }
        [ForeignKey("mappingfiledetail")]        
        public int MappingId { get; set; }
        public virtual ETL_mappingfiledetail mappingfiledetail { get; set; }
        [Column("DataSourceId")]
        public int DataSourceId { get; set; }
        /// <summary>
        /// ConnectionId is text here, while ETL_connection keys are ints, so a lookup needs a
        /// conversion.
        /// </summary>
        [Column("ConnectionId")]
        public string ConnectionId { get; set; }

    }

}
