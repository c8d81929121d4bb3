/*
 * Single form model that gathers every setting a connection screen can carry: database server and
 * credentials, warehouse options, file layout with delimiters, and header and trailer record
 * rules. Header fields use the H_ prefix and trailer fields the T_ prefix with matching names, so
 * a change to one set usually needs the same change to the other. The two nested arrays hold the
 * schema entities and the table and view pairs picked on the form.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionAllFormDataInformation
    {
        public int Id { get; set; }
        public int ConnectionId { get; set; }
        public string FileType { get; set; }
        public string SourceDatabase { get; set; }
        public string ViewName { get; set; }
        public string RowDelimiter { get; set; }
        public string TableName { get; set; }
        public bool ConnectionExist { get; set; }
        public bool IsUsed { get; set; }
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        /// <summary>
        /// This property is a string, not the ColumnInformation class of the same namespace, so
        /// column details travel here as text.
        /// </summary>
        public string ColumnInformation { get; set; }
        public string ColumnNames { get; set; }
        public string DataDelimiter { get; set; }
        public bool FileValidation { get; set; }
        /// <summary>
        /// HeaderDetails and TrailerDetails are plain flags, and setting one to false does not
        /// clear the matching H_ or T_ fields.
        /// </summary>
        public bool HeaderDetails { get; set; }
        public bool TrailerDetails { get; set; }
        public string H_Marker { get; set; }
        public string H_Delimiter { get; set; }
        /// <summary>
        /// Row counts and positions in both groups are strings, so numeric values must be parsed
        /// before use.
        /// </summary>
        public string H_RowCount { get; set; }
        public string H_InfoRow { get; set; }
        public string H_FileSequencePosition { get; set; }
        public string H_RecordCountPosition { get; set; }
        public string T_Marker { get; set; }
        public string T_Delimiter { get; set; }
        public string T_RowCount { get; set; }
        public string T_InfoRow { get; set; }
        public string T_FileSequencePosition { get; set; }
        public string T_RecordCountPosition { get; set; }
        public string DataNode { get; set; }
        public string Path { get; set; }
        public string ConnectionName { get; set; }
        public int SourceID { get; set; }
        public string DataBaseType { get; set; }
        public string AuthenticationType { get; set; }
        public string ServerName { get; set; }
        public int PortNumber { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Userpassword { get; set; }
        public string SourceName { get; set; }
        public string SourceTypeDatabase { get; set; }
        public bool IsDeleted { get; set; }
        public string FilesName { get; set; }
        public int FileCount { get; set; }
        public string Environment { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Each SchemaEntity element holds only a SchemaEntityId, and the array stays null until
        /// assigned.
        /// </summary>
        public SchemaEntity[] SchemaEntity { get; set; }
        public Table_Name[] Table_Name { get; set; }
        public string Role { get; set; }
        public string AccountName { get; set; }
        public string DBSchema { get; set; }
        public string Warehouse { get; set; }
    }

    /// <summary>
    /// Pairs one table name with one view name, and nothing requires either to be set.
    /// </summary>
    public class Table_Name
    {
        public string TableName { get; set; }
        public string ViewName { get; set; }
    }
}
