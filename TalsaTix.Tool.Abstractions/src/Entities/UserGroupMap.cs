using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Links a user to a group; IsAssigned false marks a removed link that is kept as a row.
    /// </summary>
    public class UserGroupMap : BaseEntity
    {
        [Key]
        public long UserGroupId { get; set; }
        [ForeignKey("User")]
        public long UserId { get; set; }
        public virtual User User { get; set; }
        [ForeignKey("Group")]
        public long GroupId { get; set; }
        public virtual Group Group { get; set; }
        public bool IsActive { get; set; }
        public bool IsAssigned { get; set; }
    }
}
