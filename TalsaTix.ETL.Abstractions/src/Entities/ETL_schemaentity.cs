/*
 * Maps one schema entity row with EF Core: an int key, the SchemaDetailsId foreign key tied by
 * [ForeignKey] to the schemadetail navigation, text EntityType and EntityName values, and a bool
 * IsDeleted flag.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schemaentity : BaseEntity
    {
        [Key]
        [Column("SchemaEntityId")]
        public int SchemaEntityId { get; set; }

        [ForeignKey("schemadetail")]
        public int SchemaDetailsId { get; set; }

        public virtual ETL_schemadetail schemadetail { get; set; }

        [Column("EntityType")]
        public string EntityType { get; set; }

        [Column("EntityName")]
        public string EntityName { get; set; }

        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }

    }
}
