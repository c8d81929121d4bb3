/*
 * Row model for the data validation grid, where each instance describes one column of one file or
 * table under a test case, including its type, length, nullability and constraints. It has no base
 * class, so it carries no Message or IsValid result. All members are independent auto-properties,
 * and nothing keeps TableName, FileName and FileAndTableName in step.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Model to hold the data from the UI for Data Validation Process.
    /// </summary>
    public class AppDataGridInformation
    {
        public int FileValidationId { get; set; }
        public int Id { get; set; }
        public int MappingId { get; set; }
        public int ProjectId { get; set; }
        public int fileTableDetailsId { get; set; }
        public string TestCaseId { get; set; }
        public string EntityType { get; set; }
        public string EntityName { get; set; }
        public int CaseId { get; set; }
        /// <summary>
        /// ConnectionId is a string here, while most models in this namespace hold it as an int, so
        /// copying between them needs a conversion.
        /// </summary>
        public string ConnectionId { get; set; }
        public int ForeignId { get; set; }
        public string ConnectionName { get; set; }
        public string TestCaseName { get; set; }
        public string PropHie { get; set; }
        public string DataSourcesName { get; set; }
        public int DataSource { get; set;  }
        public string ValidationType { get; set; }
        public string TargetTable { get; set; }
        public string TableName { get; set; }
        public string FileAndTableName { get; set; }
        public string ColumnName { get; set; }
        public string OriginalColumnName { get; set; }
        public string Path { get; set; }
        public string FileName { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Length and Nullable are strings, so a numeric or yes/no value must be parsed by whoever
        /// reads it.
        /// </summary>
        public string Length { get; set; }
        public string Nullable { get; set; }
        public string Constraints { get; set; }
        public string Status { get; set; }
        public string ConnecionType { get; set; }
    }
}
