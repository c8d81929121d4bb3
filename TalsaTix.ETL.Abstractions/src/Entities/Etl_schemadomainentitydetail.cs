/*
 * Holds one detail row for a schema entity as EF Core columns. It has an int key, a SchemaEntityId
 * foreign key bound to the schemaentity navigation, and a long list of descriptive values, each
 * stored as a string. Every [Column] attribute pins the database column name, so renaming a
 * property does not rename its column. Only IsDeleted is a bool.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemadomainentitydetail : BaseEntity
    {
        /// <summary>
        /// By EF Core convention a single int key is generated by the database on insert unless
        /// configured otherwise, so new rows are added with SchemaDomainEntityDetailId left at 0.
        /// </summary>
        [Key]
        [Column("SchemaDomainEntityDetailId")]
        public int SchemaDomainEntityDetailId { get; set; }

        /// <summary>
        /// The attribute names the schemaentity navigation, so EF treats this int as that
        /// relationship's foreign key; a new row can be linked by setting this id or by assigning
        /// the navigation.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("DomainCatalog")]
        public string DomainCatalog { get; set; }

        [Column("DataType")]
        public string DataType { get; set; }

        /// <summary>
        /// Numeric-looking values such as CharacterMaximumLength and NumericPrecision are strings
        /// here, so callers must parse them, and this class does not reject an empty or non-numeric
        /// value.
        /// </summary>
        [Column("CharacterMaximumLength")]
        public string CharacterMaximumLength { get; set; }

        [Column("CharacterOctetLength")]
        public string CharacterOctetLength { get; set; }

        [Column("CollationCatalog")]
        public string CollationCatalog { get; set; }

        [Column("CollationSchema")]
        public string CollationSchema { get; set; }

        [Column("CollationName")]
        public string CollationName { get; set; }

        [Column("CharacterSetCatalog")]
        public string CharacterSetCatalog { get; set; }

        [Column("CharacterSetSchema")]
        public string CharacterSetSchema { get; set; }

        [Column("CharacterSetName")]
        public string CharacterSetName { get; set; }

        [Column("NumericPrecision")]
        public string NumericPrecision { get; set; }

        [Column("NumericPrecisionRadix")]
        public string NumericPrecisionRadix { get; set; }

        [Column("NumericScale")]
        public string NumericScale { get; set; }

        [Column("DatetimePrecision")]
        public string DatetimePrecision { get; set; }

        [Column("DomainDefault")]
        public string DomainDefault { get; set; }

        [Column("IntervalType")]
        public string IntervalType { get; set; }

        [Column("IntervalPrecision")]
        public string IntervalPrecision { get; set; }

        [Column("UdtCatalog")]
        public string UdtCatalog { get; set; }

        [Column("UdtSchema")]
        public string UdtSchema { get; set; }

        [Column("UdtName")]
        public string UdtName { get; set; }

        [Column("ScopeCatalog")]
        public string ScopeCatalog { get; set; }

        [Column("ScopeSchema")]
        public string ScopeSchema { get; set; }

        [Column("ScopeName")]
        public string ScopeName { get; set; }

        [Column("MaximumCardinality")]
        public string MaximumCardinality { get; set; }

        [Column("DtdIdentifier")]
        public string DtdIdentifier { get; set; }

        [Column("TableName")]
        public string TableName { get; set; }

        [Column("ColumnName")]
        public string ColumnName { get; set; }

        [Column("TableSchema")]
        public string TableSchema { get; set; }

        [Column("DomainSchema")]
        public string DomainSchema { get; set; }

        [Column("TableCatalog")]
        public string TableCatalog { get; set; }

        /// <summary>
        /// IsSelected is text while IsDeleted is a bool, so set and compare IsSelected as a string,
        /// not as a boolean.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }

      

       
      
    }
}
