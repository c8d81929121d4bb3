/*
 * Holds one database-level detail row for a schema entity as EF Core columns, linked to
 * ETL_schemaentity through SchemaEntityId and the schemaentity navigation. Counts and sizes such
 * as CollectionCount, DataSize and FSTotalSize are all strings, so readers must parse them before
 * any arithmetic.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemamongodatabaseentitydetail : BaseEntity
    {
        [Key]
        [Column("SchemaMongoDatabaseEntityDetailId")]
        public int SchemaMongoDatabaseEntityDetailId { get; set; }

        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("CollectionCount")]
        public string CollectionCount { get; set; }

        [Column("ViewCount")]
        public string ViewCount { get; set; }

        [Column("ObjectCount")]
        public string ObjectCount { get; set; }

        [Column("AverageObjectSize")]
        public string AverageObjectSize { get; set; }

        [Column("DataSize")]
        public string DataSize { get; set; }

        [Column("StorageSize")]
        public string StorageSize { get; set; }

        [Column("FreeStorageSize")]
        public string FreeStorageSize { get; set; }

        [Column("IndexCount")]
        public string IndexCount { get; set; }

        [Column("IndexSize")]
        public string IndexSize { get; set; }

        [Column("IndexFreeStorageSize")]
        public string IndexFreeStorageSize { get; set; }

        [Column("TotalSize")]
        public string TotalSize { get; set; }

        [Column("TotalFreeStorageSize")]
        public string TotalFreeStorageSize { get; set; }

        [Column("ScaleFactor")]
        public string ScaleFactor { get; set; }

        /// <summary>
        /// A fill ratio of FSUsedSize over FSTotalSize needs both strings parsed first. For
        /// example, "30" and "120" give 0.25, and a "0" total must be checked before dividing.
        /// </summary>
        [Column("FSUsedSize")]
        public string FSUsedSize { get; set; }

        [Column("FSTotalSize")]
        public string FSTotalSize { get; set; }

        [Column("Ok")]
        public string Ok { get; set; }

        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("Database")]
        public string Database { get; set; }

        /// <summary>
        /// With no [Column] attribute, EF Core maps this by convention to a column named IsDeleted;
        /// unlike IsSelected, it is a bool.
        /// </summary>
        public bool IsDeleted { get; set; }

      

    }
}
