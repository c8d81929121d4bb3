/*
 * Pairs a template id with its layout JSON text.
 */
namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    public class DynamicTemplateJson
    {
        public long TemplateId { get; set; }
        public string TemplateJson { get; set; }
    }
}
