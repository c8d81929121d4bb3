/*
 * Describes a group by id and name, with active and assigned flags, each paired with a companion
 * string field.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class GroupDetail
    {
        public long GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public bool IsAssigned { get; set; }
        public string IsAssignedDesc { get; set; }
    }
}
