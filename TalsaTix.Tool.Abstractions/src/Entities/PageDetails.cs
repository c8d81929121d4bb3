/*
 * A page within a repository, holding a properties text, an image name, creator and modifier user
 * ids and a deleted flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Mapped to OR_PageDetails; PageName is indexed, and kept unique within a repository by the
    /// service.
    /// </summary>
    [Table("OR_PageDetails")]
    public class PageDetails : BaseEntity
    {
        [Key]
        [Column("PageId")]
        public long PageId { get; set; }

        [Required]
        [Index]
        [StringLength(250)]
        [Column("PageName")]
        public string PageName { get; set; }

        [Column("PageProperties")]
        public string PageProperties { get; set; }
        public string PageImageName { get; set; }
        /// <summary>
        /// A plain value with no navigation property, so no relationship to a repository is mapped.
        /// </summary>
        public long RepositoryId { get; set; }

        public long CreatedByUserId { get; set; }
        public long ModifiedByUserId { get; set; }

        public bool IsDeleted { get; set; }
    }
}
