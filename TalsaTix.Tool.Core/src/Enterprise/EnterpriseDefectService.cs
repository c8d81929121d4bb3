/*
 * Creates and searches defect records that are stored as generic template forms. A project's
 * assigned Defect template defines the controls, and each defect is one TemplateForm whose values
 * sit in TemplateField and TemplateFieldValue rows, or in TemplateTableColumn and
 * TemplateTableColumnValue rows for table-like values. CreateDefect checks the project, the user,
 * their mapping and the template, and validates the posted "data" object against the template's
 * controls. It then writes the form through the Save* helpers and
 * GetTypeForTemplateFiledValueDuringInsert before one final Commit. GetDefectDetails narrows the
 * project's Defect templates by search keys, filters each form's stored values and returns every
 * kept form as a label-to-values map. Helper inserts call Save at once so the ids they return can
 * feed the next insert.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Enterprise;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.Tool.Core.Enterprise
{
    public partial class EnterpriseDefectService : IEnterpriseDefectService
    {
        /// <summary>
        /// All repository reads and writes in this class go through this shared unit of work. The
        /// Save* helpers call Save after each insert and read the generated id from the inserted
        /// entity. CreateDefect calls Commit once, after every field has been written.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;

        public EnterpriseDefectService(
            IUnitOfWork unitOfWork,
            ILogger logger,
            IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }

        /// <summary>
        /// Checks only the trimmed outer characters: a value is treated as JSON when it starts and
        /// ends with braces or with brackets, so "[a]" counts and "{x" does not. Because &amp;&amp;
        /// binds tighter than ||, the two bracket pairs are tested as separate alternatives.
        /// </summary>
        static bool IsJson(string input)
        {
            input = input.Trim();
            return input.StartsWith("{") && input.EndsWith("}")
                   || input.StartsWith("[") && input.EndsWith("]");
        }
        /// <summary>
        /// Puts a space before every uppercase letter and trims the leading space, so
        /// "DefectTemplate" becomes "Defect Template" and "ABC" becomes "A B C".
        /// </summary>
        private string Humanize(string input)
        {
            return Regex.Replace(input, "([A-Z])", " $1", RegexOptions.Compiled).Trim();
        }

        /// <summary>
        /// Converts a compact type name into the spaced form stored in MasterTemplateTypeName and
        /// returns the first match, or null when no type has that name.
        /// </summary>
        private MasterTemplateType GetTemplateTypeName(string templateTypeName)
        {
            string typeName = Humanize(templateTypeName);
            return _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(x => x.MasterTemplateTypeName == typeName).FirstOrDefault();
        }
        /// <summary>
        /// Returns ResultCode "100" with the generated defect id on success. Every rejection
        /// returns "404" with a reason in Data, and no rows are written before all checks have
        /// passed.
        /// </summary>
        public PayloadPost CreateDefect(string projectName, string userName, JObject defectRequest)
        {
            _logger.Debug("EnterpriseDefectService.CreateDefect method calling.");
            string strErrorMsg = "";
            string strDefectId = "";
            // CreateDefect always works with the template type named exactly "Defect"; its id
            // selects the project's template below.
            MasterTemplateType templateType = _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(x => x.MasterTemplateTypeName == "Defect").FirstOrDefault();
            // Project ids are long values, so FirstOrDefault yields 0 when no active, non-deleted
            // project has this name; 0 is therefore the not-found marker.
            long projectId = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectName == projectName && !x.IsDeleted && x.IsActive).Select(y => y.ProjectId).FirstOrDefault();
            if (projectId == 0)
            {
                return new PayloadPost { ResultCode = "404", Message = "Error", Data = "Invalid Project" };
            }
            // Same 0-as-missing rule for the user, who must also be active and not deleted.
            long userId = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName && !x.IsDeleted && x.IsActive).Select(y => y.UserId).FirstOrDefault();
            if (userId == 0)
            {
                return new PayloadPost { ResultCode = "404", Message = "Error", Data = "Invalid User" };
            }
            // The user must have an assigned mapping to this specific project; a mapping to some
            // other project does not count.
            var IsUserMappedToProject = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned == true && x.UserId == userId).FirstOrDefault();
            if (IsUserMappedToProject == null)
            {
                return new PayloadPost { ResultCode = "404", Message = "Error", Data = "User not privileged" };
            }
            // Takes the first active, assigned template of the Defect type for the project; 0
            // means none is assigned.
            long templateId = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateType.MasterTemplateTypeId && x.IsAssigned == true && x.IsActive == true).Select(y => y.TemplateId).FirstOrDefault();
            if (templateId == 0)
            {
                return new PayloadPost { ResultCode = "404", Message = "Error", Data = "No template is assigned to this project" };
            }
            List<KeyValuePair<string, object>> formData = new List<KeyValuePair<string, object>>();
            // These controls drive both the validation below and the rows written later, one field
            // per control.
            List<TemplateControl> templateControls = _unitOfWork.GetRepository<TemplateControl>().Queryable().Where(x => x.TemplateId == templateId).ToList();
            // A null request, an empty object and an object without a "data" key each return a
            // separate error. Only a request that has "data" reaches the save step.
            if (defectRequest != null)
            {
                if (defectRequest.Count > 0)
                {
                    // The whole request is deserialized only to test for the "data" key; the field
                    // values come from defectRequest["data"] itself.
                    var dataJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(defectRequest.ToString());
                    if (dataJson.ContainsKey("data"))
                    {
                        // Each property of "data" becomes a label/value pair. Nested objects and
                        // arrays stay as JSON tokens, which the JSON checks and the save step
                        // depend on.
                        formData = JsonConvert.DeserializeObject<Dictionary<string, object>>(defectRequest["data"].ToString()).ToList();
                        bool boolError = false;
                        // Every posted key must match some control label, ignoring case, and all
                        // unmatched keys are collected before returning. For example, unknown keys
                        // "Foo" and "Bar" give "Foo,Bar Control labels not matching properly".
                        formData.ForEach(x => { if (templateControls.Count(n => n.LabelText.ToLower() == x.Key.ToLower()) == 0) { boolError = true; strErrorMsg = strErrorMsg + x.Key + ","; } });
                        if (boolError)
                        {
                            // Substring drops the trailing comma that each appended name leaves
                            // behind.
                            return new PayloadPost { ResultCode = "404", Message = "Error", Data = strErrorMsg.Substring(0, strErrorMsg.Length - 1) + " Control labels not matching properly" };
                        }
                        boolError = false;
                        // strErrorMsg is still empty here, because a failure at the previous check
                        // returns. Each required control needs a posted pair whose key equals its
                        // label exactly and whose value is not the empty string.
                        templateControls.Where(x => x.IsRequired).ToList().ForEach(x => { if (formData.Count(f => f.Key == x.LabelText && f.Value != "") == 0) { strErrorMsg = strErrorMsg + x.LabelText + ","; boolError = true; } });
                        if (boolError)
                        {
                            return new PayloadPost { ResultCode = "404", Message = "Error", Data = strErrorMsg.Substring(0, strErrorMsg.Length - 1) + " are mandatory" };
                        }
                        boolError = false;
                        templateControls.Where(x => x.AutoGenerated).ToList().ForEach(x => { if (formData.Where(f => f.Key == x.LabelText).Count() > 0) { strErrorMsg = x.LabelText; boolError = true; } });
                        if (boolError)
                        {
                            return new PayloadPost { ResultCode = "404", Message = "Error", Data = strErrorMsg + " is Auto-Generated type control" };
                        }
                        boolError = false;
                        // All option rows are loaded and then joined in memory with this
                        // template's controls, giving (control id, option) pairs for option
                        // checks.
                        var templateControlOptions = _unitOfWork.GetRepository<TemplateControlOption>().Queryable().ToList();
                        var templateFieldQuery = templateControlOptions.Join(templateControls, tf => tf.TemplateControlId, tc => tc.TemplateControlId, (tf, tc) => new { templateControlId = tc.TemplateControlId, Option = tf.ControlOption }).ToList();
                        // Validates list values: for a non-empty value whose key names a
                        // non-ExcelGrid control and that looks like JSON, every item must be one
                        // of that control's options, compared ignoring case. A key is added to the
                        // message once for each invalid item.
                        formData.Where(x => x.Value != null && x.Value != "").ToList().ForEach(x =>
                        {
                            if (templateControls.Where(a => a.LabelText.ToLower() == x.Key.ToLower() && a.ControlDataType != "ExcelGrid").Count() > 0)
                            {
                                if (IsJson(x.Value.ToString()))
                                {
                                    long templateControlId = templateControls.Where(a => a.LabelText.ToLower() == x.Key.ToLower() && a.ControlDataType != "ExcelGrid").Select(y => y.TemplateControlId).FirstOrDefault();
                                    // The value is iterated dynamically, so a JArray yields its
                                    // elements. Each element's ToString is then compared with the
                                    // option text.
                                    foreach (var item in (dynamic)x.Value)
                                    {
                                        if (templateFieldQuery.Count(y => y.templateControlId == templateControlId && y.Option.ToLower() == item.ToString().ToLower()) == 0)
                                        {
                                            boolError = true;
                                            strErrorMsg = strErrorMsg + x.Key + ",";
                                        }
                                    }
                                }
                            }
                        });
                        if (boolError)
                        {
                            return new PayloadPost { ResultCode = "404", Message = "Error", Data = strErrorMsg.Substring(0, strErrorMsg.Length - 1) + " - has invalid values" };
                        }
                        boolError = false;
                        bool boolRet = true;
                        // Validates scalar values: a non-empty, non-JSON value of a non-ExcelGrid
                        // control is checked by its control's data type. Types other than the five
                        // listed are not checked here.
                        formData.Where(x => x.Value != null && x.Value != "").ToList().ForEach(x =>
                        {
                            if (templateControls.Where(a => a.LabelText.ToLower() == x.Key.ToLower() && a.ControlDataType != "ExcelGrid").Count() > 0)
                            {
                                if (!IsJson(x.Value.ToString()))
                                {
                                    // This lookup compares the label with the key exactly, while
                                    // the check above ignores case.
                                    string dataType = templateControls.Where(n => n.LabelText == x.Key).Select(y => y.ControlDataType).FirstOrDefault();
                                    if (dataType == "AlphaNumeric")
                                        boolRet = IsAlphaNum(x.Value.ToString());
                                    else if (dataType == "FreeText")
                                        boolRet = IsFreeText(x.Value.ToString());
                                    else if (dataType == "Alpha")
                                        boolRet = IsAlpha(x.Value.ToString());
                                    else if (dataType == "Numeric")
                                        boolRet = IsNum(x.Value.ToString());
                                    else if (dataType == "DateTime")
                                        boolRet = IsDateTime(x.Value.ToString());
                                    if (!boolRet)
                                    {
                                        // Each failing key adds a "<key> is <type> type control,"
                                        // segment, for example "Priority is Numeric type control".
                                        strErrorMsg = strErrorMsg + x.Key + " is " + dataType + " type control,";
                                        boolError = true;
                                    }
                                }
                            }
                        });
                        if (boolError)
                        {
                            return new PayloadPost { ResultCode = "404", Message = "Error", Data = strErrorMsg.Substring(0, strErrorMsg.Length - 1) + " - Invalid Data Type" };
                        }
                    }
                    else
                    {
                        return new PayloadPost { ResultCode = "404", Message = "Error", Data = "Invalid input" };
                    }
                }
                else
                {
                    return new PayloadPost { ResultCode = "404", Message = "Error", Data = "No data to create defect" };
                }
            }
            else
            {
                return new PayloadPost { ResultCode = "404", Message = "Error", Data = "No data to create defect" };
            }
            // Get Template Fields Id
            long templateFormId = SaveTemplateId(templateId);
            // Writes one field or table-column row for every control of the template, posted or
            // not, so every form has the same set of fields.
            templateControls.ForEach(x =>
            {
                // The posted value is matched to the control label ignoring case; it is null when
                // the control was not posted.
                object tryGetFieldValue = formData.Where(y => y.Key.ToLower() == x.LabelText.ToLower()).Select(n => n.Value).FirstOrDefault();

                bool isFieldValueSaved = false;
                if (x.AutoGenerated && x.AutoGeneratedVal != "")
                {
                    tryGetFieldValue = x.AutoGeneratedVal + "00" + templateFormId.ToString();
                    strDefectId = tryGetFieldValue.ToString();
                    isFieldValueSaved = true;
                }
                if (tryGetFieldValue == null && !isFieldValueSaved)
                {
                    // This means control value missing in form data. so update field value as empty
                    SaveTemplateFieldName(x.ControlId, templateFormId);
                }
                else
                {
                    // JSON values that mention "ColumnContent" are stored as table-column rows;
                    // all other values go under a TemplateField row. In both cases the control's
                    // ControlId is stored as the name, which GetDefectDetails later joins on.
                    if (IsJson(tryGetFieldValue.ToString()) && tryGetFieldValue.ToString().Contains("ColumnContent"))
                    {
                        long templateTableColumnId = SaveTemplateTableColumnName(x.ControlId, templateFormId);
                        GetTypeForTemplateFiledValueDuringInsert(tryGetFieldValue, templateTableColumnId);
                    }
                    else
                    {
                        long templateFieldId = SaveTemplateFieldName(x.ControlId, templateFormId);
                        GetTypeForTemplateFiledValueDuringInsert(tryGetFieldValue, templateFieldId);
                    }
                }
            });
            // Commit runs only after every control has been processed, so any exception in the
            // loop above skips it.
            _unitOfWork.Commit();
            _logger.Debug("EnterpriseDefectService.CreateDefect method called.");
            return new PayloadPost { ResultCode = "100", Message = "Success", Data = strDefectId };
        }

        /// <summary>
        /// Acts only when isExcelGridUpdate is true. If the template already has non-deleted forms,
        /// a new template version is created and the user's project assignments move to it. If it
        /// has none, its stored JSON is overwritten in place. Returns the new template id, or 0
        /// when no new template was created.
        /// </summary>
        long InsertValueForModfiyTemplate(long templateId, string templateTypeName, string templateJsonString, string userName, bool isExcelGridUpdate)
        {
            // Get Template Fields Id
            long newTemplateId = 0;
            // The type name is humanized before lookup, so a caller passes "DefectTemplate" to
            // find "Defect Template".
            MasterTemplateType templateType = GetTemplateTypeName(templateTypeName);
            var chkTemplate = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateId == templateId).FirstOrDefault();
            // The new version number is one more than the highest version of any template of this
            // type, not just this template. For example, a highest version of 3 makes the new one
            // 4.
            int count = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.TemplateTypeId == templateType.MasterTemplateTypeId).Max(x => x.TemplateVersion);
            List<TemplateForm> templateFormIDList = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateId == templateId && !x.IsDeleted).ToList();
            // User lookup here does not filter on active or deleted flags; 0 means the name was
            // not found.
            long getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName).Select(y => y.UserId).FirstOrDefault();
            if (templateFormIDList.Count > 0 & isExcelGridUpdate)
            {
                Template newTemplate = new Template
                {
                    TemplateVersion = count + 1,
                    IsActive = true,
                    IsPublished = true,
                    TemplateTypeId = templateType.MasterTemplateTypeId,
                    TemplateName = templateType.MasterTemplateTypeName + " Template " + DateTime.Now.ToString("yyyyMMddHHmmss")
                };
                // Save is called straight after the insert so that created.TemplateId holds the
                // generated id used by the JSON row and the project copies.
                var created = _unitOfWork.GetRepository<Template>().Insert(newTemplate);
                _unitOfWork.Save();
                newTemplateId = created.TemplateId;

                TemplateJsonDetail templateJsonDetail = new TemplateJsonDetail
                {
                    TemplateId = newTemplateId,
                    TemplateJson = templateJsonString
                };
                _unitOfWork.GetRepository<TemplateJsonDetail>().Insert(templateJsonDetail);
                _unitOfWork.Save();
                // Covers every project the user is mapped to, whether or not the mapping is
                // assigned. Only projects that already link this template and type get a copy.
                List<long> arrOfValues = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.UserId == getUserID).Select(y => y.ProjectId).ToList();
                arrOfValues.ForEach(projectId =>
                {
                    ProjectTemplate projectTemplate = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateId == templateId && x.TemplateTypeId == templateType.MasterTemplateTypeId).Select(y => y).FirstOrDefault();
                    if (projectTemplate != null)
                    {
                        // The copy keeps the old row's active and assigned flags but points at the
                        // new template. The old row is then unassigned, so the new version becomes
                        // the assigned one for that project.
                        ProjectTemplate insertProjectTemplate = new ProjectTemplate
                        {
                            ProjectId = projectTemplate.ProjectId,
                            TemplateTypeId = projectTemplate.TemplateTypeId,
                            IsActive = projectTemplate.IsActive,
                            IsAssigned = projectTemplate.IsAssigned,
                            TemplateId = newTemplateId
                        };
                        _unitOfWork.GetRepository<ProjectTemplate>().Insert(insertProjectTemplate);
                        projectTemplate.IsAssigned = false;
                        _unitOfWork.GetRepository<ProjectTemplate>().Update(projectTemplate);
                        _unitOfWork.Save();
                    }
                });
            }
            else if (templateFormIDList.Count == 0 & isExcelGridUpdate)
            {
                // With no existing forms the template is edited in place. This branch expects a
                // JSON detail row to exist for the template.
                TemplateJsonDetail templateJsonDetail = _unitOfWork.GetRepository<TemplateJsonDetail>().Queryable().Where(x => x.TemplateId == templateId).FirstOrDefault();
                templateJsonDetail.TemplateJson = templateJsonString;
                _unitOfWork.GetRepository<TemplateJsonDetail>().Update(templateJsonDetail);
                _unitOfWork.Save();
            }
            return newTemplateId;
        }
        /// <summary>
        /// Inserts an active form for the template and returns its generated TemplateFormId, which
        /// is valid only because Save runs before it is read.
        /// </summary>
        long SaveTemplateId(long templateId)
        {
            TemplateForm templateForm = new TemplateForm { TemplateId = templateId, IsActive = true };
            var templateFormCreated = _unitOfWork.GetRepository<TemplateForm>().Insert(templateForm);
            _unitOfWork.Save();
            return templateFormCreated.TemplateFormId;
        }
        /// <summary>
        /// Creates the table-column header row for one control in a form. fieldName receives the
        /// control's ControlId, and the returned id becomes the TemplateFieldId of each column
        /// value row.
        /// </summary>
        long SaveTemplateTableColumnName(string fieldName, long templateFormId)
        {
            TemplateTableColumn templateTableColumn = new TemplateTableColumn { TemplateFormId = templateFormId, TableColumnName = fieldName };
            var templateTableColumnCreated = _unitOfWork.GetRepository<TemplateTableColumn>().Insert(templateTableColumn);
            _unitOfWork.Save();
            return templateTableColumnCreated.TemplateTableColumnId;
        }
        /// <summary>
        /// Blank or whitespace-only values create no row and return false, so empty controls keep
        /// only their TemplateField row. A null result from Insert also returns false without
        /// saving.
        /// </summary>
        bool SaveFiledValue(long templateFieldId, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;
            TemplateFieldValue templateFieldValue = new TemplateFieldValue { TemplateFieldId = templateFieldId, FieldValue = value, IsAssigned = true };
            var value_1 = _unitOfWork.GetRepository<TemplateFieldValue>().Insert(templateFieldValue);
            if (value_1 == null)
            { return false; }
            else { _unitOfWork.Save(); return true; }
        }
        /// <summary>
        /// The new row's OrderBy is one more than the highest OrderBy among all assigned column
        /// values in the table, not only this field's. For example, a maximum of 41 gives 42, and
        /// an empty table gives 1 through the ?? 0 fallback. Saving each row before the next call
        /// keeps later rows ordered after earlier ones.
        /// </summary>
        bool SaveColumnValue(long templateFieldId, string value)
        {
            int orderByCount = _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable().Where(x => x.IsAssigned == true).Max(y => (int?)y.OrderBy) ?? 0;
            TemplateTableColumnValue templateTableColumnValue = new TemplateTableColumnValue
            {
                TemplateFieldId = templateFieldId,
                TableColumnValue = value,
                IsAssigned = true,
                OrderBy = ++orderByCount
            };
            var value_1 = _unitOfWork.GetRepository<TemplateTableColumnValue>().Insert(templateTableColumnValue);
            if (value_1 == null)
            { return false; }
            else { _unitOfWork.Save(); return true; }
        }

        /// <summary>
        /// Both callers pass a non-null value, because CreateDefect skips this call when the posted
        /// value is null. The results of the Save* calls made inside are not passed back except for
        /// the single-value branch.
        /// </summary>
        bool GetTypeForTemplateFiledValueDuringInsert(object value, long templateFieldId)
        {
            // A table column's rows ({"ColumnContent": value} objects, or one object) become
            // ordered column values; a list gives one field value per item; anything else is one
            // field value.
            if (IsJson(value.ToString()) && value.ToString().Contains("ColumnContent"))
            {
                // A posted object or array arrives as a JToken; a JSON-looking string is parsed
                // here instead.
                JToken rows = value as JToken ?? JToken.Parse(value.ToString());
                List<JToken> rowList = rows is JArray ? rows.Children().ToList() : new List<JToken> { rows };
                // Each row is reduced to its first property's value, so {"ColumnContent":"abc"}
                // stores "abc".
                rowList.ForEach(row => SaveColumnValue(templateFieldId, GetValueFromJson(row.ToString())));
                return true;
            }
            // Only a real JArray is split into items. A string that merely looks like a list is
            // saved as one value.
            JArray values = value as JArray;
            if (values == null)
                return SaveFiledValue(templateFieldId, value.ToString());
            values.ToList().ForEach(item => SaveFiledValue(templateFieldId, item.ToString()));
            return true;
        }

        /// <summary>
        /// Returns the value of the first property in the JSON object as text, or "" when that
        /// value is null. Property order follows the JSON text. The object needs at least one
        /// property for ElementAt(0) to succeed.
        /// </summary>
        string GetValueFromJson(string value)
        {
            Dictionary<Object, Object> values = JsonConvert.DeserializeObject<Dictionary<Object, Object>>(value);
            value = values.ElementAt(0).Value == null ? "" : values.ElementAt(0).Value.ToString();
            return value;
        }

        /// <summary>
        /// Creates the field row for one control in a form. fieldName receives the control's
        /// ControlId, and the id returned here is what the field value rows point to.
        /// </summary>
        long SaveTemplateFieldName(string fieldName, long templateFormId)
        {
            TemplateField templateField = new TemplateField { TemplateFormId = templateFormId, FieldName = fieldName };
            var templateFieldCreated = _unitOfWork.GetRepository<TemplateField>().Insert(templateField);
            _unitOfWork.Save();
            return templateFieldCreated.TemplateFieldId;
        }

        /// <summary>
        /// Returns ResultCode "100" with a map from a running index to each kept form's label/value
        /// dictionary, or "100" with "No records found". Project, user and mapping failures return
        /// "404".
        /// </summary>
        public Payload GetDefectDetails(string projectName, string userName, JObject defectFormData)
        {
            _logger.Debug("EnterpriseDefectService.GetDefectDetails method calling.");
            long indexNo = 0;
            MasterTemplateType templateType = _unitOfWork.GetRepository<MasterTemplateType>().Queryable().Where(x => x.MasterTemplateTypeName == "Defect").FirstOrDefault();
            long projectId = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectName == projectName && !x.IsDeleted && x.IsActive).Select(y => y.ProjectId).FirstOrDefault();
            if (projectId == 0)
            {
                return new Payload { ResultCode = "404", Message = "Error", Data = "Invalid Project" };
            }
            long userId = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName && !x.IsDeleted && x.IsActive).Select(y => y.UserId).FirstOrDefault();
            if (userId == 0)
            {
                return new Payload { ResultCode = "404", Message = "Error", Data = "Invalid User" };
            }
            var IsUserMappedToProject = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned == true && x.UserId == userId).FirstOrDefault();
            if (IsUserMappedToProject == null)
            {
                return new Payload { ResultCode = "404", Message = "Error", Data = "User not privileged" };
            }
            // Only active, non-deleted Defect templates of the project are searched, unlike
            // CreateDefect, which uses the single assigned one.
            var arrOfTemplateIds = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateType.MasterTemplateTypeId && x.IsActive && !x.IsDeleted).Select(y => y.TemplateId).ToList();
            List<long> filterByQueryTemplateIds = new List<long>();
            List<KeyValuePair<string, object>> formData = new List<KeyValuePair<string, object>>();
            // A null request searches every template without filtering. A non-null request with no
            // properties leaves filterByQueryTemplateIds empty and so ends with "No records
            // found". A request without "SearchCriteria" is rejected.
            if (defectFormData != null)
            {
                if (defectFormData.Count > 0)
                {
                    var dataJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(defectFormData.ToString());
                    if (dataJson.ContainsKey("SearchCriteria"))
                    {
                        formData = JsonConvert.DeserializeObject<Dictionary<string, object>>(defectFormData["SearchCriteria"].ToString()).ToList();
                        List<long> arrNotMatchedTemplate = new List<long>();
                        arrOfTemplateIds.ForEach(templateId1 =>
                        {
                            var templateControls = _unitOfWork.GetRepository<TemplateControl>().Queryable().Where(x => x.TemplateId == templateId1).ToList();
                            // A template is dropped if any search key is not one of its labels,
                            // compared exactly. For example, with templates 5 and 7 and a key
                            // found only on 7, only 7 is searched. If every template is dropped,
                            // the request fails.
                            formData.ForEach(x => { if (templateControls.Count(n => n.LabelText == x.Key) == 0) { arrNotMatchedTemplate.Add(templateId1); } });
                        });
                        arrNotMatchedTemplate = arrNotMatchedTemplate.Distinct().ToList();
                        if (arrNotMatchedTemplate.Count == arrOfTemplateIds.Count)
                        {
                            return new Payload { ResultCode = "404", Message = "Error", Data = "Search Criteria is not matching" };
                        }
                        else
                        {
                            filterByQueryTemplateIds = arrOfTemplateIds.Except(arrNotMatchedTemplate).ToList();
                        }
                    }
                    else { return new Payload { ResultCode = "404", Message = "Error", Data = "Search Key is not matching" }; }
                }
            }
            else { filterByQueryTemplateIds = arrOfTemplateIds; }
            // arrMatched collects form ids that passed the filter, and keyValues holds the results
            // indexed by indexNo in the order forms are visited.
            List<long> arrMatched = new List<long>();
            Dictionary<long, dynamic> keyValues = new Dictionary<long, dynamic>();
            filterByQueryTemplateIds.ForEach(templateId =>
            {
                // Get Templates Fields Id
                var arrOfTemplateFormIds = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateId == templateId && x.IsActive && !x.IsDeleted).Select(y => y.TemplateFormId).ToList();
                arrOfTemplateFormIds.ForEach(templateFormId =>
                {
                    var templateFields = _unitOfWork.GetRepository<TemplateField>().Queryable().Where(x => x.TemplateFormId == templateFormId);
                    var templateTableColumns = _unitOfWork.GetRepository<TemplateTableColumn>().Queryable().Where(x => x.TemplateFormId == templateFormId);
                    var templateControlsSearch = _unitOfWork.GetRepository<TemplateControl>().Queryable().Where(x => x.TemplateId == templateId);
                    // Field rows store the control's ControlId in FieldName, as written by
                    // CreateDefect, so this join recovers each field's label.
                    var controlNames = templateFields.Join(templateControlsSearch, tf => tf.FieldName, tc => tc.ControlId, (tf, tc) => new { tf, tc }).Where(h => h.tf.TemplateFormId == templateFormId && h.tc.TemplateId == templateId).Select(tc => new EnterpriseTemplateDetail { LabelText = tc.tc.LabelText, TemplateFieldId = tc.tf.TemplateFieldId, TemplateFormId = templateFormId }).ToList();
                    // Table-column rows are joined to controls on ControlId.
                    var controlTableColumnNames = templateTableColumns.Join(templateControlsSearch, tf => tf.TableColumnName, tc => tc.ControlId, (tf, tc) => new { tf, tc }).Where(h => h.tf.TemplateFormId == templateFormId && h.tc.TemplateId == templateId).Select(tc => new EnterpriseTemplateDetail { LabelText = tc.tc.LabelText, TemplateFieldId = tc.tf.TemplateTableColumnId, TemplateFormId = templateFormId, IsTableColumn = true }).ToList();
                    if (defectFormData != null)
                    {
                        // Filter query
                        bool boolErrorRet = false;
                        // A form is kept only if every control that has a non-empty search value
                        // passes. Controls without a search value and table columns are not
                        // filtered.
                        controlNames.ForEach(x =>
                        {
                            string strControlValue = formData.Where(n => n.Key == x.LabelText).Select(v => v.Value).FirstOrDefault()?.ToString(); ;
                            strControlValue = strControlValue == null ? "" : strControlValue;
                            if (strControlValue != "")
                            {
                                // When a field holds more than one value, as list controls do, the
                                // search value is split on commas. Every term must be contained,
                                // ignoring case, in one of the field's values.
                                if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned) > 1)
                                {
                                    var values = strControlValue.Split(',');
                                    for (var i = 0; i < values.Length; i++)
                                    {
                                        var strVal = values[i];
                                        if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned && t.FieldValue.ToLower().Contains(strVal.ToLower().Trim())) == 0)
                                        {
                                            boolErrorRet = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (templateControlsSearch.Count(y => y.AutoGenerated && y.LabelText == x.LabelText) > 0)
                                    {
                                        bool boolExistingValue = false;
                                        var values = strControlValue.Split(',');
                                        for (var i = 0; i < values.Length; i++)
                                        {
                                            var strVal = values[i];
                                            if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned && t.FieldValue.ToLower() == strVal.ToLower().Trim()) > 0)
                                            {
                                                boolExistingValue = true;
                                                break;
                                            }
                                        }
                                        if (!boolExistingValue)
                                        {
                                            boolErrorRet = true;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the whole search string must be contained in
                                        // the stored value, ignoring case, so "crash" matches "App
                                        // crash on login".
                                        if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned && t.FieldValue.ToLower().Contains(strControlValue.ToLower().Trim())) == 0)
                                        {
                                            boolErrorRet = true;
                                        }
                                    }
                                }
                            }
                        });
                        if (!boolErrorRet)
                        {
                            arrMatched.Add(templateFormId);
                        }
                    }

                    // arrMatched is shared across every form and template in this call, so the
                    // current form id is looked up in it.
                    if (defectFormData == null || arrMatched.Contains(templateFormId))
                    {
                        List<EnterpriseTemplateDetail> enterpriseTemplateDetail = new List<EnterpriseTemplateDetail>();
                        if (arrMatched.Count > 0)
                        {
                            // When forms have matched, the field list is joined with arrMatched on
                            // form id. This keeps the current form's fields and drops
                            // TemplateFormId and the table-column flag from the copies.
                            enterpriseTemplateDetail = controlNames.Join(arrMatched, a => a.TemplateFormId.ToString(), b => b.ToString(), (a, b) => new EnterpriseTemplateDetail { LabelText = a.LabelText, TemplateFieldId = a.TemplateFieldId, IsTableColumn = false }).ToList();
                        }
                        else
                        {
                            enterpriseTemplateDetail = controlNames.ToList();
                        }
                        if (controlTableColumnNames.Count > 0)
                        {
                            enterpriseTemplateDetail.AddRange(controlTableColumnNames.ToList());
                        }
                        // Table-column values come back in OrderBy order; plain field values come
                        // back in query order.
                        enterpriseTemplateDetail.ForEach(x =>
                        {
                            if (x.IsTableColumn)
                                x.FieldValue = GetTemplateTableColumnValues(x.TemplateFieldId);
                            else
                                x.FieldValue = GetTemplateFieldValues(x.TemplateFieldId);
                        });
                        Dictionary<string, string> opts = new Dictionary<string, string>();
                        enterpriseTemplateDetail.ForEach(x =>
                        {
                            // Each label maps to its values joined by commas, with the trailing
                            // comma cut off, so ["High","Low"] becomes "High,Low" and no values
                            // becomes "". Labels must be unique within a form, since
                            // Dictionary.Add throws on a repeated key.
                            if (x.FieldValue.Length == 0)
                            {
                                opts.Add(x.LabelText, "");
                            }
                            else
                            {
                                string strJoinValues = "";
                                foreach (var item in x.FieldValue)
                                {
                                    strJoinValues = strJoinValues + item + ",";
                                }
                                opts.Add(x.LabelText, strJoinValues.Substring(0, strJoinValues.Length - 1));
                            }
                        });
                        if (opts.Count > 0)
                        { 
                            // Each kept form is wrapped in a one-element list and stored under the
                            // next index, starting at 0.
                            List<dynamic> arrD = new List<dynamic> { opts };
                            keyValues.Add(indexNo, arrD);
                            indexNo++;
                        }
                    }
                });
            });
            _logger.Debug("EnterpriseDefectService.GetDefectDetails method called.");
            // Count is set only when at least one form was returned.
            if (keyValues.Count > 0)
            {
                return new Payload { ResultCode = "100", Count = keyValues.Count, Message = "Success", Data = keyValues };
            }
            return new Payload { ResultCode = "100", Message = "Success", Data = "No records found" };
        }
        string[] GetTemplateFieldValues(long templateFieldId)
        {
            // Returns every assigned value of the field; list controls can have several.
            return _unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned == true).Select(x => x.FieldValue).ToArray();
        }
        string[] GetTemplateTableColumnValues(long templateFieldId)
        {
            // Rows come back sorted by OrderBy, which keeps the order in which SaveColumnValue
            // inserted them.
            return _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned == true).OrderBy(x => x.OrderBy).Select(x => x.TableColumnValue).ToArray();
        }
        // Input validation methods
        public static bool IsAlphaNum(string str)
        {
            // Accepts one or more ASCII letters, digits or spaces. An empty string fails because
            // of the +.
            if (!Regex.IsMatch(str, @"^[ a-zA-Z0-9]+$", RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
        public static bool IsAlpha(string str)
        {
            // Accepts any Unicode letter, not only ASCII. An empty string returns true because the
            // loop never runs.
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsLetter(str[i]))
                    return false;
            }
            return true;
        }
        public static bool IsNum(string str)
        {
            // Char.IsNumber accepts any Unicode numeric character, but not signs or decimal
            // points, so "-5" and "1.5" fail. An empty string returns true.
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str[i]))
                    return false;
            }
            return true;
        }
        public static bool IsFreeText(string str)
        {
            // Accepts ASCII letters, digits, spaces and the symbols _ @ . / # & + -. Inside a
            // character class \b is the backspace character, so it is also allowed. An empty
            // string fails.
            if (!Regex.IsMatch(str, @"^[ a-zA-Z0-9\b_@./#&+-]+$", RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
        public static bool IsDateTime(string str)
        {

            DateTime dateTime;
            // Requires exactly a two-digit month, a two-digit day and a four-digit year separated
            // by slashes, so a single-digit month or day, or a time part, fails.
            var valid = DateTime.TryParseExact(str, "MM/dd/yyyy", CultureInfo.InvariantCulture,
                                   DateTimeStyles.None, out dateTime);
            return valid;
        }
    }
}
