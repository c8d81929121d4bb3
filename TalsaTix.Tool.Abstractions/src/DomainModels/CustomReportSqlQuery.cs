/*
 * Wraps a single SQL query string in one settable property.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class CustomReportSqlQuery
    {
        public string SqlQueryString { get; set; }
    }
}
