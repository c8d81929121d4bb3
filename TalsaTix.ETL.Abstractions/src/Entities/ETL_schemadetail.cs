/*
 * Entity linking a schema validation, by SchemaValidationId and the schemavalidationdetail
 * navigation, to a connection id.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schemadetail: BaseEntity
    {
        [Key]
        [Column("SchemaDetailsId")]
        public int SchemaDetailsId { get; set; }
        [ForeignKey("schemavalidationdetail")]
        public int SchemaValidationId { get; set; }
        public virtual ETL_schemavalidationdetail schemavalidationdetail { get; set; }
        /// <summary>
        /// Stored as text, like ETL_filevalidationdetail.ConnectionId, not as an int.
        /// </summary>
        [Column("ConnectionId")]
        public string ConnectionId { get; set; }
    }
}
