/*
 * Entity for a named version repository with an IsActive flag, keyed by a long in the Id column;
 * Project refers to it optionally.
 */
using System.ComponentModel.DataAnnotations;
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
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
