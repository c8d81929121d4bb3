/*
 * Manages which template is assigned to a project for each template type. GetAllPublishedTemplates
 * builds one entry per active template type. It attaches that type's published, active, undeleted
 * templates and the project's current selection, then sorts by OrderNo. SaveProjectTemplates and
 * UpdateProjectTemplates change assignments. Before a template is assigned, the IsAssigned flag is
 * cleared on the type's existing assigned row, and then a row is inserted or re-flagged. Both
 * public methods call Save and Commit once, after all changes. Assignment is tracked only by the
 * IsAssigned flag, and no rows are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core
{
    public class ProjectTemplateService : IProjectTemplateService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public ProjectTemplateService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }
        public IEnumerable<ProjectTemplateResponse> GetAllPublishedTemplates(long projectId)
        {
            _logger.Debug("ProjectTemplateService.GetAllPublishedTemplates method calling.");
            // Both IsActive filters test the same property, so only active template types pass.
            // ToList materializes the results so the ForEach below can fill in the remaining
            // properties on each object.
            var projectTemplates = _unitOfWork.GetRepository<MasterTemplateType>().Queryable()
                .Where(p => p.IsActive)
                .Where(mtt => mtt.IsActive)
                .Select(mtt => new ProjectTemplateResponse
                {
                    TemplateTypeId = mtt.MasterTemplateTypeId,
                    TemplateTypeName = mtt.MasterTemplateTypeName,
                    OrderNo = mtt.OrderNo
                })
                .ToList();

            // Runs two further queries for each template type: one for its options and one for the
            // project's current selection.
            projectTemplates.ForEach(template =>
            {
                template.TemplateOptions = GetPublishedTemplate(template.TemplateTypeId);
                template.SelectedTemplateOption = GetSelectedProjectTemplate(projectId, template.TemplateTypeId);
            });
            _logger.Debug("ProjectTemplateService.GetAllPublishedTemplates method called.");
            // OrderBy is deferred, so the sort happens when the caller enumerates the result.
            return projectTemplates.OrderBy(p => p.OrderNo);
        }
        private IEnumerable<TemplateDetail> GetPublishedTemplate(long templateTypeId)
        {
            _logger.Debug("ProjectTemplateService.GetPublishedTemplate method called.");
            // Options are sorted by template name. ToList then fixes them as a list, so each
            // response holds data rather than a live query.
            var templateResult = _unitOfWork.GetRepository<Template>().Queryable().Where(t => t.TemplateTypeId == templateTypeId && !t.IsDeleted && t.IsPublished && t.IsActive).OrderBy(t => t.TemplateName).Select(t => new TemplateDetail
            {
                TemplateId = t.TemplateId,
                TemplateName = t.TemplateName,
            });
            return templateResult.ToList();
        }
        private long GetSelectedProjectTemplate(long projectId, long templateTypeId)
        {
            var projectTemplates = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned && x.TemplateTypeId == templateTypeId);
            var templates = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsPublished && !x.IsDeleted);

            // The join keeps only assignments whose template is still published and not deleted,
            // so an unpublished template counts as no selection. FirstOrDefault yields 0 when
            // nothing matches; for example, a project with no assigned template of that type gets
            // SelectedTemplateOption 0.
            var query = projectTemplates.Join(templates,
                      pt => pt.TemplateId,
                      t => t.TemplateId,
                      (pt, t) => pt.TemplateId);

            return query.FirstOrDefault();
        }

        public bool SaveProjectTemplates(List<long> templateIds, long projectId)
        {
            // Ids of zero or below are skipped. An id with no matching Template row is ignored
            // inside InsertProjectTemplate.
            foreach (long projectTemplate in templateIds.Where(projectTemplate => projectTemplate > 0))
            {
                InsertProjectTemplate(projectTemplate, projectId);
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            // The result is true for every input that does not throw, whether or not any template
            // was assigned.
            bool result = true;
            return result;
        }

        private void InsertProjectTemplate(long templateId, long projectId)
        {
            // A template id with no matching Template row leaves the project unchanged.
            var getTemplate = _unitOfWork.GetRepository<Template>().Queryable().FirstOrDefault(x => x.TemplateId == templateId);
            if (getTemplate != null)
            {
                // Clears the type's current assignment first, so the new row becomes the assigned
                // one for this type. Unlike the reuse branch in UpdateProjectTemplate, this path
                // always inserts a new row.
                UpdateExistingProjectTemplate(projectId, getTemplate.TemplateTypeId);
                var projectTemplate = new ProjectTemplate
                {
                    TemplateTypeId = getTemplate.TemplateTypeId,
                    ProjectId = projectId,
                    TemplateId = getTemplate.TemplateId,
                    IsActive = true,
                    IsAssigned = true
                };
                _unitOfWork.GetRepository<ProjectTemplate>().Insert(projectTemplate);
            }
        }

        private void UpdateExistingProjectTemplate(long projectId, long templateTypeId)
        {
            // Only the first assigned row found is cleared, and IsDeleted is not checked here.
            var getExistingTemplates = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateTypeId && x.IsAssigned).FirstOrDefault();
            if (getExistingTemplates == null) return;
            getExistingTemplates.IsAssigned = false;
            _unitOfWork.GetRepository<ProjectTemplate>().Update(getExistingTemplates);
        }

        /// <summary>
        /// Keys are template type ids and values are template ids, both held as strings. Convert
        /// throws FormatException for non-numeric text, and OverflowException for a key outside the
        /// short range, such as "40000". Because Save and Commit run only after the loop, an
        /// exception on any entry means they are never called.
        /// </summary>
        public bool UpdateProjectTemplates(Dictionary<string, string> templateIds, long projectId)
        {
            foreach (var template in templateIds)
            {
                UpdateProjectTemplate(Convert.ToInt16(template.Key), Convert.ToInt64(template.Value), projectId);
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            return true;
        }

        private void UpdateProjectTemplate(short templateTypeId, long templateId, long projectId)
        {
            // A template id of 0 clears the type's assignment; for example, the entry {"3": "0"}
            // unassigns the project's type 3 template.
            if (templateId == 0)
            {
                var unAssignedProjectTemplates = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateTypeId && !x.IsDeleted && x.IsAssigned).FirstOrDefault();
                if (unAssignedProjectTemplates != null)
                {
                    unAssignedProjectTemplates.IsAssigned = false;
                    _unitOfWork.GetRepository<ProjectTemplate>().Update(unAssignedProjectTemplates);
                }
            }
            else
            {
                // If the project already has an undeleted row for this template, it is re-flagged
                // as assigned instead of a new one being inserted. Otherwise InsertProjectTemplate
                // creates the row.
                var projectTemplate = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.TemplateTypeId == templateTypeId && x.ProjectId == projectId && x.TemplateId == templateId && !x.IsDeleted).FirstOrDefault();
                if (projectTemplate == null)
                {
                    InsertProjectTemplate(templateId, projectId);
                }
                else
                {
                    // Clearing runs first, so setting IsAssigned on the chosen row afterward is
                    // the last change made to it.
                    UpdateExistingProjectTemplate(projectId, templateTypeId);
                    projectTemplate.IsAssigned = true;
                    _unitOfWork.GetRepository<ProjectTemplate>().Update(projectTemplate);
                }
            }
        }
    }
}
