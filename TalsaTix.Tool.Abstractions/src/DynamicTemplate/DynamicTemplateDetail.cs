/*
 * Describes one template: its id and name, type id and name, layout JSON and version, and active,
 * published and default flags, the first two with descriptions, plus type, last-updated and
 * associated-project strings.
 */
namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    public class DynamicTemplateDetail
    {
        public long TemplateId { get; set; }
        public string TemplateName { get; set; }
        public long TemplateTypeId { get; set; }
        public string TemplateTypeName { get; set; }
        public string TemplateJson { get; set; }
        public int TemplateVersion { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public bool IsPublished { get; set; }
        public string IsPublishedDesc { get; set; }
        public bool IsDefault { get; set; }
        public string TempType { get; set; }
        public string LastUpdated { get; set; }
        public string AssociatedProject { get; set; }
    }
}
