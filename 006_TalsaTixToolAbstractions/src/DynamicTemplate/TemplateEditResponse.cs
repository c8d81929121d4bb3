namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    /// <summary>
    /// Response of IDynamicTemplateCrudService.Get; no caller reads any member yet.
    /// </summary>
    public class TemplateEditResponse
    {
    }
}
