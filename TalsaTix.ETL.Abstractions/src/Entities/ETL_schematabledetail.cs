/*
 * Maps one column description of a schema table to a database row through data annotations.
 * SchemaTableDetailsId is the key, each text property is stored under the column named in its
 * attribute, and SchemaTableId links the row to its parent ETL_schematable.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schematabledetail:BaseEntity
    {
        [Key]
        [Column("SchemaTableDetailsId")]
        public int SchemaTableDetailsId { get; set; }

        /// <summary>
        /// The attribute names the navigation property below, so the mapper pairs this int with
        /// schematable as that relationship's foreign key.
        /// </summary>
        [ForeignKey("schematable")] 
        public int SchemaTableId { get; set; }

        public virtual ETL_schematable schematable { get; set; }

        [Column("ColumnName")]
        public string ColumnName { get; set; }

        [Column("OriginalColumnName")]
        public string OriginalColumnName { get; set; }

        [Column("DataType")]
        public string DataType { get; set; }
        [Column("Length")]
        public string Length { get; set; }
        [Column("Nullable")]
        public string Nullable { get; set; }
        [Column("Constraint")]
        public string Constraint { get; set; }
        [Column("PropHie")]
        public string PropHie { get; set; }
        public bool IsDeleted { get; set; }
    }
}
