/*
 * A named kind of version repository, which a Project may reference through
 * MasterVersionRepositoryId. Its key and name are stored in columns Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterVersionRepository : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterVersionRepositoryId { get; set; }

        [Column("Name")]
        public string MasterVersionRepositoryName { get; set; }

        public bool IsActive { get; set; }
    }
}
