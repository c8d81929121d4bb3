namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    /// <summary>
    /// Request of IDynamicTemplateCrudService.Get; no caller reads any member yet.
    /// </summary>
    public class TemplateEditRequest
    {
    }
}
