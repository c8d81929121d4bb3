/*
 * Holds one database's size and count figures plus the schema identifiers it belongs to, as
 * settable properties, and also carries the members inherited from MessageInfo.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaMongoDatabaseEntity : MessageInfo
    {
        public int id { get; set; }
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public string db { get; set; }
        public string collections { get; set; }
        public string views { get; set; }
        public string objects { get; set; }
        /// <summary>
        /// Sizes such as avgObjSize, dataSize and totalSize are strings, so arithmetic or
        /// comparison on them needs a numeric parse first, and null means the value was never
        /// assigned.
        /// </summary>
        public string avgObjSize { get; set; }
        public string dataSize { get; set; }
        public string storageSize { get; set; }
        public string freeStorageSize { get; set; }
        public string indexes { get; set; }
        public string indexSize { get; set; }
        public string indexFreeStorageSize { get; set; }
        public string totalSize { get; set; }
        public string IsSelected { get; set; }
        public string totalFreeStorageSize { get; set; }
        public string scaleFactor { get; set; }
        public string fsUsedSize { get; set; }
        public string fsTotalSize { get; set; }
        public string ok { get; set; }
        /// <summary>
        /// Database is a separate property from db, and nothing in the class keeps the two in step.
        /// </summary>
        public string Database { get; set; }
    }
}
