/*
 * Describes one master configuration parameter: its id and name, its value details as a list, a
 * description string, a key and value pair, and an IsSelected flag.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    public class ProjectConfiguration
    {
        public long MasterConfigParameterId { get; set; }
        public string MasterConfigParameterName { get; set; }
        public IEnumerable<MasterConfigParameterValueDetail> MasterConfigParameterValue { get; set; }
        public string MasterConfigParameterValueDesc { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsSelected { get; set; }
    }
}
