/*
 * A named template with a type, a numeric version and flags for published, active, deleted and
 * default.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class Template : BaseEntity
    {
        [Key]
        public long TemplateId { get; set; }
        public string TemplateName { get; set; }
        /// <summary>
        /// Non-nullable, so every template must reference a MasterTemplateType.
        /// </summary>
        [ForeignKey("MasterTemplateType")]
        public long TemplateTypeId { get; set; }
        public virtual MasterTemplateType MasterTemplateType { get; set; }
        public bool IsPublished { get; set; }
        public int TemplateVersion { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsDefault { get; set; }
    }
}
