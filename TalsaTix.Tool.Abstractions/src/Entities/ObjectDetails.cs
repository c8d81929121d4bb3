/*
 * An object recorded on a page, holding a properties text, page and object image names, creator
 * and modifier user ids and a deleted flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Mapped to OR_ObjectDetails; ObjectName is indexed, and kept unique within a page by the
    /// service.
    /// </summary>
    [Table("OR_ObjectDetails")]
    public class ObjectDetails: BaseEntity
    {
        [Key]
        [Column("ObjectId")]
        public long ObjectId { get; set; }

        [Required]
        [Index]
        [StringLength(250)]
        [Column("ObjectName")]
        public string ObjectName { get; set; }

        /// <summary>
        /// A plain value with no navigation property or foreign key attribute, so the page link
        /// rests on the stored number alone.
        /// </summary>
        public long PageId { get; set; }

        public string PageImageName { get; set; }
        public string ObjectImageName { get; set; }
        public string ObjectProperties { get; set; }

        public long CreatedByUserId { get; set; }
        public long ModifiedByUserId { get; set; }

        public bool IsDeleted { get; set; }
    }
}
