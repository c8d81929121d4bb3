/*
 * Binds the BaseRoleActivity permission flags to a single Role through the required RoleId foreign
 * key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class RoleActivity : BaseRoleActivity
    {
        [Key]
        public long RoleActivityId { get; set; }
        [ForeignKey("Role")]
        public long RoleId { get; set; }
        public virtual Role Role { get; set; }
    }
}
