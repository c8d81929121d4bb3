/*
 * Label and value pair, the same shape as SelectedDatabaseType.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class DataBaseEvent
    {
        public string label { get; set; }
        public string value { get; set; }
    }
}
