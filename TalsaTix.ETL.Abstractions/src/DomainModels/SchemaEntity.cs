/*
 * Declares three schema models. SchemaDomainEntity carries one selected schema item, its owning
 * table and connection, and information_schema-style domain and column attributes, all as strings.
 * SchemaEntityDetailss wraps an array of SchemaEntity, which holds only an id.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Model to hold the Schema Entity data from the UI.
    /// </summary>
    public class SchemaDomainEntity : MessageInfo
    {
        /// <summary>
        /// id and Id are two separate properties because C# names are case-sensitive. Id, an int,
        /// hides the long Id inherited from MessageInfo.
        /// </summary>
        public int id { get; set; }
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        /// <summary>
        /// ConnectionId is a string in this model, unlike the int used by several connection
        /// models.
        /// </summary>
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public string DOMAIN_NAME { get; set; }
        public string DOMAIN_CATALOG { get; set; }
        public string DOMAIN_TYPE { get; set; }
        public string CHARACTER_MAXIMUM_LENGTH { get; set; }
        public string CHARACTER_OCTET_LENGTH { get; set; }
        public string COLLATION_CATALOG { get; set; }
        public string COLLATION_SCHEMA { get; set; }
        public string COLLATION_NAME { get; set; }
        public string CHARACTER_SET_CATALOG { get; set; }
        public string CHARACTER_SET_SCHEMA { get; set; }
        public string CHARACTER_SET_NAME { get; set; }
        /// <summary>
        /// Precision, scale, radix and length attributes are strings, so they must be parsed before
        /// any comparison or arithmetic.
        /// </summary>
        public string NUMERIC_PRECISION { get; set; }
        public string NUMERIC_PRECISION_RADIX { get; set; }
        public string NUMERIC_SCALE { get; set; }
        public string DATETIME_PRECISION { get; set; }
        public string DOMAIN_DEFAULT { get; set; }
        public string INTERVAL_TYPE { get; set; }
        public string INTERVAL_PRECISION { get; set; }
        public string UDT_CATALOG { get; set; }
        public string UDT_SCHEMA { get; set; }
        public string UDT_NAME { get; set; }
        public string SCOPE_CATALOG { get; set; }
        public string SCOPE_SCHEMA { get; set; }
        public string SCOPE_NAME { get; set; }
        public string MAXIMUM_CARDINALITY { get; set; }
        public string DTD_IDENTIFIER { get; set; }

        public string TABLE_NAME { get; set; }
        public string COLUMN_NAME { get; set; }
        public string DOMAIN_SCHEMA { get; set; }
        public string TABLE_CATALOG { get; set; }
        public string TABLE_SCHEMA { get; set; }

        /// <summary>
        /// IsSelected is a string, not a bool, so a selection test has to compare text.
        /// </summary>
        public string IsSelected { get; set; }
    }

    public class SchemaEntityDetailss
    {
        /// <summary>
        /// The property shares its name with the SchemaEntity type, and each element carries only
        /// SchemaEntityId.
        /// </summary>
        public SchemaEntity[] SchemaEntity { get; set; }
    }

    public class SchemaEntity
    {
        public int SchemaEntityId { get; set; }
    }
}
