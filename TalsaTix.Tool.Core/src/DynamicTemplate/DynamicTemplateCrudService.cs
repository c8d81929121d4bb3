/*
 * Stores and reads form data built from versioned templates. A template type name given in camel
 * case is turned into a spaced name and matched to an active MasterTemplateType. Each Template of
 * a type carries a JSON layout (TemplateJsonDetail), and ProjectTemplate rows link it to projects.
 * Each saved form is a TemplateForm that owns named TemplateField and TemplateTableColumn rows,
 * whose values sit in TemplateFieldValue and TemplateTableColumnValue rows flagged IsAssigned; the
 * readers return only assigned values. Save inserts a new form and, when the layout is marked
 * modified, may first create a new template version, while Update rewrites the values of an
 * existing form in place.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Exceptions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.Tool.Core.DynamicTemplate
{
    public partial class DynamicTemplateCrudService : IDynamicTemplateCrudService
    {
        #region "Constructor"
        /// <summary>
        /// Shared by every method. Save is called after each insert, before the generated id is
        /// read, and the public write methods call Commit once at the end.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;
        public DynamicTemplateCrudService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }
        #endregion

        #region "Get"
        /// <summary>
        /// Get Template Values 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TemplateDataResponse> GetAll(long projectId, string templateTypeName)
        {
            _logger.Debug("DynamicTemplateCrudService.GetAll method calling.");
            // Resolves the humanized type name to a MasterTemplateType; its id selects the
            // project's ProjectTemplate links below.
            var templateType = GetTemplateTypeName(templateTypeName);
            // Only active, non-deleted templates are listed, but their forms are listed whether
            // active or not; IsActiveDesc reports that state.
            var templates = _unitOfWork.GetRepository<Template>().Queryable().Where(x => !x.IsDeleted && x.IsActive);
            var projectTemplate = _unitOfWork.GetRepository<ProjectTemplate>().Queryable()
                .Where(x => !x.IsDeleted && x.ProjectId == projectId && x.TemplateTypeId == templateType.MasterTemplateTypeId);
            var templateForm = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => !x.IsDeleted);

            // Gives one row per non-deleted form of a template linked to the project; a template
            // linked to the project by several ProjectTemplate rows yields its forms once per
            // link.
            var templateFormList = templates.Join(projectTemplate, t => t.TemplateId, pt => pt.TemplateId, (t, pt) => new
            {
                t,
                pt
            })
                .Join(templateForm, th => th.t.TemplateId, f => f.TemplateId, (th, f) => new TemplateDataResponse
                {
                    TemplateId = th.t.TemplateId,
                    TemplateFormId = f.TemplateFormId,
                    IsActive = f.IsActive,
                    TemplateVersion = th.t.TemplateVersion,
                    IsActiveDesc = f.IsActive == true ? "Active" : "Inactive"
                }).ToList();
            // Plain fields come first, then table columns, both as TemplateFieldData; for a
            // column, TemplateFieldId holds the TemplateTableColumnId.
            templateFormList.ForEach((x) =>
            {
                var lstTemplateFields = new List<TemplateFieldData>();
                if (GetTemplateFields(x.TemplateFormId).Count() > 0)
                {
                    lstTemplateFields.AddRange(GetTemplateFields(x.TemplateFormId));
                }
                if (GetTemplateTableColumns(x.TemplateFormId).Count() > 0)
                {
                    lstTemplateFields.AddRange(GetTemplateTableColumns(x.TemplateFormId));
                }
                x.TemplateFieldData = lstTemplateFields;
            }
            );
            _logger.Debug("DynamicTemplateCrudService.GetAll method called.");
            // Newest template version first; the list is already built, so this only orders it.
            return templateFormList.OrderByDescending(x => x.TemplateVersion);
        }
        /// <summary>
        /// Get Template Fields
        /// </summary>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        private List<TemplateFieldData> GetTemplateFields(long templateFormId)
        {
            var repoTemplateField = _unitOfWork.GetRepository<TemplateField>().Queryable();

            // One entry per TemplateField row of the form, with its values fetched by a separate
            // query per field.
            var result = repoTemplateField.Where(tf => tf.TemplateFormId == templateFormId)
                .Select(tf => new TemplateFieldData
                {
                    FieldName = tf.FieldName,
                    TemplateFieldId = tf.TemplateFieldId
                }).ToList();

            result.ForEach((x) =>
            {
                x.FieldValue = GetTemplateFieldValues(x.TemplateFieldId);
            }
            );
            return result;
        }
        private string[] GetTemplateFieldValues(long templateFieldId)
        {
            // Rows that an update marked unassigned stay stored but are left out here, so only the
            // current selection is returned, in no set order.
            return _unitOfWork.GetRepository<TemplateFieldValue>().Queryable()
                .Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned)
                .Select(x => x.FieldValue).ToArray();
        }
        /// <summary>
        /// Same shape as GetTemplateFields, so callers can merge both lists; the column name fills
        /// FieldName.
        /// </summary>
        private List<TemplateFieldData> GetTemplateTableColumns(long templateFormId)
        {
            var repoTemplateTableColumn = _unitOfWork.GetRepository<TemplateTableColumn>().Queryable();

            var result = repoTemplateTableColumn.Where(tcf => tcf.TemplateFormId == templateFormId)
                .Select(tcf => new TemplateFieldData
                {
                    FieldName = tcf.TableColumnName,
                    TemplateFieldId = tcf.TemplateTableColumnId
                }).ToList();

            result.ForEach((x) =>
            {
                x.FieldValue = GetTemplateTableColumnValues(x.TemplateFieldId);
            }
            );
            return result;
        }
        private string[] GetTemplateTableColumnValues(long templateFieldId)
        {
            // A column value's TemplateFieldId refers to a TemplateTableColumnId, and sorting by
            // OrderBy returns the cells in row order.
            return _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable()
                .Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned)
                .OrderBy(x => x.OrderBy)
                .Select(x => x.TableColumnValue).ToArray();
        }
        /// <summary>
        /// Get Template Json 
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="templateTypeName"></param>
        /// <returns></returns>
        public DynamicTemplateJson GetTemplateJson(long projectId, string templateTypeName)
        {
            _logger.Debug("DynamicTemplateCrudService.GetTemplateJson method calling.");
            // An unknown or inactive type name gives null here, and then the method returns null
            // without querying further.
            var templateType = GetTemplateTypeName(templateTypeName);
            if (templateType != null)
            {
                // Only the link currently assigned and active counts; older versions keep their
                // links with IsAssigned false after a layout change in Save.
                var isAssigned = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateType.MasterTemplateTypeId && x.IsAssigned && x.IsActive);
                var templates = _unitOfWork.GetRepository<Template>().Queryable().Where(x =>x.TemplateTypeId == templateType.MasterTemplateTypeId && x.IsActive);
                var templateJsonDetail = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable();

                // The query runs only at FirstOrDefault below; if several assigned templates
                // match, one of them is returned, and null if none has a JSON layout.
                var template = isAssigned.Join(templates, pt => pt.TemplateId, t => t.TemplateId, (pt, t) => new
                {
                    pt,
                    t
                })
                 .Join(templateJsonDetail, th => th.t.TemplateId, tjv => tjv.TemplateId, (th, tjv) => new DynamicTemplateJson
                 {
                     TemplateId = th.t.TemplateId,
                     TemplateJson = tjv.TemplateJson

                 });
                _logger.Debug("DynamicTemplateCrudService.GetTemplateJson method called.");
                return template.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Get one saved form to edit: its template layout and its assigned values
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public TemplateEditResponse Get(TemplateEditRequest request)
        {
            _logger.Debug("DynamicTemplateCrudService.Get method calling.");
            // The form must match both ids and must not be soft-deleted, otherwise the caller gets
            // ApiExcecuteException.
            var templateForm = _unitOfWork.GetRepository<TemplateForm>().Queryable()
                .Where(x => x.TemplateFormId == request.TemplateFormId && x.TemplateId == request.TemplateId && !x.IsDeleted).FirstOrDefault();
            if (templateForm == null)
                throw new ApiExcecuteException("The form does not exist.");
            var data = new Dictionary<string, object>();
            // A field with one value gives its text, one with several gives the list; a table
            // column gives one {"ColumnContent": value} row per value, in row order.
            GetTemplateFields(templateForm.TemplateFormId).ForEach((x) =>
            {
                // Values ["a"] give "a", ["a","b"] give the string array, and no assigned value
                // gives "". Columns are written after fields, so a column with a field's name
                // replaces that entry.
                data[x.FieldName] = x.FieldValue.Length > 1 ? (object)x.FieldValue : x.FieldValue.FirstOrDefault() ?? "";
            });
            GetTemplateTableColumns(templateForm.TemplateFormId).ForEach((x) =>
            {
                data[x.FieldName] = x.FieldValue.Select(v => new Dictionary<string, string> { { "ColumnContent", v } }).ToList();
            });
            // The layout comes from the form's own template, so a form saved under an older
            // version is edited with that version's layout; null if no layout row exists.
            var templateJson = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable()
                .Where(x => x.TemplateId == templateForm.TemplateId).Select(x => x.TemplateJson).FirstOrDefault();
            _logger.Debug("DynamicTemplateCrudService.Get method called.");
            return new TemplateEditResponse
            {
                TemplateId = templateForm.TemplateId,
                TemplateFormId = templateForm.TemplateFormId,
                TemplateJson = templateJson,
                Data = data
            };
        }

        /// <summary>
        /// Get All Templates With Type Name 
        /// </summary>
        /// <param name="templateTypeName"></param>
        /// <returns></returns>
        public IEnumerable<DynamicTemplateDetail> GetAllTemplateWithTypeName(string templateTypeName)
        {
            _logger.Debug("DynamicTemplateCrudService.GetAllTemplateWithTypeName method calling.");

            // "ChangeRequest" becomes "Change Request", which must equal MasterTemplateTypeName
            // exactly.
            var typeName = Humanize(templateTypeName);
            var templates = _unitOfWork.GetRepository<Template>().Queryable().Where(x => !x.IsDeleted);
            var templateType = _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(x => x.MasterTemplateTypeName == typeName && x.IsActive);

            // Lists inactive templates too, each with its IsActive flag; only deleted templates
            // and inactive types are left out.
            var masterTemplates = templates.Join(templateType, t => t.TemplateTypeId, tt => tt.MasterTemplateTypeId, (t, tt) => new DynamicTemplateDetail
            {
                TemplateId = t.TemplateId,
                TemplateName = t.TemplateName,
                IsActive = t.IsActive
            });

            _logger.Debug("DynamicTemplateCrudService.GetAllTemplateWithTypeName method called.");
            return masterTemplates.ToList();
        }
        #endregion

        #region "Get Template Dynamic Form Methods"
        /// <summary>
        /// Active/InActive Template Id
        /// </summary>
        /// <param name="templateFormId"></param>
        /// <param name="isActive"></param>
        /// <returns></returns>
        public bool ActiveOrInActive(long templateFormId, bool isActive)
        {
            _logger.Debug("DynamicTemplateCrudService.ActiveOrInActive method calling.");
            // Finds the form even when it is soft-deleted; false is returned only when no row has
            // this id.
            var templateForm = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateFormId == templateFormId).FirstOrDefault();
            if (templateForm != null)
            {
                templateForm.IsActive = isActive;
                _unitOfWork.GetRepository<TemplateForm>().Update(templateForm);
                // Save writes the change and Commit then ends the unit of work; both run for every
                // successful toggle.
                _unitOfWork.Save();
                _unitOfWork.Commit();
                _logger.Debug("DynamicTemplateCrudService.ActiveOrInActiveTemplate method called.");
                return true;
            }
            return false;
        }
        /// <summary>
        /// Delete the Template By TemplateId 
        /// </summary>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        public bool Delete(long templateFormId)
        {
            _logger.Debug("DynamicTemplateCrudService.Delete method calling.");
            // Soft delete: the form row stays, with its fields and values, and GetAll and Get skip
            // it from then on.
            var templateForm = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateFormId == templateFormId).FirstOrDefault();
            if (templateForm != null)
            {
                templateForm.IsDeleted = true;
                _unitOfWork.GetRepository<TemplateForm>().Update(templateForm);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                _logger.Debug("DynamicTemplateCrudService.Delete method called.");
                return true;
            }
            return false;
        }
        /// <summary>
        /// Save Dynamic Template
        /// </summary>
        /// <param name="templateDetails"></param>
        /// <param name="templateTypeName"></param>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public bool Save(object templateDetails, string templateTypeName, long templateId, string userName)
        {
            _logger.Debug("DynamicTemplateCrudService.Save method calling.");
            bool isExcelGridUpdate = false;
            long templateIdout = 0;
            // The payload is a JSON object with "formJsonObject", holding IsModified and
            // jsonSource, and "data", mapping each field or column name to its value; ToString
            // must give JSON text.
            var data = (JsonConvert.DeserializeObject<Dictionary<string, object>>(templateDetails.ToString()));
            var templateType = GetTemplateTypeName(templateTypeName);
            // An unknown type name returns false before anything is written.
            if (templateType == null) return false;

            dynamic checkModified = JsonConvert.DeserializeObject<object>(data["formJsonObject"].ToString());

            // IsModified must be a JSON boolean; .Value reads it from the JValue.
            if (checkModified["IsModified"].Value)
            {
                string jsonsource = checkModified["jsonSource"];
                isExcelGridUpdate = true;
                // Called only when the layout was changed. When the old template already has
                // forms, a new version is created and its id replaces templateId below; otherwise
                // the layout is overwritten in place and 0 keeps templateId.
                templateIdout = InsertValueForModfiyTemplate(templateId, templateTypeName, jsonsource, userName, isExcelGridUpdate);
            }
            if (templateIdout > 0)
            {
                templateId = templateIdout;
            }
            // Saved the Template Id use for grouping the Template Key and value ex if any scenario null value is achieved
            var templateFormId = SaveTemplateId(templateId);
            data = (JsonConvert.DeserializeObject<Dictionary<string, object>>(data["data"].ToString()));
            data.ToList().ForEach((item) =>
            {

                // A value counts as a table column when its text is bracketed JSON containing
                // "ColumnContent": [{"ColumnContent":"x"}] is a column, ["a","b"] a field with two
                // values, "text" a field with one.
                if (IsJson(item.Value.ToString()) && item.Value.ToString().Contains("ColumnContent"))
                {
                    var templateTableColumnId = SaveTemplateTableColumnName(item.Key, templateFormId);
                    GetTypeForTemplateFiledValueDuringInsert(item.Value, templateTableColumnId);
                }
                else
                {
                    var templateFieldId = SaveTemplateFieldName(item.Key, templateFormId);
                    GetTypeForTemplateFiledValueDuringInsert(item.Value, templateFieldId);
                }
                // Saved the Template Key and values respectively
               
            });
            // One Commit covers every row inserted above; each insert was saved on its own to
            // obtain its id.
            _unitOfWork.Commit();

            _logger.Debug("DynamicTemplateCrudService.Save method called.");

            return true;
        }

        /// <summary>
        /// Returns the id of a newly created template version, or 0 when the layout was overwritten
        /// in place or nothing was done.
        /// </summary>
        private long InsertValueForModfiyTemplate(long templateId, string templateTypeName, string templateJsonString, string userName, bool isExcelGridUpdate)
        {
            long newTemplateId = 0;
            var templateType = GetTemplateTypeName(templateTypeName);
            var CurrentTemplateItem = _unitOfWork.GetRepository<Template>().Queryable()
                .Where(x => x.TemplateId==templateId).FirstOrDefault();
            // Versions count per template type, so the new version is one above the highest
            // version of any template of this type, e.g. 3 becomes 4.
            var templateMaxVersion = _unitOfWork.GetRepository<Template>().Queryable()
                .Where(x => x.TemplateTypeId == templateType.MasterTemplateTypeId).Max(x => x.TemplateVersion);

            var templateFormItem = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateId == templateId && !x.IsDeleted).ToList();

            // An unknown user name gives 0 from FirstOrDefault.
            long getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName).Select(y => y.UserId).FirstOrDefault();

            // Save only calls this with isExcelGridUpdate true; the branch then depends on whether
            // the current template has non-deleted forms.
            if (templateFormItem.Count > 0 & isExcelGridUpdate)
            {
                // The name joins the type name and the local time to the second, e.g. "...
                // Template 20240131093005".
                var templateObj = new Abstractions.Entities.Template
                {
                    TemplateVersion = templateMaxVersion + 1,
                    IsActive = true,
                    IsPublished = true,
                    TemplateTypeId = templateType.MasterTemplateTypeId,
                    TemplateName = templateType.MasterTemplateTypeName + " Template " + DateTime.Now.ToString("yyyyMMddHHmmss")

                };
                var templateResult = _unitOfWork.GetRepository<Template>().Insert(templateObj);
                _unitOfWork.Save();
                // TemplateId is read only after Save, once the key has been generated.
                newTemplateId = templateResult.TemplateId;

                var templateObjJsonDetail = new Abstractions.Entities.TemplateJsonDetail
                {
                    TemplateId = newTemplateId,
                    TemplateJson = templateJsonString
                };
                _unitOfWork.GetRepository<TemplateJsonDetail>().Insert(templateObjJsonDetail);
                _unitOfWork.Save();

                // Only projects mapped to the saving user are moved to the new version; other
                // projects linked to the old template keep their links unchanged.
                List<long> projectIds = _unitOfWork.GetRepository<Abstractions.Entities.UserProjectMap>()
                    .Queryable()
                    .Where(x => x.UserId == getUserID)
                    .Select(y => y.ProjectId)
                    .ToList();

                projectIds.ForEach((projectId) =>
                {
                    var ProjectTemplateItem = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId
                    && x.TemplateId == templateId && x.TemplateTypeId == templateType.MasterTemplateTypeId)
                    .Select(y => y)
                    .FirstOrDefault();

                    if(ProjectTemplateItem != null)
                    {
                        // The new link copies the old link's flags and points at the new template.
                        var prjTemplateobj = new Abstractions.Entities.ProjectTemplate
                        {
                            ProjectId = ProjectTemplateItem.ProjectId,
                            TemplateTypeId = ProjectTemplateItem.TemplateTypeId,
                            IsActive = ProjectTemplateItem.IsActive,
                            IsAssigned = ProjectTemplateItem.IsAssigned,
                            TemplateId = newTemplateId
                        };
                        _unitOfWork.GetRepository<ProjectTemplate>().Insert(prjTemplateobj);

                        // The old link stays but is no longer assigned, so GetTemplateJson for
                        // this project now finds the new version.
                        ProjectTemplateItem.IsAssigned = false;
                        _unitOfWork.GetRepository<ProjectTemplate>().Update(ProjectTemplateItem);
                        _unitOfWork.Save();
                    }
                });
            }
            else if (templateFormItem.Count == 0 & isExcelGridUpdate)
            {
                // With no forms yet, nothing depends on the old layout, so its JSON is replaced
                // without creating a version.
                var templateJsonItem = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable()
                .Where(x => x.TemplateId==templateId).FirstOrDefault();
                templateJsonItem.TemplateJson = templateJsonString;
                _unitOfWork.GetRepository<TemplateJsonDetail>().Update(templateJsonItem);
                _unitOfWork.Save();
            } 
            return newTemplateId;
        }
        /// <summary>
        /// Save templateId into table TemplateForm with IsActive 
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        private long SaveTemplateId(long templateId)
        {
            // Each form starts active; the generated TemplateFormId groups the field and column
            // rows saved after it.
            var templateFormObj = new TemplateForm
            {
                TemplateId = templateId,
                IsActive = true
            };
            var result = _unitOfWork.GetRepository<TemplateForm>().Insert(templateFormObj);
            _unitOfWork.Save();
            return result.TemplateFormId;
        }
        /// <summary>
        /// Save TemplateFieldName 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        private long SaveTemplateFieldName(string fieldName, long templateFormId)
        {
            // A fresh field row per key and per saved form; names are not reused across forms.
            var templateFieldObj = new TemplateField
            {
                TemplateFormId = templateFormId,
                FieldName = fieldName
            };
            var result = _unitOfWork.GetRepository<TemplateField>().Insert(templateFieldObj);
            _unitOfWork.Save();
            return result.TemplateFieldId;
        }
        /// <summary>
        /// Save ColumnNames 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        private long SaveTemplateTableColumnName(string fieldName, long templateFormId)
        {
            // The returned TemplateTableColumnId is what TemplateTableColumnValue rows store as
            // TemplateFieldId.
            var templateTableColumnObj = new TemplateTableColumn
            {
                TemplateFormId = templateFormId,
                TableColumnName = fieldName
            };
            var result = _unitOfWork.GetRepository<TemplateTableColumn>().Insert(templateTableColumnObj);
            _unitOfWork.Save();
            return result.TemplateTableColumnId;
        }
        /// <summary>
        /// Save Field Values
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool SaveFiledValue(long templateFieldId, string value)
        {
            // Blank or whitespace values store no row, so Get later shows "" for such a field.
            if (string.IsNullOrWhiteSpace(value)) return false;
            var templateFieldValueObj = new TemplateFieldValue
            {
                TemplateFieldId = templateFieldId,
                FieldValue = value,
                IsAssigned = true
            };
            var result = _unitOfWork.GetRepository<TemplateFieldValue>().Insert(templateFieldValueObj);
            if (result == null) return false;
            _unitOfWork.Save();
            return true;
        }

        private bool SaveColumnValue(long templateFieldId, string value)
        {

            // The next OrderBy is one above the largest among assigned values of all columns, not
            // only this column: a maximum of 41 gives 42, and no rows gives 1. Blank cells are
            // stored, so row positions are kept.
            var OrderById = _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable()
                .Where(x => x.IsAssigned == true)
                .Max(y => (int?)y.OrderBy).GetValueOrDefault();

            var templateFieldValueObj = new TemplateTableColumnValue
            {
                TemplateFieldId = templateFieldId,
                TableColumnValue = value,
                IsAssigned = true,
                OrderBy = ++OrderById
            };
            var result = _unitOfWork.GetRepository<TemplateTableColumnValue>().Insert(templateFieldValueObj);
            if (result == null) return false;
            _unitOfWork.Save();
            return true;
        }


        /// <summary>
        /// Save the value of a new field or table column by its type: a table column's rows
        /// ({"ColumnContent": value} objects) become ordered column values, a list gives one field
        /// value per item, anything else one field value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="templateFieldId">TemplateFieldId, or TemplateTableColumnId for a table column</param>
        /// <returns></returns>
        private bool GetTypeForTemplateFiledValueDuringInsert(object value, long templateFieldId)
        {
            if (IsJson(value.ToString()) && value.ToString().Contains("ColumnContent"))
            {
                GetTableColumnValues(value).ForEach((columnValue) => SaveColumnValue(templateFieldId, columnValue));
                return true;
            }
            // Values read by Newtonsoft into object arrive as JArray for lists, JObject for
            // objects and .NET primitives otherwise, so true is stored as "True" and a non-column
            // object as its JSON text.
            var values = value as JArray;
            if (values == null) return SaveFiledValue(templateFieldId, value.ToString());
            // Each list item becomes its own assigned row; blank items are skipped by
            // SaveFiledValue.
            values.ToList().ForEach((item) => SaveFiledValue(templateFieldId, item.ToString()));
            return true;
        }
        /// <summary>
        /// Update the rows of a table column of a saved form
        /// </summary>
        /// <param name="value"></param>
        /// <param name="templateFieldId">TemplateTableColumnId</param>
        /// <returns></returns>
        private bool GetTypeForTemplateTableColumnValueDuringUpdate(object value, long templateFieldId)
        {
            // 0 comes from GetTemplateTableColumnId when the form has no column of that name, so
            // keys new to the form are ignored on update.
            if (templateFieldId == 0) return false;
            return ValidateTableColumnValueIsExistInList(templateFieldId, GetTableColumnValues(value));
        }
        /// <summary>
        /// Update the value of a field of a saved form: a list goes through the assigned /
        /// unassigned comparison, a single value overwrites the stored one
        /// </summary>
        /// <param name="value"></param>
        /// <param name="templateFieldId"></param>
        /// <returns></returns>
        private bool GetTypeForTemplateFieldValueDuringUpdate(object value, long templateFieldId)
        {
            // As for columns, a name the form never had gives 0 and its value is dropped.
            if (templateFieldId == 0) return false;
            var values = value as JArray;
            // A single value overwrites the first stored row, or is inserted when the field has
            // none.
            if (values == null) return UpdateFieldValue(templateFieldId, value.ToString());
            return UpdateExistingFieldValue(templateFieldId, values.Select(x => x.ToString()).ToList());
        }
        /// <summary>
        /// Get the cell values of a table column: one per row object, a single object being one row
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private List<string> GetTableColumnValues(object value)
        {
            // Accepts either a parsed JToken or raw JSON text, which is parsed here.
            var rows = value as JToken ?? JToken.Parse(value.ToString());
            var rowList = rows is JArray ? rows.Children().ToList() : new List<JToken> { rows };
            // Each row yields its first property's value:
            // [{"ColumnContent":"a"},{"ColumnContent":null}] gives ["a",""].
            return rowList.Select(x => GetValueFromJson(x.ToString())).ToList();
        }


        /// <summary>
        /// Update Dynamic Template
        /// </summary>
        /// <param name="templateDetails"></param>
        /// <param name="templateId"></param>
        /// <param name="templateTypeName"></param>
        /// <param name="userName"></param>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        public bool Update(object templateDetails, long templateId, string templateTypeName, string userName, long templateFormId)
        {
            _logger.Debug("DynamicTemplateCrudService.Update method calling.");
            var data = (JsonConvert.DeserializeObject<Dictionary<string, object>>(templateDetails.ToString()));
            dynamic checkModified = JsonConvert.DeserializeObject<object>(data["formJsonObject"].ToString());
            // Not modified: values of this form are rewritten in place. Modified: Save stores them
            // as a new form, possibly under a new template version, and the form given by
            // templateFormId is left unchanged.
            if (!checkModified["IsModified"].Value)
            {
                data = (JsonConvert.DeserializeObject<Dictionary<string, object>>(data["data"].ToString()));
                data.ToList().ForEach((item) =>
                {
                    if (IsJson(item.Value.ToString()) && item.Value.ToString().Contains("ColumnContent"))
                    {
                        var templateFieldId = GetTemplateTableColumnId(item.Key, templateFormId);
                        GetTypeForTemplateTableColumnValueDuringUpdate(item.Value, templateFieldId);
                    }
                    else
                    {
                        var templateFieldId = GetTemplateFieldId(item.Key, templateFormId);
                        GetTypeForTemplateFieldValueDuringUpdate(item.Value, templateFieldId);
                    }

                });
                // Stamped before Commit so it lands in the same unit of work as the value changes.
                updateModifiedDate(templateFormId, userName);
                _unitOfWork.Commit();
            }
            else
            {
                if (checkModified["IsModified"].Value)
                {
                    Save(templateDetails, templateTypeName, templateId, userName);
                }
            }
            _logger.Debug("DynamicTemplateCrudService.Update method called.");
            // Returns true whether or not the individual field and column updates found their
            // rows.
            return true;
        }
        /// <summary>
        /// Update latest modified date, user of Template with respect to TemplateFormId
        /// </summary>
        /// <param name="templateFormId"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool updateModifiedDate(long templateFormId, string userName)
        {
            bool result = false;
            var _templateform = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateFormId == templateFormId).FirstOrDefault();
            if (_templateform == null) return result;
            // Local server time, not UTC.
            _templateform.ModifiedDate = DateTime.Now;
            _templateform.ModifiedBy = userName;
            _unitOfWork.GetRepository<TemplateForm>().Update(_templateform);
            _unitOfWork.Save();
            result = true;
            return result;
        }
        /// <summary>
        /// Get TemplateField Id 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        private long GetTemplateFieldId(string fieldName, long templateFormId)
        {
            var templateField = _unitOfWork.GetRepository<TemplateField>().Queryable().Where(x => x.FieldName == fieldName
           && x.TemplateFormId == templateFormId);
            if (templateField == null) return 0;
            // A name with no field under this form yields 0 from FirstOrDefault, which the update
            // helpers treat as not found.
            long templateFieldId = templateField.Select(x => x.TemplateFieldId).FirstOrDefault();
            return templateFieldId;
        }
        /// <summary>
        /// Update TemplateFieldValue
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool UpdateFieldValue(long templateFieldId, string value)
        {
            if (templateFieldId == 0) return false;
            // Takes the field's first stored row whatever its IsAssigned state; unlike
            // SaveFiledValue, this path stores blank values too.
            var templateFieldValue = _unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId
           ).FirstOrDefault();
            if (templateFieldValue == null) return SaveFiledValue(templateFieldId, value);
            templateFieldValue.FieldValue = value;
            _unitOfWork.GetRepository<TemplateFieldValue>().Update(templateFieldValue);
            _unitOfWork.Save();
            return true;
        }
        /// <summary>
        /// Update existing FieldValue based v/s new FieldValue
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private bool UpdateExistingFieldValue(long templateFieldId, List<string> values)
        {
            bool result = true;
            // Reads both assigned and unassigned values, so a value chosen again matches its old
            // row instead of adding a duplicate.
            var templateFieldValues = _unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId).Select(x => x.FieldValue).ToList();
            if (templateFieldValues == null) result = false;
            if (result)
            {
                // Values never stored before are inserted first, so the second step can find them;
                // the returned result is that of the second step alone.
                result = ValidateFieldValueIsNotExistInList(templateFieldId, values, templateFieldValues);
                result = ValidateFieldValueIsExistInList(templateFieldId, values, templateFieldValues);
            }

            return result;
        }
        /// <summary>
        /// Validate Existing FieldValue in UI  v/s FieldValue sits in DB?
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="values"></param>
        /// <param name="templateFieldValues"></param>
        /// <returns></returns>
        private bool ValidateFieldValueIsNotExistInList(long templateFieldId, List<string> values, List<string> templateFieldValues)
        {
            // Insertion uses the list read before this call; false only means nothing new had to
            // be stored.
            var sendValuesToSave = values.Except(templateFieldValues).ToList();
            if (sendValuesToSave.Count == 0) return false;
            sendValuesToSave.ForEach((value) =>
            {
                SaveFiledValue(templateFieldId, value);
            });
            return true;
        }
        /// <summary>
        /// Validate Existing FieldValue in UI v/s FieldValue sits in DB?
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="values"></param>
        /// <param name="templateFieldValues"></param>
        /// <returns></returns>
        private bool ValidateFieldValueIsExistInList(long templateFieldId, List<string> values, List<string> templateFieldValues)
        {
            var isAssigned = true;
            var isFieldValueUpdated = true;
            // Stored [a,b] with incoming [b,c]: list1 = [a] is unassigned, list2 = [b,c] is marked
            // assigned (c was inserted just before), so Get then shows [b,c].
            var list1 = templateFieldValues.Except(values).ToList();
            // list1 shares no value with the incoming list, so list2 is the incoming values with
            // duplicates removed.
            var list2 = values.Except(list1).ToList();
            if (!isFieldValueUpdated) return false;

            list2.ForEach((value) =>
            {
                isFieldValueUpdated = UpdateTemplateFieldValue(templateFieldId, value, isAssigned);
            });
            // When nothing is to be unassigned, false is returned even though the loop above ran.
            if (list1.Count == 0) return false;
            list1.ForEach((value) =>
            {
                isAssigned = false;
                isFieldValueUpdated = UpdateTemplateFieldValue(templateFieldId, value, isAssigned);
            });
            if (!isFieldValueUpdated) return false;
            return true;
        }
        /// <summary>
        /// Update TemplateFieldValue uses in operation Update by checking isAssigned State 
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="value"></param>
        /// <param name="isAssigned"></param>
        /// <returns></returns>
        private bool UpdateTemplateFieldValue(long templateFieldId, string value, bool isAssigned)
        {

            // Matches by exact text and changes only the first matching row when a value is stored
            // twice.
            var templateFieldValue = _unitOfWork.GetRepository<TemplateFieldValue>().Queryable()
                .Where(x => x.TemplateFieldId == templateFieldId && x.FieldValue == value).FirstOrDefault();
            if (templateFieldValue == null) return false;
            templateFieldValue.IsAssigned = isAssigned;
            _unitOfWork.GetRepository<TemplateFieldValue>().Update(templateFieldValue);
            _unitOfWork.Save();
            return true;
        }
        /// <summary>
        /// Validate Existing ColumnValue in UI v/s ColumnValue sits in DB? Update isAssigned Property based on different values
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private bool ValidateTableColumnValueIsExistInList(long templateFieldId, List<string> values)
        {
            var isAssigned = true;
            var isFieldValueUpdated = true;
            // OrderBy positions of every stored row of this column, unassigned ones included,
            // smallest first.
            List<long> templateTableColumnOrderId = _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable()
                .Where(x => x.TemplateFieldId == templateFieldId).OrderBy(o => o.OrderBy).Select(x => x.OrderBy).ToList();
            // An empty incoming list changes nothing, so stored rows stay assigned.
            if (values.Count == 0) return false;
            var index = 0;
            // Stored OrderBy [5,9,12] with incoming [x,y]: 5 gets x, 9 gets y, 12 is unassigned
            // below. Incoming [x,y,z,w] overwrites all three and saves w as a new row.
            values.ForEach((value) =>
            {
                isAssigned = true;
                // Values are matched to stored rows by position: the i-th incoming value
                // overwrites the row with the i-th smallest OrderBy for this column. Incoming
                // values past the stored rows are saved as new rows.
                if (index >= templateTableColumnOrderId.Count)
                    isFieldValueUpdated = SaveColumnValue(templateFieldId, value);
                else
                    isFieldValueUpdated = UpdateTemplateTableColumnValue(templateFieldId, value, Convert.ToInt32(templateTableColumnOrderId[index]), isAssigned);
                // index is captured by the lambda and advances once per incoming value, keeping
                // the match by position.
                index++;
            });
            // Stored rows past the incoming values are unassigned, so they are no longer listed.
            _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId)
                .OrderBy(o => o.OrderBy).ToList().Skip(values.Count).ToList()
                .ForEach(row => UpdateTemplateTableColumnValue(templateFieldId, row.TableColumnValue, Convert.ToInt32(row.OrderBy), false));
            // Reflects only the last incoming value's save or update.
            if (!isFieldValueUpdated) return false;
            return true;
        }
        /// <summary>
        /// Update tableColumnValue
        /// </summary>
        /// <param name="templateFieldId"></param>
        /// <param name="value"></param>
        /// <param name="isAssigned"></param>
        /// <returns></returns>
        private bool UpdateTemplateTableColumnValue(long templateFieldId, string value, int orderId, bool isAssigned)
        {
            // A row is identified by its column and its OrderBy; it is also reassigned, so a row
            // hidden earlier reappears when it gets a value again.
            var templateUpdateFieldValue = _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable()
                .Where(x => x.TemplateFieldId == templateFieldId && x.OrderBy == orderId).FirstOrDefault();
            if (templateUpdateFieldValue == null) return false;
            templateUpdateFieldValue.TableColumnValue = value;
            templateUpdateFieldValue.IsAssigned = isAssigned;
            _unitOfWork.GetRepository<TemplateTableColumnValue>().Update(templateUpdateFieldValue);
            _unitOfWork.Save();
            return true;
        }
        /// <summary>
        /// Get TableColumnId sits in DB
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="templateFormId"></param>
        /// <returns></returns>
        private long GetTemplateTableColumnId(string fieldName, long templateFormId)
        {
            var templateField = _unitOfWork.GetRepository<TemplateTableColumn>().Queryable().Where(x => x.TableColumnName == fieldName
           && x.TemplateFormId == templateFormId);
            if (templateField == null) return 0;
            // As in GetTemplateFieldId, a missing column shows up as 0.
            long templateFieldId = templateField.Select(x => x.TemplateTableColumnId).FirstOrDefault();
            return templateFieldId;
        }
        /// <summary>
        /// Get excel data into string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetValueFromJson(string value)
        {
            // Reads one row object such as {"ColumnContent":"abc"} and returns its first entry's
            // value, "abc"; a null value gives "" and an empty object {} makes ElementAt throw.
            var data = JsonConvert.DeserializeObject<Dictionary<object, object>>(value);
            value = data.ElementAt(0).Value == null ? "" : data.ElementAt(0).Value.ToString();
            return value;
        }
        /// <summary>
        /// Check for value is in JSON form or string form
        /// </summary>
        /// <param name="input">value type of string</param>
        /// <returns></returns>
        private static bool IsJson(string input)
        {
            // Only the outer brackets are checked, without parsing, so "[draft]" counts as JSON;
            // Save and Update also require "ColumnContent" before treating a value as a column.
            input = input.Trim();
            return input.StartsWith("{") && input.EndsWith("}")
                   || input.StartsWith("[") && input.EndsWith("]");
        }

        /// <summary>
        /// Get MaxTemplateFormId method
        /// </summary>
        /// <returns></returns>
        public long GetMaxTemplateFormId()
        {
            long templateFormId = 0;
            var templateFormDb = _unitOfWork.GetRepository<TemplateForm>().Queryable();
            // An empty table gives 1, otherwise the highest id plus one, e.g. 57 gives 58. The
            // number is computed from current rows and not reserved, so another insert may take it
            // first.
            if (templateFormDb.ToList().Count > 0)
                templateFormId = templateFormDb.Max(x => x.TemplateFormId);

            return templateFormId + 1;
        }
        /// <summary>
        /// Get TemplateType 
        /// </summary>
        /// <param name="templateTypeName"></param>
        /// <returns></returns>
        public string GetTemplateType(string templateTypeName)
        {
            var templateType = GetTemplateTypeName(templateTypeName);
            // An unknown or inactive type name leaves templateType null, and this line then throws
            // NullReferenceException.
            return templateType.MasterTemplateTypeName;
        }

        public bool ValidateDuplicateTemplateAutoFormId(string templateAutoFormId)
        {
            var result = false;
            // Looks across every field of every form, assigned or not, for an exact match; true
            // means the value is not yet used anywhere.
            var autoFormIdvalues = _unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Where(x => x.FieldValue == templateAutoFormId);
            var autoFormId = autoFormIdvalues.ToList().Count();
            if (autoFormId == 0)
            {
                result = true;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Humanize method converts camelcase into spaces
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string Humanize(string input)
        {
            // Puts a space before each ASCII capital and trims the leading one: "ChangeRequest"
            // gives "Change Request", "ABC" gives "A B C".
            return Regex.Replace(input, "([A-Z])", " $1", RegexOptions.Compiled).Trim();
        }
        /// <summary>
        /// Get MasterTemplateType Name
        /// </summary>
        /// <param name="templateTypeName"></param>
        /// <returns></returns>
        private MasterTemplateType GetTemplateTypeName(string templateTypeName)
        {
            var typeName = Humanize(templateTypeName);
            // Exact match on the humanized name among active types; null when none matches, which
            // GetTemplateJson and Save check and other callers do not.
            return _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(x => x.MasterTemplateTypeName == typeName && x.IsActive).FirstOrDefault();
        }
    }
}
