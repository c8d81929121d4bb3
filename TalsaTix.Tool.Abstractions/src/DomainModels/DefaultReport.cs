/*
 * Pairs a long id with a name for a default report.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class DefaultReport
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
