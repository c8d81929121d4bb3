/*
 * Links one Group to one Role and, through BaseRoleActivity, carries the permission flags for that
 * pair. Both foreign keys are non-nullable longs, so every row needs a group and a role.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class GroupRole : BaseRoleActivity
    {
        [Key]
        public long GroupRoleId { get; set; }
        [ForeignKey("Group")]
        public long GroupId { get; set; }
        public virtual Group Group { get; set; }
        [ForeignKey("Role")]
        public long RoleId { get; set; }
        public virtual Role Role { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
