/*
 * Pairs a filter operator's name with its value string.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class ReportFilterOpertaor
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
