/*
 * Lists templates that are not deleted, with their type name, display labels and assigned
 * projects, and soft-deletes batches of templates by id. Deletion makes three passes over the id
 * list: it checks that every id exists, then checks that no id is assigned to a project, and only
 * if both checks pass does it flag each template as deleted. Every query and write goes through
 * the shared unit of work's repositories.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Core.DynamicTemplate;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.Tool.Core.DynamicTemplate
{
    public partial class TemplateService : ITemplateService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;

        public TemplateService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }

        public IEnumerable<DynamicTemplateDetail> GetAllTemplates()
        {
            _logger.Debug("TemplateService.GetAllTemplates method calling.");
            var templates = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDeleted == false);
            var masterTemplates = _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(p => p.IsActive);
            var templatesJson = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable();
            // Both joins are inner joins. A template is dropped if its type is inactive or
            // missing, or if it has no TemplateJsonDetail row. A template with several json rows
            // appears once per row.
            var data = templates
                .Join(masterTemplates,
                t => t.TemplateTypeId,
                tt => tt.MasterTemplateTypeId,
                (t, tt) => new { t, tt })
                .Join(templatesJson,

                h=>h.t.TemplateId,
                tjv=>tjv.TemplateId,
                (h, tjv) => new DynamicTemplateDetail()
                {
                    TemplateId = h.t.TemplateId,
                    TemplateName = h.t.TemplateName,
                    IsActive = h.t.IsActive,
                    IsActiveDesc = h.t.IsActive == true ? "Yes" : "No",
                    TemplateTypeName = h.tt.MasterTemplateTypeName,
                    IsPublished = h.t.IsPublished,
                    LastUpdated = h.t.ModifiedDate.ToString(),
                    IsPublishedDesc = h.t.IsPublished == true ? "Published" : "Publish",
                    TemplateVersion = h.t.TemplateVersion,
                    IsDefault = h.t.IsDefault,
                    TempType = (h.t.IsDefault == true ? "Default" : "Custom"),
                    
                }).ToList();
            // Project names are filled in after ToList, with one GetAllProjectName lookup per row.
            // For example, projects "A" and "B" give "A,B", and an empty sequence gives an empty
            // string.
            data.ForEach(t => t.AssociatedProject = string.Join(",", GetAllProjectName(t.TemplateId).Select(p => p.ProjectName.ToString())));
            _logger.Debug("TemplateService.GetAllProjectTemplates method called.");
            return data;
        }

        /// <summary>
        /// The call is all-or-nothing. Any unknown id, or any id still assigned to a project,
        /// returns IsValid false before anything is changed. An empty list passes both checks,
        /// commits and reports success.
        /// </summary>
        public MessageInfo DeleteTemplate(List<long> tempDetails)
        {
            _logger.Debug("TemplateService.DeleteTemplate method calling.");
            bool boolRet = true;
            tempDetails.ForEach(temp =>
            {
                Template templ = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateId == temp).FirstOrDefault();
                if (templ == null)
                {
                    boolRet = false;
                }
            });
            MessageInfo messageInfo = new MessageInfo();
            if (!boolRet)
            {
                messageInfo.IsValid = false;
                messageInfo.Message = "Template not found.";
                _logger.Debug("TemplateService.DeleteTemplate method called.");
                return messageInfo;
            }
            // The flag is reset so the dependency pass starts clean, because the existence pass
            // above left it true.
            boolRet = true;
            tempDetails.ForEach(temp =>
            {
                string message = GetAllProjectDependency(temp);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    // Only the last dependent project name found survives. If two ids are both
                    // assigned, the message names the project of the later id in the list.
                    messageInfo.Message = message;
                    boolRet = false;
                }
            });
            if (!boolRet)
            {
                messageInfo.IsValid = false;
                _logger.Debug("TemplateService.DeleteTemplate method called.");
                return messageInfo;
            }
            tempDetails.ForEach(temp =>
            {
                // The first pass found every id, so this lookup is expected to return a template.
                Template templ = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateId == temp).FirstOrDefault();
                // This is a soft delete: the row stays in the table, and GetAllTemplates hides it
                // through its IsDeleted filter.
                templ.IsDeleted = true;
                _unitOfWork.GetRepository<Template>().Update(templ);
                _unitOfWork.Save();
            });
            // Each template is saved inside the loop, but Commit runs once, after all of them have
            // been flagged.
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            messageInfo.Message = "Template(s) deleted successfully.";
            _logger.Debug("TemplateService.DeleteTemplate method called.");

            return messageInfo;
        }

       
        /// <summary>
        /// Returns the name of the first project to which this template is actively assigned
        /// (IsAssigned), or null when there is none. DeleteTemplate treats null or whitespace as
        /// "no dependency". The template side of the join does not filter on IsDeleted.
        /// </summary>
        private string GetAllProjectDependency(long templateId)
        {
            _logger.Debug("TemplateService.GetAllProjectDependency method calling.");
            var templates = _unitOfWork.GetRepository<Template>().Queryable();
            var projectTemplates = (_unitOfWork.GetRepository<ProjectTemplate>().Queryable()).Where(x => x.TemplateId == templateId && x.IsAssigned);
            var projects = _unitOfWork.GetRepository<Project>().Queryable();
            var data = templates
                .Join(projectTemplates,
                t => t.TemplateId,
                pt => pt.TemplateId,
                (t, pt) => new { t, pt })
                .Join(projects,
                h => h.pt.ProjectId,
                p => p.ProjectId,
                (h, p) => p.ProjectName
                ).FirstOrDefault();
            _logger.Debug("TemplateService.GetAllProjectDependency method called.");
            return data;
        }
    }
}
