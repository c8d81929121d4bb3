/*
 * A group with active and deleted flags. GroupName is stored in the GrpName column, and raw SQL
 * must use that column name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class Group : BaseEntity
    {
        [Key]
        public long GroupId { get; set; }
        [Column("GrpName")]
        public string GroupName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
