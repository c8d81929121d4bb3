/*
 * Gives one saved form of a template with its version and active state, and the assigned values of
 * each field as TemplateFieldData.
 */
namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    using System.Collections.Generic;

    public class TemplateDataResponse
    {
        public long TemplateId { get; set; }
        public long TemplateFormId { get; set; }
        public int TemplateVersion { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public IEnumerable<TemplateFieldData> TemplateFieldData { get; set; }
    }
}
