/*
 * A named entry with an active flag. MasterManagementRepositoryId and
 * MasterManagementRepositoryName are stored in columns called Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterManagementRepository : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterManagementRepositoryId { get; set; }

        [Column("Name")]
        public string MasterManagementRepositoryName { get; set; }

        public bool IsActive { get; set; }
    }
}
