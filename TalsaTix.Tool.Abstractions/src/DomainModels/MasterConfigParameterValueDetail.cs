/*
 * Pairs the id of a master configuration parameter value with its text.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class MasterConfigParameterValueDetail
    {
        public long MasterConfigParameterValueId { get; set; }
        public string Value { get; set; }
    }
}
