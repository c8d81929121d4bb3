/*
 * Records one table name that belongs to an ETL_schemadetail through SchemaDetailsId, with a bool
 * IsDeleted that new rows start as false.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schematable : BaseEntity
    {
        [Key]
        [Column("SchemaTableId")]
        public int SchemaTableId { get; set; }

        [ForeignKey("schemadetail")]
        public int SchemaDetailsId { get; set; }
        public virtual ETL_schemadetail schemadetail { get; set; }

        [Column("TableName")]
        public string TableName { get; set; }

        /// <summary>
        /// With no Column attribute, this column takes its name from the property by convention.
        /// </summary>
        public bool IsDeleted { get; set; } = false;
    }
}
