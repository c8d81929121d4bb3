/*
 * Carries the same group fields as GroupDetail, field for field, plus the group's GroupRole
 * entities and its assigned users, so one object describes a group together with its memberships.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;
    using TalsaTix.Tool.Abstractions.Entities;

    /// <summary>
    /// AssignedUsers holds user ids.
    /// </summary>
    public class GroupInformation
    {
        public long GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public bool IsAssigned { get; set; }
        public string IsAssignedDesc { get; set; }
        public IEnumerable<GroupRole> GroupRoles { get; set; }
        public IEnumerable<long> AssignedUsers { get; set; }
    }
}
