/*
 * Identifies one file under a connection by connection id and name, table name, path and file
 * type.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class FileValidation
    {
        public int ConnectionId { get; set; }
        public string ConnectionName { get; set; }
        public string TableName { get; set; }
        public string Path { get; set; }
        public string FileType { get; set; }
    }
}
