namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    /// <summary>
    /// A template field or table column with its assigned values.
    /// </summary>
    public class TemplateFieldData
    {
        public long TemplateFieldId { get; set; }
        public string FieldName { get; set; }
        public string[] FieldValue { get; set; }
    }
}
