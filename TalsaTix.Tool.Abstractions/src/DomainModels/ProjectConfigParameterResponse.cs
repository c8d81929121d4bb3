/*
 * Links a project configuration to a master parameter, with the link's own id, a key name, a
 * description and an active flag.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class ProjectConfigParameterResponse
    {
        public long ProjectConfigParameterId { get; set; }
        public long ProjectConfigId { get; set; }
        public long MasterConfigParameterId { get; set; }
        public string KeyName { get; set; }
        public string ParameterDescription { get; set; }
        public bool IsActive { get; set; }
    }
}
