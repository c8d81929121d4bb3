/*
 * Saves, versions and switches dynamic templates on and off through the shared _unitOfWork
 * repositories. SaveTemplate is the main entry point. New templates are inserted after name and
 * default checks. Saving an existing published template creates a new version that takes over the
 * old one's project links and forms. Saving an existing template without publishing creates a
 * fresh copy. UpdateTemplate edits an unpublished template in place and sends published ones to
 * SaveTemplate. Most helpers only stage inserts and updates, so a caller must run Save and Commit.
 */
namespace TalsaTix.Tool.Core.DynamicTemplate
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using TalsaTix.Tool.Abstractions;
	using TalsaTix.Tool.Abstractions.DomainModels;
	using TalsaTix.Tool.Abstractions.DynamicTemplate;
	using TalsaTix.Tool.Abstractions.Entities;
	using TalsaTix.Tool.Abstractions.Repositories;

	/// <summary>
	/// The Template Service class
	/// </summary>
	public partial class TemplateService : ITemplateService
	{
		/// <summary>
		/// Active Or InActive Template.
		/// </summary>
		/// <param name="tempDetails">Template Details</param>
		/// <returns>Template info</returns>
		public MessageInfo ActiveOrInActiveTemplate(List<KeyValuePair<long, bool>> tempDetails)
		{
			_logger.Debug("TemplateService.ActiveOrInActiveProjectTemplate method calling.");

			// The first pass checks that every id in the list names an existing template. One
			// unknown id makes the whole call return null before anything is checked or changed.
			bool boolRet = true;
			tempDetails.ForEach(temp =>
			{
				Template context = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateId == temp.Key).FirstOrDefault();

				if (context == null)
				{
					boolRet = false;
				}
			});

			if (boolRet == false)
			{
				return null;
			}

			// The second pass asks GetAllProjectDependency about each template, and any non-blank
			// text counts as a dependency. Each hit overwrites Message, so only the last
			// dependency text found is returned, with IsValid false and no template changed.
			MessageInfo messageInfo = new MessageInfo();

			boolRet = true;
			tempDetails.ForEach(temp =>
			{
				string oBoolRet = this.GetAllProjectDependency(temp.Key);

				if (!string.IsNullOrWhiteSpace(oBoolRet))
				{
					messageInfo.Message = oBoolRet;
					boolRet = false;
				}
			});

			if (boolRet == false)
			{
				messageInfo.IsValid = false;
			}
			else
			{
				tempDetails.ForEach(temp =>
				{
					Template context = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateId == temp.Key).FirstOrDefault();

					// The bool in each pair is inverted: (5, true) makes template 5 inactive and
					// (5, false) makes it active. Each template is saved as soon as it is updated,
					// and one Commit after the loop closes the whole batch.
					context.IsActive = !temp.Value;

					_unitOfWork.GetRepository<Template>().Update(context);
					_unitOfWork.Save();
				});

				_unitOfWork.Commit();
				messageInfo.IsValid = true;
			}

			_logger.Debug("TemplateService.ActiveOrInActiveProjectTemplate method called.");
			return messageInfo;
		}

		/// <summary>
		/// Create New Template
		/// </summary>
		/// <param name="templateDetail">Template Detail</param>
		/// <param name="templateVersion">Template Version</param>
		/// <returns>template Id</returns>
		public long CreateNewTemplate(DynamicTemplateDetail templateDetail, int templateVersion)
		{
			_logger.Debug("TemplateService.CreateNewTemplate method calling.");

			// Every new row starts active. A version of 0, which SaveTemplate passes for brand-new
			// templates and unpublished copies, becomes 1; a version of 4 is kept as 4.
			Template templateNew = new Template
			{
				TemplateName = templateDetail.TemplateName,
				TemplateTypeId = templateDetail.TemplateTypeId,
				IsPublished = templateDetail.IsPublished,
				IsActive = true,
				TemplateVersion = templateVersion == 0 ? 1 : templateVersion,
				IsDefault = templateDetail.IsDefault,
			};

			Template templateData = this._unitOfWork.GetRepository<Template>().Insert(templateNew);

			// Save runs before TemplateId is read for the JSON and control rows below. Those child
			// inserts are not saved here and depend on the caller's later Save.
			this._unitOfWork.Save();

			// A null result from Insert returns 0 and skips the JSON and control rows.
			if (templateData == null)
			{
				return 0;
			}

			this.SaveTemplateJsonAndVersion(templateData.TemplateId, templateDetail.TemplateJson, templateVersion);
			this.SaveTemplateControl(templateData.TemplateId, templateDetail.TemplateJson);

			_logger.Debug("TemplateService.CreateNewTemplate method called.");

			return templateData.TemplateId;
		}

		/// <summary>
		/// Attached Project Template List
		/// </summary>
		/// <param name="templateId">Template Id</param>
		/// <returns>Project Template List</returns>
		public IList<ProjectTemplate> AttachedProjectTemplateList(long templateId)
		{
			_logger.Debug("TemplateService.AttachedProjectTemplateList method calling.");

			// Only rows with IsAssigned true are returned. Rows released by an earlier version
			// switch stay in the table with IsAssigned false and are left out.
			var attachedProjectTemplateList = this._unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.TemplateId == templateId && x.IsAssigned == true).ToList();

			_logger.Debug("TemplateService.AttachedProjectTemplateList method called.");

			return attachedProjectTemplateList;
		}

		/// <summary>
		/// Associate Project To Template
		/// </summary>
		/// <param name="attachedProjectTemplate">Attached Project Template</param>
		/// <param name="newTemplateId">New Template Id</param>
		/// <returns>Always true</returns>
		public bool AssociateProjectToTemplate(IList<ProjectTemplate> attachedProjectTemplate, long newTemplateId)
		{
			_logger.Debug("TemplateService.AssociateProjectToTemplate method calling.");

			// Each project link to the old template is kept but released (IsAssigned false). A new
			// assigned, active row for the same project and template type then points at
			// newTemplateId. Nothing is saved here; SaveTemplate saves after this call.
			attachedProjectTemplate.ToList().ForEach(project =>
			{
				project.IsAssigned = false;
				this._unitOfWork.GetRepository<ProjectTemplate>().Update(project);

				ProjectTemplate newprojectTemplate = new ProjectTemplate
				{
					TemplateTypeId = project.TemplateTypeId,
					ProjectId = project.ProjectId,
					TemplateId = newTemplateId,
					IsActive = true,
					IsAssigned = true,
				};

				this._unitOfWork.GetRepository<ProjectTemplate>().Insert(newprojectTemplate);
			});

			_logger.Debug("TemplateService.AssociateProjectToTemplate method called.");

			return true;
		}

		/// <summary>
		/// Associate template form to template
		/// </summary>
		/// <param name="oldTemplateId">Old template in</param>
		/// <param name="newTemplateId">New template</param>
		/// <returns>Always true</returns>
		public bool AssociateTemplateFormToTemplate(long oldTemplateId, long newTemplateId)
		{
			_logger.Debug("TemplateService.AssociateTemplateFormToTemplate method calling.");

			// Forms whose IsDeleted is not true move to the new template by having their
			// TemplateId rewritten, while deleted forms stay on the old id. The changes are only
			// staged.
			var templateFormLists = this._unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateId == oldTemplateId && x.IsDeleted != true).ToList();

			templateFormLists.ToList().ForEach(x =>
			{
				x.TemplateId = newTemplateId;

				this._unitOfWork.GetRepository<TemplateForm>().Update(x);
			});

			_logger.Debug("TemplateService.AssociateTemplateFormToTemplate method called.");

			return true;
		}

		/// <summary>
		/// Delete Old Version Template
		/// </summary>
		/// <param name="templateId">Template Id</param>
		/// <returns>Always true</returns>
		public bool DeleteOldVersionTemplate(long templateId)
		{
			_logger.Debug("TemplateService.DeleteOldVersionTemplate method calling.");

			// This is a soft delete: the row stays with IsDeleted set. An unknown id changes
			// nothing.
			Template templateDetail = this._unitOfWork.GetRepository<Template>().Queryable().FirstOrDefault(x => x.TemplateId == templateId);
			if (templateDetail != null)
			{
				templateDetail.IsDeleted = true;
				this._unitOfWork.GetRepository<Template>().Update(templateDetail);
			}

			_logger.Debug("TemplateService.DeleteOldVersionTemplate method called.");
			return true;
		}

		/// <summary>
		/// Save Template
		/// </summary>
		/// <param name="templateDetail">Template Detail</param>
		/// <returns>Message info</returns>
		public MessageInfo SaveTemplate(DynamicTemplateDetail templateDetail)
		{
			// templateVersion stays 0 except on the publish path, so CreateNewTemplate gives
			// brand-new templates and unpublished copies version 1.
			int templateVersion = 0;
			bool isValid = false;
			MessageInfo messageInfoResponse = new MessageInfo();
			messageInfoResponse.IsValid = false;

			if (templateDetail == null)
			{
				return messageInfoResponse;
			}
			else
			{
				// validate name
				isValid = ValidateTemplateName(templateDetail.TemplateName);

				// isValid is true when any non-deleted template already uses the name, so it means
				// "taken". A non-zero TemplateId means an existing template is being saved.
				if (templateDetail.TemplateId != default)
				{
					//// checking on edit mode
					if (templateDetail.IsDefault == true)
					{
						// Another active, non-deleted default of the same template type blocks the
						// save. The template's own id is excluded, so re-saving the current
						// default passes.
						Template getTemplateSetAsDefault = this._unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDefault == true && x.IsActive == true && x.IsDeleted == false && x.TemplateTypeId == templateDetail.TemplateTypeId && x.TemplateId != templateDetail.TemplateId).FirstOrDefault();
						if (getTemplateSetAsDefault != null)
						{
							messageInfoResponse.Message = "Default template already exists for selected template module";
							_logger.Debug("TemplateService.SaveTemplate method called.");
							return messageInfoResponse;
						}
					}

					// Publishing an existing template replaces it with a new row instead of
					// editing it. The version is read and the assigned projects are collected
					// before the old row is soft-deleted; then the new row is created and the
					// links and forms move to it. No name check is applied, since the new row
					// reuses the old name. Example: stored version 3 gives a new template at
					// version 4 that carries the old one's projects.
					if (templateDetail.IsPublished == true)
					{
						templateVersion = GetTemplateVersion(templateDetail.TemplateId);

						var attachedProjectTemplateList = this.AttachedProjectTemplateList(templateDetail.TemplateId);

						if (!DeleteOldVersionTemplate(templateDetail.TemplateId))
						{
							return messageInfoResponse;
						}

						var newTemplateId = CreateNewTemplate(templateDetail, templateVersion);

						if (attachedProjectTemplateList.Count > 0)
						{
							AssociateProjectToTemplate(attachedProjectTemplateList, newTemplateId);

							AssociateTemplateFormToTemplate(templateDetail.TemplateId, newTemplateId);
						}

						// One Save and Commit persist together the soft delete, the new JSON and
						// control rows, and the relinked projects and forms.
						this._unitOfWork.Save();
						this._unitOfWork.Commit();
						messageInfoResponse.IsValid = true;
						messageInfoResponse.Message = "Template has been updated and published. Project(s) associated with this template have also been refreshed with updated template, if any.";
					}
					else
					{
						// Saving an existing template without publishing creates a separate
						// template at version 1 and leaves the old one untouched. The name must
						// therefore differ from every non-deleted template, including the one
						// being edited.
						if (isValid)
						{
							messageInfoResponse.Message = "This will create a new unpublished template with a unique name. As this template name is already being used, Please provide a different template name.";
							_logger.Debug("TemplateService.SaveTemplate method called.");
							return messageInfoResponse;
						}

						CreateNewTemplate(templateDetail, templateVersion);

						this._unitOfWork.Save();
						this._unitOfWork.Commit();
						messageInfoResponse.IsValid = true;
						messageInfoResponse.Message = "A new unpublished template has been created.";
					}
				}
				else
				{
					//// Checking on add mode
					if (isValid)
					{
						messageInfoResponse.Message = "Template with same name already exists. Please choose another template name.";
						_logger.Debug("TemplateService.SaveTemplate method called.");
						return messageInfoResponse;
					}

					// In add mode the default check has no id to exclude, so any active,
					// non-deleted default of the same type blocks the new template.
					if (templateDetail.IsDefault == true)
					{
						Template getTemplateSetAsDefault = this._unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDefault == true && x.IsActive == true && x.IsDeleted == false && x.TemplateTypeId == templateDetail.TemplateTypeId).FirstOrDefault();
						if (getTemplateSetAsDefault != null)
						{
							messageInfoResponse.Message = "Default template already exists for selected template module";
							_logger.Debug("TemplateService.SaveTemplate method called.");
							return messageInfoResponse;
						}
					}

					// Version 0 becomes 1 inside CreateNewTemplate, and the returned id is not
					// used here. The published state is taken from the request as it is.
					CreateNewTemplate(templateDetail, templateVersion);

					this._unitOfWork.Save();
					this._unitOfWork.Commit();

					messageInfoResponse.IsValid = true;

					if (!templateDetail.IsPublished)
					{
						messageInfoResponse.Message = "Template has been created.";
					}
					else if (templateDetail.IsPublished)
					{
						messageInfoResponse.Message = "Template has been created and published.";
					}
				}

				return messageInfoResponse;
			}
		}

		/// <summary>
		/// Validate Template Name
		/// </summary>
		/// <param name="templateName">template name</param>
		/// <returns>true if the name is already in use</returns>
		private bool ValidateTemplateName(string templateName)
		{
			_logger.Debug("TemplateService.ValidateTemplateName method calling.");

			var validName = this._unitOfWork.GetRepository<Template>().Queryable();
			int count = validName.Count(x => x.TemplateName == templateName && x.IsDeleted != true);

			_logger.Debug("TemplateService.ValidateTemplateName method called.");

			return count > 0;
		}

		/// <summary>
		/// Get Template Version
		/// </summary>
		/// <param name="templateId">Template Id</param>
		/// <returns>next template version</returns>
		private int GetTemplateVersion(long templateId)
		{
			// Expects the template row to exist. Returns its stored version plus one, so 2 becomes
			// 3.
			int templateVersion = this._unitOfWork.GetRepository<Template>().Queryable().FirstOrDefault(x => x.TemplateId == templateId).TemplateVersion;
			return templateVersion = templateVersion + 1;
		}

		/// <summary>
		/// Save Template Json And Version
		/// </summary>
		/// <param name="templateId">template Id</param>
		/// <param name="templateJson">template Json</param>
		/// <param name="templateVersion">template Version</param>
		/// <returns>Template Json Detail</returns>
		private TemplateJsonDetail SaveTemplateJsonAndVersion(long templateId, string templateJson, int templateVersion)
		{
			// Only the template id and the JSON are stored. One row is inserted per call, and
			// saving is left to the caller.
			TemplateJsonDetail templateJsonNew = new TemplateJsonDetail
			{
				TemplateId = templateId,
				TemplateJson = templateJson,
			};

			return this._unitOfWork.GetRepository<TemplateJsonDetail>().Insert(templateJsonNew);
		}

		/// <summary>
		/// Update template in dynamic template page
		/// </summary>
		/// <param name="templateDetail">Template detail</param>
		/// <returns>Message info</returns>
		public MessageInfo UpdateTemplate(DynamicTemplateDetail templateDetail)
		{
			MessageInfo messageInfo = new MessageInfo();
			messageInfo.IsValid = false;

			if (templateDetail == null)
			{
				return messageInfo;
			}

			// The stored row, not the request, decides the path. An already published template
			// goes through SaveTemplate and so becomes a new version or copy, while an unpublished
			// one is edited in place below.
			Template templateContext = this._unitOfWork.GetRepository<Template>().Queryable().FirstOrDefault(x => x.TemplateId == templateDetail.TemplateId);

			if (templateContext == null)
			{
				return messageInfo;
			}
			else if (templateContext.IsPublished)
			{
				return this.SaveTemplate(templateDetail);
			}
			else
			{
				// Unlike the single-argument check, this overload returns true when the name is
				// free or already belongs to this template.
				bool nameIsValid = this.ValidateTemplateName(templateDetail.TemplateId, templateDetail.TemplateName);

				if (!nameIsValid)
				{
					messageInfo.Message = "Template with same name already exists. Please choose another template name.";
					_logger.Debug("TemplateService.UpdateTemplate method called.");
					return messageInfo;
				}

				// IsDefault is not copied on this path, and the stored version stays unchanged.
				templateContext.TemplateName = templateDetail.TemplateName;
				templateContext.TemplateTypeId = templateDetail.TemplateTypeId;
				templateContext.IsPublished = templateDetail.IsPublished;

				this._unitOfWork.GetRepository<Template>().Update(templateContext);

				// The template's JSON row is overwritten, and its controls are removed and then
				// rebuilt from the new JSON. Save runs between the removal and the rebuild, so the
				// removal is persisted before the new controls are added; Commit comes last.
				this.UpdateTemplateJsonAndVersion(templateDetail.TemplateId, templateDetail.TemplateJson);

				this.DeleteTemplateControls(templateDetail.TemplateId);

				this._unitOfWork.Save();

				this.SaveTemplateControl(templateDetail.TemplateId, templateDetail.TemplateJson);

				this._unitOfWork.Commit();

				messageInfo.IsValid = true;

				if (!templateDetail.IsPublished)
				{
					messageInfo.Message = "Template has been updated";
				}
				else if (templateDetail.IsPublished)
				{
					messageInfo.Message = "Template has been updated and published.";
				}

				return messageInfo;
			}
		}

		/// <summary>
		/// Validate Template Name
		/// </summary>
		/// <param name="templateId">template Id</param>
		/// <param name="templateName">template name</param>
		/// <returns>true if the name may be used for this template</returns>
		private bool ValidateTemplateName(long templateId, string templateName)
		{
			_logger.Debug("TemplateService.ValidateTemplateName method calling.");

			// Both lookups consider only non-deleted templates. Example: template 7 named "Alpha"
			// kept as "Alpha" gives count 1 and true. Renaming it to "Beta", held by template 9,
			// gives count 0 and false. A name no template uses returns true at once.
			var validName = this._unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDeleted != true);
			int count = validName.Count(x => x.TemplateId == templateId && x.TemplateName == templateName && x.IsDeleted != true);
			var templateNameList = validName.Select(x => x.TemplateName);

			if (!templateNameList.Contains(templateName))
			{
				return true;
			}

			_logger.Debug("TemplateService.ValidateTemplateName method called.");

			return count > 0;
		}

		/// <summary>
		/// Update template json and version
		/// </summary>
		/// <param name="templateId">Template id</param>
		/// <param name="templateJson">Template json</param>
		private void UpdateTemplateJsonAndVersion(long templateId, string templateJson)
		{
			// Expects a JSON row to exist for the template. The first match is overwritten and
			// staged for the caller's Save.
			TemplateJsonDetail temlpateJsonDetail = this._unitOfWork.GetRepository<TemplateJsonDetail>().Queryable().FirstOrDefault(x => x.TemplateId == templateId);

			temlpateJsonDetail.TemplateJson = templateJson;

			this._unitOfWork.GetRepository<TemplateJsonDetail>().Update(temlpateJsonDetail);
		}
	}
}
