namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// Row of a dynamic filter-value query: the query selects the value as Value.
    /// </summary>
    public class ReportFilterValue
    {
        public string Value { get; set; }
    }
}
