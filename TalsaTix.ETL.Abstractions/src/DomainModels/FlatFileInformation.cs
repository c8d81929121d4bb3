/*
 * Flat record combining a file connection, one of its tables and one column with that column's
 * path, alignment and range. It also holds fields for an updated column and the file server
 * location.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class FlatFileInformation
    {
        public readonly string DataSourceName;
        public readonly string FileAndTableName;
        public int Id { get; set; }

        public int ConnectionId { get; set; }

        public int fileColumnId { get; set; }

        public int fileConnectionDetailId { get; set; }

        public int fileConnectionId { get; set; }

        public string TableName { get; set; }

        public string DataNode { get; set; }

        public string updatedColumnName { get; set; }

        /// <summary>
        /// updatedColumnId and updatedColumnName sit beside fileColumnId and columnName, so one
        /// object can hold both pairs at once.
        /// </summary>
        public int updatedColumnId { get; set; }

        public string  connectionName { get; set; }

        public string Path { get; set; }

        public string columnPath { get; set; }

        public string columnName { get; set; }

        public string alignment { get; set; }

        public string columnRange { get; set; }

        public string FilesName { get; set; }

        public int FileCount { get; set; }

        public bool IsDeleted { get; set; }

        public string fileServerLocation { get; set; }
    }
}
