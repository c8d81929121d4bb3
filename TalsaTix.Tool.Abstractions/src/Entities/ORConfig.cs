/*
 * A row of the or_config table holding a storage type, a base path and a virtual path for a
 * project, plus creator and modifier user ids and a deleted flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    [Table("or_config")]
    public class ORConfig: BaseEntity
    {
        [Key]
        [Column("Id")]
        public long Id { get; set; }

        /// <summary>
        /// A plain value with no navigation property, so no relationship is mapped from it.
        /// </summary>
        public long ProjectId { get; set; }

        public string StorageType { get; set; }
        public string BasePath { get; set; }
        public string VirtualPath { get; set; }
        public long CreatedByUserId { get; set; }
        public long ModifiedByUserId { get; set; }

        public bool IsDeleted { get; set; }
    }
}
