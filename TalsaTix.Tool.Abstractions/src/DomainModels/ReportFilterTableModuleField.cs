/*
 * A field of the module that MasterTableModuleId names, with a name, a value, a second NewValue
 * and a visibility flag.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class ReportFilterTableModuleField
    {
        public long MasterTableModuleId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string NewValue { get; set; }
        public bool IsVisible { get; set; }
    }
}
