namespace TalsaTix.Tool.Abstractions.DomainModels
{
    /// <summary>
    /// Row type of a dynamic filter-value query; no caller reads any member.
    /// </summary>
    public class ReportFilterValue
    {
    }
}
