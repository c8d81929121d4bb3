/*
 * A named role with an integer RoleType and an active flag, keyed by RoleId.
 */
using System.ComponentModel.DataAnnotations;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class Role : BaseEntity
    {
        [Key]
        public long RoleId { get; set; }
        public string RoleName { get; set; }
        public int RoleType { get; set; }
        public bool IsActive { get; set; }
    }
}
