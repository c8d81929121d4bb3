/*
 * Describes one source-to-target validation mapping, holding both connections, table names, column
 * lists, queries and constraints for each side, tied to a TestDataId. Columns, queries and
 * constraints are single strings, so any list format inside them is left to the reader.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class DataValidationFormDetail
    {
        public int Id { get; set; }
        public int TestDataId { get; set; }
        public string SourceConnection { get; set; }
        public string TargetConnection { get; set; }
        public string MappingName { get; set; }
        public string MappingType { get; set; }
        public string SourceTableName { get; set; }
        public string TargetTableName { get; set; }
        public string SourceColumns { get; set; }
        public string TargetColumns { get; set; }
        public string SourceQuery { get; set; }
        public string TargetQuery { get; set; }
        public string TargetConstraints { get; set; }
        public string SourceConstraints { get; set; }
    }
}
