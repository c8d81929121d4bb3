/*
 * A named template type with an active flag, with its key and name in columns Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterTemplateType : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterTemplateTypeId { get; set; }

        [Column("Name")]
        public string MasterTemplateTypeName { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Nullable, so a type may have no order number at all.
        /// </summary>
        public int? OrderNo { get; set; }
    }
}
