/*
 * Stores one privilege grant for an ETL_schemaentity, linked by SchemaEntityId. It holds the
 * grantee, the table, user and column privilege types, the catalog, schema, table and column the
 * grant applies to, and whether it is grantable, all as strings.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemapriviledgeentitydetail : BaseEntity
    {
        [Key]
        [Column("SchemaPriviledgeEntityDetailId")]
        public int SchemaPriviledgeEntityDetailId { get; set; }

        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("TableName")]
        public string TableName { get; set; }

        [Column("TablePriviledgeType")]
        public string TablePriviledgeType  { get; set; }

        [Column("UserPriviledgeType")]
        public string UserPriviledgeType { get; set; }

        [Column("ColumnName")]
        public string ColumnName { get; set; }
        [Column("Grantee")]
        public string Grantee { get; set; }
        [Column("TableCatalog")]
        public string TableCatalog { get; set; }

        [Column("TableSchema")]
        public string TableSchema { get; set; }

        [Column("ColumnPriviledgeType")]
        public string ColumnPriviledgeType { get; set; }

        [Column("IsGrantable")]
        public string IsGrantable { get; set; }

        /// <summary>
        /// IsGrantable and IsSelected are strings, not bools, so their meaning has to be read from
        /// the text.
        /// </summary>
        [Column("IsSelected")]
        public string  IsSelected { get; set; }

        /// <summary>
        /// Unlike the sibling table and user-detail entities, IsDeleted here has an explicit Column
        /// attribute. New rows start as false.
        /// </summary>
        [Column("IsDeleted")]
        public bool IsDeleted { get; set; } = false;
    }
}
