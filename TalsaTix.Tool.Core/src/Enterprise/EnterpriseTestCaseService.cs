/*
 * Looks up a project's active test-case templates and returns, for each template form, the values
 * assigned to its fields and table columns, keyed by the labels of the matching template controls.
 * A request is checked in order: the project exists, the user exists, and the user is assigned to
 * the project. Optional search criteria first drop templates that lack a control for every
 * criterion label. They then drop forms whose stored values fail to match the criterion values.
 * All data comes from repositories on the shared unit of work, and each surviving form becomes one
 * numbered entry in the returned payload.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Enterprise;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core.Enterprise
{
    public class EnterpriseTestCaseService : IEnterpriseTestCaseService
    {
        /// <summary>
        /// Every repository query in this class goes through this unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;

        public EnterpriseTestCaseService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }

        /// <summary>
        /// Returns a Payload with ResultCode "404" and a message in Data for any failed check, and
        /// "100" with a dictionary of numbered form entries or "No records found" otherwise;
        /// testCaseFormData null means no filtering, while a non-empty object must carry a
        /// "SearchCriteria" object of label-to-value pairs.
        /// </summary>
        public Payload GetTestCaseDetails(string projectName, string userName, JObject testCaseFormData)
        {
            _logger.Debug("EnterpriseTestCaseService.GetTestCaseDetails method calling.");

            int indexNo = 0;
            // Template type is found by its fixed name "test case" and is used below to restrict
            // project templates to that type.
            var templateType = _unitOfWork.GetRepository<MasterTemplateType>().Queryable().FirstOrDefault(x => x.MasterTemplateTypeName == "test case");
            // FirstOrDefault on a long yields 0 when no active, undeleted project has this name,
            // so 0 stands for "not found" in the check below.
            long projectId = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectName == projectName && x.IsDeleted == false && x.IsActive == true).Select(y => y.ProjectId).FirstOrDefault();

            if (projectId == 0)
            {
                return new Payload
                {
                    ResultCode = "404",
                    Message = "Error",
                    Data = "Invalid Project"
                };
            }

            // Same 0-means-missing rule as the project lookup, for an active, undeleted user.
            long userId = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName && x.IsDeleted == false && x.IsActive == true).Select(y => y.UserId).FirstOrDefault();

            if (userId == 0)
            {
                return new Payload
                {
                    ResultCode = "404",
                    Message = "Error",
                    Data = "Invalid User"
                };
            }

            // The user must have an assignment row flagged IsAssigned for this project; existence
            // alone is not enough.
            UserProjectMap userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable().FirstOrDefault(x => x.ProjectId == projectId && x.IsAssigned == true && x.UserId == userId);
            if (userProjectMap == null)
            {
                return new Payload
                {
                    ResultCode = "404",
                    Message = "Error",
                    Data = "User not privileged"
                };
            }

            // Active, undeleted templates of the test-case type for this project; this is the full
            // candidate set before any criteria filtering.
            List<long> templateIdsByProject = _unitOfWork.GetRepository<ProjectTemplate>().Queryable().Where(x => x.ProjectId == projectId && x.TemplateTypeId == templateType.MasterTemplateTypeId && x.IsActive == true && x.IsDeleted == false).Select(y => y.TemplateId).ToList();
            // Criteria as label/value pairs; stays empty when no criteria are given, which makes
            // every later value check pass.
            List<KeyValuePair<string, object>> formData = new List<KeyValuePair<string, object>>();
            List<long> templateIdsToSearch = new List<long>();

            // A null or empty JObject skips criteria filtering and searches all project templates;
            // a non-empty one must contain "SearchCriteria" or the call ends with "Search Key is
            // not matching".
            if (testCaseFormData != null && testCaseFormData.Count > 0)
            {
                if (testCaseFormData.Count > 0)
                {
                    var dictObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(testCaseFormData.ToString());
                    if (dictObj.ContainsKey("SearchCriteria"))
                    {
                        formData = JsonConvert.DeserializeObject<Dictionary<string, object>>(testCaseFormData["SearchCriteria"].ToString()).ToList();

                        List<long> arrNotMatchedTemplate = new List<long>();
                        // A template is marked unmatched if any criterion label has no control
                        // with that LabelText, e.g. criteria {Priority, Owner} against controls
                        // labelled only Priority marks the template once per missing label, hence
                        // the Distinct below.
                        templateIdsByProject.ForEach(templateId1 =>
                        {
                            List<TemplateControl> templateControls = _unitOfWork.GetRepository<TemplateControl>().Queryable().Where(x => x.TemplateId == templateId1).ToList();
                            formData.ForEach(x =>
                            {
                                if (templateControls.Count(n => n.LabelText == x.Key) == 0)
                                {
                                    arrNotMatchedTemplate.Add(templateId1);
                                }
                            });
                        });

                        arrNotMatchedTemplate = arrNotMatchedTemplate.Distinct().ToList();
                        // When every project template is unmatched the search ends with a 404
                        // rather than an empty success; with zero project templates both counts
                        // are 0, so this branch is taken too.
                        if (arrNotMatchedTemplate.Count == templateIdsByProject.Count)
                        {
                            return new Payload
                            {
                                ResultCode = "404",
                                Message = "Error",
                                Data = "Search Criteria is not matching"
                            };
                        }
                        templateIdsToSearch = templateIdsByProject.Except(arrNotMatchedTemplate).ToList();
                    }
                    else
                    {
                        return new Payload
                        {
                            ResultCode = "404",
                            Message = "Error",
                            Data = "Search Key is not matching"
                        };
                    }
                }
            }
            else
            {
                templateIdsToSearch = templateIdsByProject;
            }

            // Output map; keys come from indexNo, a counter shared across all templates, so
            // entries are numbered 0, 1, 2... in the order forms pass.
            Dictionary<long, dynamic> keyValues = new Dictionary<long, dynamic>();
            templateIdsToSearch.ForEach(templateId =>
            {
                var templateFormIdsByTemplate = _unitOfWork.GetRepository<TemplateForm>().Queryable().Where(x => x.TemplateId == templateId && x.IsActive == true && x.IsDeleted == false).Select(y => y.TemplateFormId);

                // Collects matched form IDs for the current template only, since it is recreated
                // for each template.
                List<long> arrMatched = new List<long>();
                templateFormIdsByTemplate.ToList().ForEach(templateFormId =>
                {
                    var templateFields = _unitOfWork.GetRepository<TemplateField>().Queryable().Where(x => x.TemplateFormId == templateFormId);
                    var templateTableColumns = _unitOfWork.GetRepository<TemplateTableColumn>().Queryable().Where(x => x.TemplateFormId == templateFormId);
                    var templateControlsSearch = _unitOfWork.GetRepository<TemplateControl>().Queryable().Where(x => x.TemplateId == templateId);
                    // Template fields are tied to controls by FieldName equal to the control's
                    // ControlId, which is how each field gets the human label used as its output
                    // key.
                    var templateFieldIds = (from tf in templateFields
                                            join tc in templateControlsSearch on tf.FieldName equals tc.ControlId
                                            where tf.TemplateFormId == templateFormId && tc.TemplateId == templateId
                                            select new EnterpriseTemplateDetail
                                            {
                                                LabelText = tc.LabelText,
                                                TemplateFieldId = tf.TemplateFieldId,
                                                TemplateFormId = templateFormId
                                            }).ToList();

                    // Table columns are tied the same way through TableColumnName, and are flagged
                    // so their values are read from the table-column value store.
                    var templateTableColumnIds = (from tf in templateTableColumns
                                                  join tc in templateControlsSearch on tf.TableColumnName equals tc.ControlId
                                                  where tf.TemplateFormId == templateFormId && tc.TemplateId == templateId
                                                  select new EnterpriseTemplateDetail
                                                  {
                                                      LabelText = tc.LabelText,
                                                      TemplateFieldId = tf.TemplateTableColumnId,
                                                      TemplateFormId = templateFormId,
                                                      IsTableColumn = true
                                                  }).ToList();

                    // Runs whenever an object was passed, even an empty one; in that case formData
                    // is empty, every value is blank, and the form matches.
                    if (testCaseFormData != null)
                    {
                        bool boolErrorRet = false;
                        templateFieldIds.ForEach(x =>
                        {
                            var value = formData.Where(n => n.Key == x.LabelText).Select(n => n.Value).FirstOrDefault();
                            string strControlValue = value == null ? "" : value.ToString();

                            if (strControlValue != "")
                            {
                                // A field with more than one assigned value is treated as
                                // multi-valued: every comma-separated criterion part must appear,
                                // case-insensitively, as a substring of some assigned value, e.g.
                                // "red, blue" needs both "red" and "blue" found.
                                if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned == true) > 1)
                                {
                                    var arrControlValue = strControlValue.Split(',');
                                    foreach (var strVal in arrControlValue)
                                    {
                                        if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned == true && t.FieldValue.ToLower().Contains(strVal.ToLower().Trim())) == 0)
                                        {
                                            boolErrorRet = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (templateControlsSearch.Count(y => y.AutoGenerated == true && y.LabelText == x.LabelText) > 0)
                                    {
                                        bool blnExists = false;
                                        var arrControlValue = strControlValue.Split(',');
                                        foreach (var strVal in arrControlValue)
                                        {
                                            if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned == true && t.FieldValue.ToLower() == strVal.ToLower().Trim()) > 0)
                                            {
                                                blnExists = true;
                                                break;
                                            }
                                        }

                                        if (!blnExists)
                                        {
                                            boolErrorRet = true;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the whole trimmed criterion must be a
                                        // case-insensitive substring of an assigned value; any
                                        // failing field marks the entire form as unmatched.
                                        if (_unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Count(t => t.TemplateFieldId == x.TemplateFieldId && t.IsAssigned == true && t.FieldValue.ToLower().Contains(strControlValue.ToLower().Trim())) == 0)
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

                    // A form is emitted when it passed the criteria, or always when no criteria
                    // object was given at all.
                    if (arrMatched.Contains(templateFormId) || testCaseFormData == null)
                    {
                        List<EnterpriseTemplateDetail> templateFieldCombined = new List<EnterpriseTemplateDetail>();
                        // arrMatched holds the current form at this point, and every entry in
                        // templateFieldIds belongs to this form, so the join keeps each field once
                        // while resetting IsTableColumn and leaving TemplateFormId unset.
                        if (arrMatched.Count > 0)
                        {
                            templateFieldCombined = (from a in templateFieldIds
                                                     join b in arrMatched on a.TemplateFormId.ToString() equals b.ToString()
                                                     select new EnterpriseTemplateDetail() { LabelText = a.LabelText, TemplateFieldId = a.TemplateFieldId, IsTableColumn = false })
                                                    .ToList();
                        }
                        else
                        {
                            // Reached only with a null criteria object, where all of the form's
                            // fields are kept as joined.
                            templateFieldCombined = templateFieldIds.ToList();
                        }

                        if (templateTableColumnIds.Count > 0)
                        {
                            // Table columns are appended after plain fields, so their labels
                            // follow the field labels in the output.
                            templateFieldCombined.AddRange(templateTableColumnIds.ToList());
                        }

                        // Each entry is filled from the store matching its kind, using
                        // TemplateFieldId as the field or table-column ID.
                        templateFieldCombined.ForEach(x =>
                        {
                            if (x.IsTableColumn)
                                x.FieldValue = GetTemplateTableColumnValues(x.TemplateFieldId);
                            else
                                x.FieldValue = GetTemplateFieldValues(x.TemplateFieldId);
                        });

                        // Labels are dictionary keys, so two controls with the same label in one
                        // form make Add throw an ArgumentException.
                        Dictionary<string, string> opts = new Dictionary<string, string>();
                        templateFieldCombined.ForEach(x =>
                        {
                            if (x.FieldValue.Length == 0)
                            {
                                opts.Add(x.LabelText, "");
                            }
                            else
                            {
                                string allvalues = "";
                                foreach (var value in x.FieldValue)
                                {
                                    allvalues = allvalues + value + ",";
                                }
                                // Values are joined with commas and the trailing comma cut off,
                                // e.g. ["High", "Low"] builds "High,Low," and yields "High,Low";
                                // no values give an empty string.
                                opts.Add(x.LabelText, allvalues.Substring(0, allvalues.Length - 1));
                            }
                        });

                        // A form with no labelled fields or columns produces no entry and does not
                        // advance indexNo.
                        if (opts.Count > 0)
                        {
                            List<dynamic> keyValue = new List<dynamic>();
                            keyValue.Add(opts);
                            // Each entry is a list holding one label-to-values dictionary for one
                            // form.
                            keyValues.Add(indexNo, keyValue);
                            indexNo++;
                        }
                    }
                });
            });

            _logger.Debug("EnterpriseTestCaseService.GetTestCaseDetails method called.");

            // Count reports the number of form entries; an empty result is still ResultCode "100",
            // with a message instead of data.
            if (keyValues.Count > 0)
            {
                return new Payload
                {
                    ResultCode = "100",
                    Count = keyValues.Count,
                    Message = "Success",
                    Data = keyValues
                };
            }
            else
            {
                return new Payload
                {
                    ResultCode = "100",
                    Message = "Success",
                    Data = "No records found"
                };
            }
        }

        /// <summary>
        /// Assigned values for a plain template field, in whatever order the query returns them.
        /// </summary>
        private string[] GetTemplateFieldValues(long templateFieldId)
        {
            return _unitOfWork.GetRepository<TemplateFieldValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned == true).Select(x => x.FieldValue).ToArray();
        }

        /// <summary>
        /// Assigned values for a table column, sorted by their OrderBy value so rows keep their
        /// stored sequence.
        /// </summary>
        private string[] GetTemplateTableColumnValues(long templateFieldId)
        {
            return _unitOfWork.GetRepository<TemplateTableColumnValue>().Queryable().Where(x => x.TemplateFieldId == templateFieldId && x.IsAssigned == true).OrderBy(x => x.OrderBy).Select(x => x.TableColumnValue).ToArray();
        }
    }
}
