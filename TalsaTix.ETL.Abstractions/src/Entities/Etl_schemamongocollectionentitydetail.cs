/*
 * Holds one collection-level detail row for a schema entity as EF Core columns, linked to
 * ETL_schemaentity through SchemaEntityId and the schemaentity navigation. It flattens size and
 * storage figures, index settings and property constraints into one wide row. Every value is
 * stored as a string, so counts, sizes, flags and bounds are neither typed nor validated here, and
 * readers must parse them. Each [Column] attribute fixes the database name apart from the property
 * name; IsDeleted is the only bool and the one property mapped by convention instead of an
 * explicit [Column].
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemamongocollectionentitydetail : BaseEntity
    {
        /// <summary>
        /// By EF Core convention this single int key is generated by the database on insert unless
        /// configured otherwise, so leave it 0 when adding a row.
        /// </summary>
        [Key]
        [Column("SchemaCollectionEntityDetailId")]
        public int SchemaCollectionEntityDetailId { get; set; }

        /// <summary>
        /// Bound by name to the schemaentity navigation. Nothing in this class makes the id unique,
        /// so several detail rows may reference the same schema entity.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        /// <summary>
        /// Sizes and counts such as CollectionSize, DocumentCount and StorageSize are text, so sort
        /// or sum them only after parsing; string order puts "10" before "9".
        /// </summary>
        [Column("CollectionSize")]
        public string CollectionSize { get; set; }

        [Column("DocumentCount")]
        public string DocumentCount { get; set; }

        [Column("AvgObjSize")]
        public string AvgObjSize { get; set; }

        [Column("StorageSize")]
        public string StorageSize { get; set; }

        [Column("FreeStorageSize")]
        public string FreeStorageSize { get; set; }

        [Column("Capped")]
        public string Capped { get; set; }

        [Column("WiredTiger")]
        public string WiredTiger { get; set; }

        [Column("NIndexes")]
        public string NIndexes { get; set; }

        [Column("IndexBuilds")]
        public string IndexBuilds { get; set; }

        [Column("TotalIndexSize")]
        public string TotalIndexSize { get; set; }

        [Column("TotalSizePluxIndexes")]
        public string TotalSizePluxIndexes { get; set; }

        [Column("IndexSizes")]
        public string IndexSizes { get; set; }

        [Column("ScaleFactor")]
        public string ScaleFactor { get; set; }

        [Column("TestType")]
        public string TestType { get; set; }

        [Column("IndexName")]
        public string IndexName { get; set; }

        [Column("IndexKeyValues")]
        public string IndexKeyValues { get; set; }

        [Column("IndexUniqueness")]
        public string IndexUniqueness { get; set; }

        [Column("Background")]
        public string Background { get; set; }

        [Column("PartialFilterExpression")]
        public string PartialFilterExpression { get; set; }

        [Column("Sparse")]
        public string Sparse { get; set; }

        [Column("ExpireAfterSeconds")]
        public string ExpireAfterSeconds { get; set; }

        [Column("Hidden")]
        public string Hidden { get; set; }

        [Column("StorageEngine")]
        public string StorageEngine { get; set; }

        [Column("Collation")]
        public string Collation { get; set; }

        [Column("Weights")]
        public string Weights { get; set; }

        [Column("DefaultLanguage")]
        public string DefaultLanguage { get; set; }

        [Column("Language_override")]
        public string Language_override { get; set; }

        [Column("TextIndexVersion")]
        public string TextIndexVersion { get; set; }

        [Column("Ok")]
        public string Ok { get; set; }

        /// <summary>
        /// A C# identifier cannot begin with a digit, so the property is named sphereIndexVersion
        /// while [Column] keeps the database name 2dsphereIndexVersion. Removing the attribute
        /// would make EF look for a column named sphereIndexVersion.
        /// </summary>
        [Column("2dsphereIndexVersion")]
        public string sphereIndexVersion { get; set; }

        [Column("Bits")]
        public string Bits { get; set; }

        [Column("Min")]
        public string Min { get; set; }

        [Column("Max")]
        public string Max { get; set; }

        [Column("BucketSize")]
        public string BucketSize { get; set; }

        [Column("WildcardProjection")]
        public string WildcardProjection { get; set; }

        [Column("PropertyHierarchy")]
        public string PropertyHierarchy { get; set; }

        [Column("PropertyName")]
        public string PropertyName { get; set; }

        [Column("PropertyTitle")]
        public string PropertyTitle { get; set; }

        [Column("PropertyDescription")]
        public string PropertyDescription { get; set; }

        [Column("PropertyTypeKey")]
        public string PropertyTypeKey { get; set; }

        [Column("PropertyDataType")]
        public string PropertyDataType { get; set; }

        [Column("IsOptionalProperty")]
        public string IsOptionalProperty { get; set; }

        [Column("RequiredProperties")]
        public string RequiredProperties { get; set; }

        [Column("Properties")]
        public string Properties { get; set; }

        [Column("MinimumProperties")]
        public string MinimumProperties { get; set; }

        [Column("MaximumProperties")]
        public string MaximumProperties { get; set; }

        [Column("PatternProperties")]
        public string PatternProperties { get; set; }

        [Column("AdditionalProperties")]
        public string AdditionalProperties { get; set; }

        [Column("Dependencies")]
        public string Dependencies { get; set; }

        [Column("PropertyItems")]
        public string PropertyItems { get; set; }

        [Column("PropertyAdditionalItems")]
        public string PropertyAdditionalItems { get; set; }

        [Column("PropertyMinimumItems")]
        public string PropertyMinimumItems { get; set; }

        [Column("PropertyMaximumItems")]
        public string PropertyMaximumItems { get; set; }

        [Column("PropertyUniqueItems")]
        public string PropertyUniqueItems { get; set; }

        [Column("MaximumLength")]
        public string MaximumLength { get; set; }

        [Column("MinimumLength")]
        public string MinimumLength { get; set; }

        [Column("PropertyPattern")]
        public string PropertyPattern { get; set; }

        [Column("MultipleOf")]
        public string MultipleOf { get; set; }

        /// <summary>
        /// Maximum, Minimum, ExclusiveMaximum and ExclusiveMinimum are stored as strings, so any
        /// bound check must parse them before comparing; as text, "100" sorts before "20".
        /// </summary>
        [Column("Maximum")]
        public string Maximum { get; set; }

        [Column("ExclusiveMaximum")]
        public string ExclusiveMaximum { get; set; }

        [Column("Minimum")]
        public string Minimum { get; set; }

        [Column("ExclusiveMinimum")]
        public string ExclusiveMinimum { get; set; }

        /// <summary>
        /// IsSelected is text while IsDeleted is a bool, so set and compare IsSelected as a string.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }

        /// <summary>
        /// With no [Column] attribute, EF Core maps this by convention to a column named IsDeleted,
        /// so renaming the property also renames the expected column.
        /// </summary>
        public bool IsDeleted { get; set; }

        

    }
}
