/*
 * Declares template administration: listing, publishing, saving, updating, bulk activation and
 * deletion, reading template JSON and master types, and querying a described database; most
 * state-changing calls return MessageInfo, while PublishTemplate returns bool.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using System.Collections.Generic;

namespace TalsaTix.Tool.Abstractions.DynamicTemplate
{
    public interface ITemplateService
    {
        IEnumerable<DynamicTemplateDetail> GetAllTemplates();

        bool PublishTemplate(long templateId);

        /// <summary>
        /// Each pair maps a template id to the active flag to set, so several templates can be
        /// toggled in one call.
        /// </summary>
        MessageInfo ActiveOrInActiveTemplate(List<KeyValuePair<long, bool>> tempDetails);

        MessageInfo SaveTemplate(DynamicTemplateDetail templateDetail);

        MessageInfo UpdateTemplate(DynamicTemplateDetail templateDetail);

        MessageInfo DeleteTemplate(List<long> tempDetails);

        DynamicTemplateDetail GetTemplateJson(long templateId);

        IEnumerable<MasterTemplateType> GetAllMasterTemplateType();

        TemplateDatabaseResult GetAllDatabaseData(DatabaseDetail databaseDetail);

        MessageInfo GetDefaultTemplate(int templateTypeId);

        IEnumerable<DynamicTemplateDetail> GetTemplateDetails(long templateId);
    }
}
