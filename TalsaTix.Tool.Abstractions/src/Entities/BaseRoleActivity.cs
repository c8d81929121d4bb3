/*
 * Five permission flags that GroupRole and RoleActivity both inherit, so each of their rows
 * carries the same switches.
 */
namespace TalsaTix.Tool.Abstractions.Entities
{
    public class BaseRoleActivity : BaseEntity
    {
        public bool View { get; set; }
        public bool Add { get; set; }
        public bool Edit { get; set; }
        public bool Delete { get; set; }
        public bool Allow { get; set; }
    }
}
