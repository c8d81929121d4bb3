namespace TalsaTix.Tool.Abstractions.Enterprise
{
    /// <summary>
    /// A template field or table column of a saved form, with the label of its control.
    /// </summary>
    public class EnterpriseTemplateDetail
    {
        public string LabelText { get; set; }
        public long TemplateFieldId { get; set; }
        public long TemplateFormId { get; set; }
        public bool IsTableColumn { get; set; }
        public string[] FieldValue { get; set; }
    }
}
