/*
 * Label and value pair, the same shape as DataBaseEvent.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SelectedDatabaseType
    {
        public string label { get; set; }
        public string value { get; set; }
    }
}
