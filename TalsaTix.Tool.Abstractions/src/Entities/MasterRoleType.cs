/*
 * A named role-type entry with an active flag. MasterRoleTypeId and MasterRoleTypeName are stored
 * in columns Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterRoleType : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterRoleTypeId { get; set; }

        [Column("Name")]
        public string MasterRoleTypeName { get; set; }

        public bool IsActive { get; set; }
    }
}
