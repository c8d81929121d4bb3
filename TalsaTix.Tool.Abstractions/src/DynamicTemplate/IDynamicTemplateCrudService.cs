/*
 * Declares template data operations keyed by project and template type name: listing, fetching for
 * edit, saving, updating, toggling active state, deleting, reading the highest form id and
 * checking auto form ids for duplicates.
 */
using System.Collections.Generic;

namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    public interface IDynamicTemplateCrudService
    {
        IEnumerable<TemplateDataResponse> GetAll(long projectId, string templateTypeName);

        TemplateEditResponse Get(TemplateEditRequest request);

        DynamicTemplateJson GetTemplateJson(long projectId, string templateTypeName);

        IEnumerable<DynamicTemplateDetail> GetAllTemplateWithTypeName(string templateTypeName);

        bool Save(object templateDetails, string templateTypeName, long templateId, string userName);

        /// <summary>
        /// Parameter order differs from Save: template id comes before the type name here, so
        /// positional callers must not swap them.
        /// </summary>
        bool Update(object templateData, long templateId, string templateTypeName, string userName, long templateFormId);

        bool ActiveOrInActive(long templateFormId, bool isActive);

        bool Delete(long templateFormId);

        long GetMaxTemplateFormId();

        string GetTemplateType(string templateTypeName);

        bool ValidateDuplicateTemplateAutoFormId(string templateAutoFormId);
    }
}
