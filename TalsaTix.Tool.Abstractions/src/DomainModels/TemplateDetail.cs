/*
 * Pairs a template's id with its name for option lists.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    public class TemplateDetail
    {
        public long TemplateId { get; set; }
        public string TemplateName { get; set; }
    }
}
