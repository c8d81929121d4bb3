namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    /// <summary>
    /// Names the saved form to open for editing: the template and the form id that GetAll lists.
    /// </summary>
    public class TemplateEditRequest
    {
        public long TemplateId { get; set; }
        public long TemplateFormId { get; set; }
    }
}
