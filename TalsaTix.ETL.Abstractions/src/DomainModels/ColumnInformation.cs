/*
 * Holds one file-connection column, with its name, range, alignment and path as plain strings,
 * linked by FileConnectionId.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ColumnInformation
    {
        public int fileColumnId { get; set; }
        public int FileConnectionId { get; set; }
        public string columnName { get; set; }
        public string columnRange { get; set; }
        public string alignment { get; set; }
        public string columnPath { get; set; }
    }
}
