/*
 * Carries one collection item chosen in the schema view as three groups of string fields:
 * collection statistics such as namespace, sizes, counts and index totals; index options; and
 * property rules named after JSON Schema keywords. The shared id, connection, entity and table
 * fields come first. Every value, including counts, sizes and flags, is a string, so readers must
 * parse it, and an unset value reads as null rather than 0 or false.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Model to hold the Schema Mongo Collection Entity data from the UI.
    /// </summary>
    public class SchemaMongoCollectionEntity : MessageInfo
    {
        public int id { get; set; }
        /// <summary>
        /// Id, an int, hides the long Id inherited from MessageInfo, and lowercase id is a separate
        /// property.
        /// </summary>
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// The statistics group runs from ns to ok. Sizes and counts such as size, count, nindexes
        /// and totalIndexSize arrive as text and must be converted before summing or comparing.
        /// </summary>
        public string ns { get; set; }
        public string size { get; set; }
        public string count { get; set; }
        public string avgObjSize { get; set; }
        public string objects { get; set; }
        public string storageSize { get; set; }
        public string freeStorageSize { get; set; }
        public string capped { get; set; }
        public string wiredTiger { get; set; }
        public string nindexes { get; set; }
        public string totalIndexSize { get; set; }
        public string totalSize { get; set; }
        public string indexSize { get; set; }
        public string scaleFactor { get; set; }
        public string ok { get; set; }

        /// <summary>
        /// The index group runs from TestType to WildcardProjection. keys and name sit beside
        /// IndexKeyValues and IndexName as separate fields, and nothing keeps them equal.
        /// </summary>
        public string TestType { get; set; }
        public string IndexName { get; set; }
        public string IndexKeyValues { get; set; }
        public string keys { get; set; }
        public string name { get; set; }
        public string IndexUniqueness { get; set; }
        public string Background { get; set; }
        public string PartialFilterExpression { get; set; }
        public string Sparse { get; set; }
        public string ExpireAfterSeconds { get; set; }
        public string Hidden { get; set; }
        public string StorageEngine { get; set; }
        public string Collation { get; set; }
        public string Weights { get; set; }
        public string DefaultLanguage { get; set; }
        public string Language_override { get; set; }
        public string TextIndexVersion { get; set; }
        public string sphereIndexVersion { get; set; }
        public string Bits { get; set; }
        public string Min { get; set; }
        public string Max { get; set; }
        public string BucketSize { get; set; }
        public string WildcardProjection { get; set; }
        /// <summary>
        /// The property group describes one property by hierarchy path and name, then its
        /// constraints. The limits such as MaximumLength, Minimum and ExclusiveMaximum are strings,
        /// so compare them only after parsing.
        /// </summary>
        public string PropertyHierarchy { get; set; }
        public string PropertyName { get; set; }
        public string PropertyTitle { get; set; }
        public string PropertyDescription { get; set; }
        public string PropertyTypeKey { get; set; }
        public string PropertyDataType { get; set; }
        public string IsOptionalProperty { get; set; }
        public string MinimumProperties { get; set; }
        public string MaximumProperties { get; set; }
        public string RequiredProperties { get; set; }
        public string Properties { get; set; }
        public string PatternProperties { get; set; }
        public string AdditionalProperties { get; set; }
        public string Dependencies { get; set; }
        public string PropertyItems { get; set; }
        public string PropertyAdditionalItems { get; set; }
        public string PropertyMinimumItems { get; set; }
        public string PropertyMaximumItems { get; set; }
        public string PropertyUniqueItems { get; set; }
        public string MaximumLength { get; set; }
        public string MinimumLength { get; set; }
        public string PropertyPattern { get; set; }
        public string MultipleOf { get; set; }
        public string Maximum { get; set; }
        public string ExclusiveMaximum { get; set; }
        public string Minimum { get; set; }
        public string ExclusiveMinimum { get; set; }
        /// <summary>
        /// IsSelected is a string, so a selection check must compare text.
        /// </summary>
        public string IsSelected { get; set; }
    }
}
