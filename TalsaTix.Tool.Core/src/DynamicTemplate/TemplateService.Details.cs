/*
 * Returns detail rows for a single template by joining the template with its active template type
 * and its JSON detail records. It then fills each row's associated project names through
 * GetAllProjectName, with debug logging at the start and end.
 */
namespace TalsaTix.Tool.Core.DynamicTemplate
{
    using TalsaTix.Tool.Abstractions.DomainModels;
    using TalsaTix.Tool.Abstractions.DynamicTemplate;
    using TalsaTix.Tool.Abstractions.Entities;
    using TalsaTix.Tool.Abstractions.Repositories;
    using TalsaTix.Tool.Abstractions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using System.Data;

    public partial class TemplateService : ITemplateService
    {
        public IEnumerable<DynamicTemplateDetail> GetTemplateDetails(long templateId)
        {
            this._logger.Debug("TemplateService.GetTemplateDetails method calling.");
            // Only a template that is not deleted and has the given id can match, so a deleted or
            // unknown id yields an empty list.
            var queryTemplate = this._unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDeleted == false && x.TemplateId == templateId);
            var queryTemplateTypes = this._unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(p => p.IsActive == true);
            var queryTemplateJsonValues = this._unitOfWork.GetRepository<TemplateJsonDetail>().Queryable();
            // Both joins are inner joins, so a template with an inactive type or no JSON detail
            // records gives no rows. A template with several JSON records gives one identical row
            // per record.
            List<DynamicTemplateDetail> dynamicTemplates = queryTemplate
                                                                .Join(queryTemplateTypes, t => t.TemplateTypeId, tt => tt.MasterTemplateTypeId, (t, tt) => new { t, tt })
                                                                .Join(queryTemplateJsonValues, h => h.t.TemplateId, tjv => tjv.TemplateId, (h, tjv) => new DynamicTemplateDetail
                                                                {
                                                                    TemplateId = h.t.TemplateId,
                                                                    TemplateName = h.t.TemplateName,
                                                                    IsActive = h.t.IsActive,
                                                                    IsActiveDesc = h.t.IsActive.Equals(true) ? "Active" : "Inactive",
                                                                    TemplateTypeName = h.tt.MasterTemplateTypeName,
                                                                    IsPublished = h.t.IsPublished,
                                                                    LastUpdated = h.t.ModifiedDate.ToString(),
                                                                    IsPublishedDesc = h.t.IsPublished.Equals(true) ? "Published" : "Publish",
                                                                    TemplateVersion = h.t.TemplateVersion,
                                                                    IsDefault = h.t.IsDefault
                                                                }
                                                                ).ToList();
            // This runs after ToList, in memory, and calls GetAllProjectName once per row. Names
            // are joined with a bare comma, for example "A,B", and no projects gives an empty
            // string.
            dynamicTemplates.ForEach(t => { t.AssociatedProject = String.Join(",",GetAllProjectName(t.TemplateId).Select(p => p.ProjectName.ToString())); });
            this._logger.Debug("TemplateService.GetTemplateDetails method called.");

            // The list may be empty and may hold repeated entries for the same template.
            return dynamicTemplates;
        }
    }

}
