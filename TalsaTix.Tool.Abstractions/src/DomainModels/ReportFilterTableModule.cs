/*
 * A filterable module with an id, name, value string and a query text.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class ReportFilterTableModule
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Query { get; set; }
    }
}
