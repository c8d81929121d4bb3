/*
 * Reads and updates template records through a shared unit of work. One method joins a non-deleted
 * template with its active type and stored JSON, another marks a template published and saves it,
 * and a third lists the active template types. Every method logs a debug line on entry and on
 * exit. The queries are built lazily and only run at FirstOrDefault or ToList.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;
namespace TalsaTix.Tool.Core.DynamicTemplate
{
    public partial class TemplateService : ITemplateService
    {

        public DynamicTemplateDetail GetTemplateJson(long templateId)
        {
            _logger.Debug($"{nameof(TemplateService)}.{nameof(GetTemplateJson)} method calling.");
            // Matches on the id and leaves out soft-deleted rows.
            var templates = _unitOfWork.GetRepository<Abstractions.Entities.Template>().Queryable().Where(x => x.TemplateId == templateId && !x.IsDeleted);
            var templateJsons = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable();
            var templateType = _unitOfWork.GetRepository<Abstractions.Entities.MasterTemplateType>().Queryable().Where(p => p.IsActive);
            // Both joins are inner joins, so the result is null in two cases: when the template's
            // type is inactive, and when the template has no JSON row.
            var result = from t in templates
                         join mtt in templateType
                         on t.TemplateTypeId equals mtt.MasterTemplateTypeId
                         select new
                         {
                             t = t,
                             mtt = mtt
                         } into temp
                         join tjv in templateJsons
                         on temp.t.TemplateId equals tjv.TemplateId
                         select new DynamicTemplateDetail
                         {
                             TemplateJson = tjv.TemplateJson,
                             TemplateId = temp.t.TemplateId,
                             TemplateName = temp.t.TemplateName,
                             TemplateTypeId = temp.mtt.MasterTemplateTypeId,
                             TemplateTypeName = temp.mtt.MasterTemplateTypeName,
                             IsPublished = temp.t.IsPublished,
                             IsDefault = temp.t.IsDefault
                         };

            _logger.Debug($"{nameof(TemplateService)}.{nameof(GetTemplateJson)} method called.");
            // If several JSON rows share the template id, the query keeps one row with no
            // ordering, so which row comes back is not fixed.
            return result.FirstOrDefault();
        }

        public bool PublishTemplate(long templateId)
        {
            _logger.Debug($"{nameof(TemplateService)}.{nameof(PublishTemplate)} method calling.");
            // Unlike GetTemplateJson, this lookup does not filter on IsDeleted or on an active
            // type.
            var template = _unitOfWork.GetRepository<Abstractions.Entities.Template>().Queryable().FirstOrDefault(x => x.TemplateId == templateId);
            // An unknown id returns false and nothing is saved.
            if (template == null) return false;
            template.IsPublished = true;
            _unitOfWork.GetRepository<Abstractions.Entities.Template>().Update(template);
            _unitOfWork.Save();
            // The change is saved first and then committed.
            _unitOfWork.Commit();
            _logger.Debug($"{nameof(TemplateService)}.{nameof(PublishTemplate)} method called.");
            return true;
        }

        public IEnumerable<Abstractions.Entities.MasterTemplateType> GetAllMasterTemplateType()
        {
            _logger.Debug($"{nameof(TemplateService)}.{nameof(GetAllMasterTemplateType)} method calling.");
            // Only active types are kept, sorted ascending by OrderNo.
            var templates = _unitOfWork.GetRepository<Abstractions.Entities.MasterTemplateType>().Queryable().Where(p => p.IsActive).OrderBy(template => template.OrderNo);
            _logger.Debug($"{nameof(TemplateService)}.{nameof(GetAllMasterTemplateType)} method called.");
            // ToList runs the query now, so the caller receives a list that is already loaded.
            return templates.ToList();
        }
    }
}
