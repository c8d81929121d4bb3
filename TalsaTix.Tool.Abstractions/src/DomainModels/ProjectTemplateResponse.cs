/*
 * Lists the TemplateDetail options of one template type, with the type's id and name and the
 * selected option's id.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    /// <summary>
    /// SelectedTemplateOption is 0 when no template is selected.
    /// </summary>
    public class ProjectTemplateResponse
    {
        public long TemplateTypeId { get; set; }
        public string TemplateTypeName { get; set; }
        /// <summary>
        /// Nullable, so a type may carry no order number.
        /// </summary>
        public int? OrderNo { get; set; }
        public IEnumerable<TemplateDetail> TemplateOptions { get; set; }
        public long SelectedTemplateOption { get; set; }
    }
}
