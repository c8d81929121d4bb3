/*
 * Serves a reporting feature. It reads lookup lists (filter operators, table modules and their
 * fields, default report options) through the unit of work, runs report SQL through the generic
 * view and stored-procedure repositories, and stores users' saved graphs together with their
 * filter rows. Caller-supplied query text is wrapped in single quotes and passed to the stored
 * procedure sExecuteDynamicQuery, which is how saved graphs get their data back. Saved graphs live
 * in UserReportGraphDetail rows, and their filters live in UserReportFilterDetail rows linked by
 * GraphId. Write methods call Update or Insert, then Save, and finish with one Commit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Core
{
    /// <summary>
    /// Implements IReportService. Entity reads and writes go through the unit of work, the test
    /// case view goes through the view repository, and dynamic SQL goes through the
    /// stored-procedure repository.
    /// </summary>
    public class ReportService : IReportService
    {
        /// <summary>
        /// Hands out a repository per entity type and holds the Save and Commit calls that every
        /// write method here ends with.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        /// <summary>
        /// Used only by GetTestCaseData, to read the vw_ProjectTestCaseDetail view.
        /// </summary>
        private readonly IGenericViewRepository _genericViewRepository;
        /// <summary>
        /// Used for every call to sExecuteDynamicQuery: report data, filter values and foreign-key
        /// lookups.
        /// </summary>
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;

        public ReportService(IUnitOfWork unitOfWork, ILogger logger, IGenericViewRepository genericViewRepository, IGenericStoredProcRepository genericStoredProcRepository)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _genericViewRepository = genericViewRepository;
            _genericStoredProcedureRepository = genericStoredProcRepository;
        }

        public IEnumerable<ReportData> GetTestcaseReport()
        {
            // Forwards to the private reader with no filtering or paging, so callers get every row
            // the view returns.
            return GetTestCaseData();
        }

        private IEnumerable<ReportData> GetTestCaseData()
        {
            _logger.Debug("ReportService.GetTestCaseTemplateFieldAndValue method calling.");
            // Reads the whole view by name and maps each row onto ReportData.
            var result = _genericViewRepository.ExecuteAll<ReportData>("vw_ProjectTestCaseDetail");

            _logger.Debug("ReportService.GetTestCaseTemplateFieldAndValue method called.");

            return result;
        }

        public IEnumerable<ReportFilterOpertaor> GetReportFilterOperatorData()
        {
            _logger.Debug("ReportService.GetReportFilterOperatorData method calling.");

            // Only operators flagged IsActive are offered, and the result is materialized with
            // ToList before returning.
            var operators = _unitOfWork.GetRepository<MasterFilterOperator>().Queryable().Where(x => x.IsActive == true);
            var reportOperators = operators.Select(rf =>
                new ReportFilterOpertaor()
                {
                    Name = rf.MasterFilterOperatorName,
                    Value = rf.MasterFilterOperatorValue
                })
                .ToList();

            _logger.Debug("ReportService.GetReportFilterOperatorData method called.");

            return reportOperators;
        }

        public IEnumerable<ReportFilterTableModule> GetReportFilterTableModuleData()
        {
            _logger.Debug("ReportService.GetReportFilterTableModuleData method calling.");

            // Only active modules are returned, sorted by name.
            var modules = _unitOfWork.GetRepository<MasterTableModule>().Queryable().Where(x => x.IsActive == true);
            // There is no ToList here, so the query is deferred and runs only when the caller
            // enumerates it.
            var reportModules = modules.OrderBy(rf => rf.MasterTableModuleName)
                .Select(rf =>
                    new ReportFilterTableModule()
                    {
                        Id = rf.MasterTableModuleId,
                        Name = rf.MasterTableModuleName,
                        Value = rf.MasterTableModuleValue,
                        Query = rf.MasterTableModuleQuery
                    });

            _logger.Debug("ReportService.GetReportFilterTableModuleData method called.");

            return reportModules;
        }

        public IEnumerable<ReportFilterTableModuleField> GetReportFilterTableModuleFieldData(long moduleId)
        {
            _logger.Debug("ReportService.GetReportFilterTableModuleFieldData method calling.");

            // With moduleId of zero or less, no Where is applied, so fields of every module come
            // back, including inactive ones. With a positive id, only that module's active fields
            // are returned.
            var tableModuleFields = _unitOfWork.GetRepository<MasterTableModuleField>().Queryable();

            if (moduleId > 0)
            {
                tableModuleFields = tableModuleFields.Where(x => x.MasterTableModuleId == moduleId && x.IsActive == true);
            }

            // Sorted by field name and left deferred like the module list, so the query runs when
            // the result is enumerated.
            var reportModules = tableModuleFields.OrderBy(rf => rf.MasterTableModuleFieldName)
                .Select(rf =>
                    new ReportFilterTableModuleField()
                    {
                        MasterTableModuleId = rf.MasterTableModuleId,
                        Name = rf.MasterTableModuleFieldName,
                        Value = rf.MasterTableModuleFieldValue,
                        NewValue = rf.MasterTableModuleFieldNewValue,
                        IsVisible = rf.IsVisible
                    });

            _logger.Debug("ReportService.GetReportFilterTableModuleFieldData method called.");

            return reportModules;
        }


        public IEnumerable<string> GetRefKeyByTableName(string tableName)
        {
            _logger.Debug("ReportService.GetRefKeyByTableName method calling.");
            var dot = ".";
            // Keeps only letters, digits, underscore and dollar sign, and treats null as empty.
            // For example, "user-table; x" becomes "usertablex" before it is put into the query
            // text.
            var safeTableName = Regex.Replace(tableName ?? "", "[^A-Za-z0-9_$]", "");
            // The query lists "table.column" pairs from INFORMATION_SCHEMA.KEY_COLUMN_USAGE for
            // every foreign key that references the given table. The whole statement is wrapped in
            // single quotes, so string literals inside it use double quotes.
            var result = _genericStoredProcedureRepository.ExecuteAll<string>("sExecuteDynamicQuery", new ProcParameter[]
            {
                new ProcParameter(){ Name = "queryString", Value = "'SELECT CONCAT(TABLE_NAME,\"" + dot + "\" ,COLUMN_NAME) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE Where REFERENCED_TABLE_NAME in(\"" + safeTableName + "\") AND REFERENCED_COLUMN_NAME IS NOT NULL'" }
            });

            _logger.Debug("ReportService.GetRefKeyByTableName method called.");

            return result;
        }

        public IEnumerable<ReportData> GenerateReportData(string sqlQueryWithFilters)
        {
            _logger.Debug("ReportService.GenerateReportData method calling.");

            // The caller's SQL is passed through unchanged, apart from one single quote added on
            // each side, and the rows are mapped onto ReportData. getUserReportGraphDetails also
            // calls this to rebuild each saved graph's data.
            var result = _genericStoredProcedureRepository.ExecuteAll<ReportData>("sExecuteDynamicQuery", new ProcParameter[]
            {
                new ProcParameter(){ Name = "queryString", Value = "'" + sqlQueryWithFilters + "'" }
            });

            _logger.Debug("ReportService.GenerateReportData method called.");

            return result;
        }

        /// <summary>
        /// Creates a graph when GraphId is 0 and updates one when GraphId is positive. A negative
        /// GraphId passes the name checks but enters neither branch, so it returns IsValid false.
        /// The returned Id is the saved graph's GraphId.
        /// </summary>
        public MessageInfo InsertUserReportGraphDetails(GraphInformation reportGraphDetail, string userName)
        {
            _logger.Debug("ReportService.InsertUserReportGraphDetails method calling.");
            var messageInfo = new MessageInfo();
            messageInfo.IsValid = false;

            // Fails when the name is null, empty or whitespace, and returns the validation
            // message. On success, Name holds the trimmed graph name.
            var validateSpaceOrNull = CheckIsNullOrWhiteSpace(reportGraphDetail.GraphName);
            messageInfo.Message = validateSpaceOrNull.Message;

            if (!validateSpaceOrNull.IsValid)
                return messageInfo;

            var graphNameAlreadyExist = true;
            // An update excludes its own GraphId from the duplicate search, so saving a graph
            // under its unchanged name is not a clash.
            if (reportGraphDetail.GraphId > 0)
            {
                graphNameAlreadyExist = ValidateGraphName(validateSpaceOrNull.Name, reportGraphDetail.GraphId);
            }
            else
            {
                graphNameAlreadyExist = ValidateGraphName(validateSpaceOrNull.Name);
            }
            
            if (graphNameAlreadyExist)
            {
                messageInfo.Message = "Graph Name already exists. Please choose correct graph name.";
                _logger.Debug("ReportService.InsertUserReportGraphDetails method called.");
                return messageInfo;
            }
            else
            {
                if (reportGraphDetail.GraphId > 0)
                {
                    // Deleted graphs are not found here. In that case the method returns with
                    // IsValid false, before any write.
                    var reportgraph = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().FirstOrDefault(x => x.GraphId == reportGraphDetail.GraphId && !x.IsDeleted);
                    if (reportgraph == null)
                        return messageInfo;

                    reportgraph.IsPublic = reportGraphDetail.IsPublic;
                    reportgraph.GraphName = reportGraphDetail.GraphName;
                    reportgraph.GraphType = reportGraphDetail.GraphType;                    
                    reportgraph.IsDashboard = reportGraphDetail.IsDashboard;
                    reportgraph.IsPrivate = reportGraphDetail.IsPrivate;
                    reportgraph.GraphXaxis = reportGraphDetail.GraphXaxis;
                    reportgraph.GraphYaxis = reportGraphDetail.GraphYaxisArray;
                    reportgraph.SelectedField = reportGraphDetail.SelectedField;
                    reportgraph.AvailableField = reportGraphDetail.AvailableField;
                    reportgraph.FilterLogicString = reportGraphDetail.FilterLogicString;
                    reportgraph.GraphSourceSqlQueryString = reportGraphDetail.GraphSourceSqlQueryString;
                    // The last character of ViewType and Users is dropped. For example, "3,5," is
                    // stored as "3,5", and an empty or null value is stored as "".
                    reportgraph.SelectedReportView = string.IsNullOrEmpty(reportGraphDetail.ViewType) ? "" : reportGraphDetail.ViewType.Substring(0, reportGraphDetail.ViewType.Length - 1);
                    reportgraph.SelectedUserId = string.IsNullOrEmpty(reportGraphDetail.Users) ? "" : reportGraphDetail.Users.Substring(0, reportGraphDetail.Users.Length - 1); 

                    _unitOfWork.GetRepository<UserReportGraphDetail>().Update(reportgraph);
                    // The graph row is saved before its filters are reconciled.
                    _unitOfWork.Save();

                    // remove old filter and insert new filter
                    var userReportFilterDetails = _unitOfWork.GetRepository<UserReportFilterDetail>().Queryable().Where(y => y.GraphId == reportGraphDetail.GraphId &&  y.IsActive);
                    // Active stored filters whose (ModuleName, FieldName, Operator) triple has no
                    // match among the incoming filters are deactivated, not deleted.
                    userReportFilterDetails.ToList().Where(p =>  !reportGraphDetail.UserReportFilterDetails.Any(p2 => p2.ModuleName == p.ModuleName && p2.FieldName == p.FieldName && p2.Operator == p.Operator)).ToList().ForEach(filter =>
                    {
                        // Re-queries the same row by its triple, so this loop marks each unmatched
                        // active row inactive and saves it.
                        var existingFilter = _unitOfWork.GetRepository<UserReportFilterDetail>().Queryable().Where(y => y.GraphId == reportGraphDetail.GraphId && y.ModuleName == filter.ModuleName && y.FieldName == filter.FieldName && y.Operator == filter.Operator && y.IsActive).FirstOrDefault();
                        existingFilter.IsActive = false;
                        _unitOfWork.GetRepository<UserReportFilterDetail>().Update(existingFilter);
                        _unitOfWork.Save();						
                    });

                    // Each incoming filter either updates the active row with the same triple or
                    // becomes a new active row. Because Operator is part of the match, only Value
                    // and LogicalOperator actually change on a matched row.
                    reportGraphDetail.UserReportFilterDetails.ToList().ForEach(filter =>
                    {
                        var existingFilter = _unitOfWork.GetRepository<UserReportFilterDetail>().Queryable().Where(y => y.GraphId == reportGraphDetail.GraphId && y.ModuleName == filter.ModuleName && y.FieldName == filter.FieldName && y.Operator == filter.Operator && y.IsActive).FirstOrDefault();
                        if (existingFilter != null)
                        {
                            existingFilter.Operator = filter.Operator;
                            existingFilter.Value = filter.Value;
                            existingFilter.LogicalOperator = filter.LogicalOperator;
                            _unitOfWork.GetRepository<UserReportFilterDetail>().Update(existingFilter);
                            _unitOfWork.Save();
                        }
                        else
                        {
                            var reportFilterDetail = _unitOfWork.GetRepository<UserReportFilterDetail>();
                            var newFilter = new UserReportFilterDetail()
                            {
                                GraphId = reportGraphDetail.GraphId,
                                ModuleName = filter.ModuleName,
                                FieldName = filter.FieldName,
                                Operator = filter.Operator,
                                Value = filter.Value,
                                LogicalOperator = filter.LogicalOperator,
                                IsActive = true,
                            };

                            reportFilterDetail.Insert(newFilter);                            
                        }
                        _unitOfWork.Save();
                    });

                    // One Commit follows all the per-row Saves of the update path.
                    _unitOfWork.Commit();

                    messageInfo.IsValid = true;
                    messageInfo.Id = reportGraphDetail.GraphId;
              
                }
                else if(reportGraphDetail.GraphId == 0)
                {
                   
                    var userReportGraphDetails = _unitOfWork.GetRepository<UserReportGraphDetail>();
                    // A userName with no matching, non-deleted user yields 0 through
                    // FirstOrDefault on a long, and the graph is stored with UserId 0.
                    long getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName && !x.IsDeleted).Select(y => y.UserId).FirstOrDefault();

                    // Trims the last character as the update path does, but writes the result back
                    // onto the incoming object before copying it.
                    reportGraphDetail.ViewType = string.IsNullOrEmpty(reportGraphDetail.ViewType) ? "" : reportGraphDetail.ViewType.Substring(0, reportGraphDetail.ViewType.Length - 1);
                    reportGraphDetail.Users = string.IsNullOrEmpty(reportGraphDetail.Users) ? "" : reportGraphDetail.Users.Substring(0, reportGraphDetail.Users.Length - 1);

                    var reportgraph = new UserReportGraphDetail()
                    {
                        UserId = getUserID,
                        GraphName = reportGraphDetail.GraphName,
                        GraphType = reportGraphDetail.GraphType,
                        GraphSourceSqlQueryString = reportGraphDetail.GraphSourceSqlQueryString,                        
                        GraphXaxis = reportGraphDetail.GraphXaxis,
                        GraphYaxis = reportGraphDetail.GraphYaxisArray,
                        IsPublic = reportGraphDetail.IsPublic,
                        IsPrivate = reportGraphDetail.IsPrivate,
                        IsDashboard = reportGraphDetail.IsDashboard,
                        SelectedField = reportGraphDetail.SelectedField,
                        AvailableField = reportGraphDetail.AvailableField,
                        FilterLogicString = reportGraphDetail.FilterLogicString,
                        SelectedReportView = reportGraphDetail.ViewType,
                        SelectedUserId = reportGraphDetail.Users,
                        IsActive = true
                    };

                    userReportGraphDetails.Insert(reportgraph);
                    // Saved before the filter loop, which reads reportgraph.GraphId to link every
                    // new filter row to this graph.
                    _unitOfWork.Save();
                    var userReportFilterDetail = _unitOfWork.GetRepository<UserReportFilterDetail>();
                    reportGraphDetail.UserReportFilterDetails.ToList().ForEach(filter =>
                    {
                        var obj = new UserReportFilterDetail()
                        {
                            GraphId = reportgraph.GraphId,
                            ModuleName = filter.ModuleName,
                            FieldName = filter.FieldName,
                            Operator = filter.Operator,
                            Value = filter.Value,
                            LogicalOperator = filter.LogicalOperator,
                            IsActive = true,

                        };
                        userReportFilterDetail.Insert(obj);
                        _unitOfWork.Save();
                    });

                    _unitOfWork.Commit();
                    messageInfo.IsValid = true;
                    // The new graph's id is read from the inserted entity after Save and Commit.
                    messageInfo.Id = reportgraph.GraphId;
                }
                _logger.Debug("ReportService.InsertUserReportGraphDetails method called.");
                return messageInfo;
            }
        }

         /// <summary>
         /// Used for new graphs. Counts active graphs with exactly this name and reports true on
         /// any match, without looking at IsDeleted.
         /// </summary>
         private bool ValidateGraphName(string graphName)
        {
            _logger.Debug("ReportService.ValidateGraphName method calling.");
            var query = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable();
            var matchedGraphCount = query.Count(x => x.GraphName == graphName && x.IsActive);
            _logger.Debug("ReportService.ValidateGraphName method called.");
            return matchedGraphCount > 0;
        }

        /// <summary>
        /// Used for updates. Matches only active, non-deleted graphs with this name other than the
        /// one being edited.
        /// </summary>
        private bool ValidateGraphName(string graphName, long graphId)
        {
            _logger.Debug("ReportService.ValidateGraphName method calling.");
            var query = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable();
            var matchedGraphCount = query.Count(x => x.GraphName == graphName && x.IsActive && !x.IsDeleted && x.GraphId!= graphId);
            _logger.Debug("ReportService.ValidateGraphName method called.");
            return matchedGraphCount > 0;
        }

        /// <summary>
        /// IsValid starts false and becomes true only for a non-blank name. The message is set only
        /// on failure.
        /// </summary>
        private Validation CheckIsNullOrWhiteSpace(string graphName)
        {
            _logger.Debug("ReportService.CheckIsNullOrWhiteSpace method called.");
            var validation = new Validation();
            validation.IsValid = false;
            if (string.IsNullOrWhiteSpace(graphName))
            {
                validation.Message = "Space or null not allowed.";
                _logger.Debug("ReportService.CheckIsNullOrWhiteSpace method called.");
                return validation;
            }
            else
            {
                validation.IsValid = true;
                validation.Name = graphName.Trim();
                _logger.Debug("ReportService.CheckIsNullOrWhiteSpace method called.");
                return validation;
            }
        }

        /// <summary>
        /// A flagValue of 1 keeps dashboard graphs, 2 public ones and 3 private ones. Any other
        /// value returns all of the user's active, non-deleted graphs.
        /// </summary>
        public IEnumerable<GraphInformation> getUserReportGraphDetails(string userName, int flagValue)
        {
            _logger.Debug("ReportService.getUserReportGraphDetails method calling.");
            // An unknown userName gives a UserId of 0, so only graphs stored with UserId 0 would
            // match.
            long getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName).Select(y => y.UserId).FirstOrDefault();
            var tempQuery = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().Where(x => x.UserId == getUserID && !x.IsDeleted && x.IsActive);
            if(flagValue == 1)
            {
                tempQuery = tempQuery.Where(x => x.IsDashboard);
            }
            else if(flagValue == 2)
            {
                tempQuery = tempQuery.Where(x => x.IsPublic);
            }
            else if(flagValue == 3)
            {
                tempQuery = tempQuery.Where(x => x.IsPrivate);
            }
            var dashboarddata = tempQuery.Select(rf =>
                    new GraphInformation()
                    {
                        GraphId = rf.GraphId,
                        GraphName = rf.GraphName,
                        GraphType = rf.GraphType,
                        GraphSourceSqlQueryString = rf.GraphSourceSqlQueryString,
                        GraphXaxis = rf.GraphXaxis,
                        GraphYaxisArray = rf.GraphYaxis,
                    }).ToList();

            // Each graph's saved SQL runs again through GenerateReportData, one stored-procedure
            // call per graph. A stored y-axis of "a,b" becomes the array ["a","b"], and an empty
            // value becomes null.
            dashboarddata.ForEach(x =>
            {
                x.GraphSource = GenerateReportData(x.GraphSourceSqlQueryString);
                x.GraphYaxis = string.IsNullOrEmpty(x.GraphYaxisArray) ? null : x.GraphYaxisArray.Split(',');
            });
            _logger.Debug("ReportService.getUserReportGraphDetails method called.");
            return dashboarddata;
        }

        /// <summary>
        /// Clears one flag chosen by flagValue, using the same mapping: 1 dashboard, 2 public, 3
        /// private. For any other value, the graph is still updated and committed unchanged and
        /// IsValid is true. IsValid stays false only when no non-deleted graph has this id.
        /// </summary>
        public MessageInfo UnpinGraphFromDashBoard(long graphId, int flagValue)
        {
            _logger.Debug("ReportService.InsertUserReportGraphDetails method calling.");
            var messageInfo = new MessageInfo();
            messageInfo.IsValid = false;
            var reportgraph = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().FirstOrDefault(x => x.GraphId == graphId && !x.IsDeleted);
            if (reportgraph != null)
            {
                if(flagValue == 1)
                {
                    reportgraph.IsDashboard = false;
                }
                else if(flagValue == 2)
                {
                    reportgraph.IsPublic = false;
                }
                else if(flagValue == 3)
                {
                    reportgraph.IsPrivate = false;
                }

                _unitOfWork.GetRepository<UserReportGraphDetail>().Update(reportgraph);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                messageInfo.IsValid = true;
            }
            _logger.Debug("ReportService.InsertUserReportGraphDetails method called.");
            return messageInfo;
        }

        public IEnumerable<GraphInformation> GetAllReportFilters(string userName)
        {
            _logger.Debug("ReportService.GetAllReportFilters method calling.");
            long getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName).Select(y => y.UserId).FirstOrDefault();
            // Inactive graphs are included here and only deleted ones are left out, so a user can
            // still see and reactivate graphs they switched off.
            var reportFilters = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().Where(p => p.UserId == getUserID && !p.IsDeleted);
            var reportFilterResult = reportFilters.Select(rf =>
                    new GraphInformation()
                    {
                        GraphId = rf.GraphId,
                        GraphName = rf.GraphName,
                        GraphType = rf.GraphType,
                        GraphXaxis = rf.GraphXaxis,
                        GraphYaxisArray = rf.GraphYaxis,
                        IsDashboard = rf.IsDashboard,
                        IsDashboardDesc = rf.IsDashboard == true ? "Yes" : "No",
                        IsPublic = rf.IsPublic,
                        IsPublicDesc = rf.IsPublic == true ? "Yes" : "No",
                        IsPrivate = rf.IsPrivate,
                        IsPrivateDesc = rf.IsPrivate == true ? "Yes" : "No",
                        IsActive = rf.IsActive,
                        IsActiveDesc = rf.IsActive == true ? "Active" : "Inactive",
                        SelectedField = rf.SelectedField,
                        AvailableField = rf.AvailableField,                        
                        FilterLogicString = rf.FilterLogicString,
                        ViewType = rf.SelectedReportView,
                        Users = rf.SelectedUserId
                    }).ToList();

            // Filters are loaded separately for each graph after the list is materialized. Each
            // result is a deferred query from GetUserReportFilterDetails.
            reportFilterResult.ForEach(x =>
            {
                x.UserReportFilterDetails = GetUserReportFilterDetails(x.GraphId);
            });
            _logger.Debug("ReportService.GetAllReportFilters method called.");
            return reportFilterResult;
        }

        public IEnumerable<ReportFilterDetail> GetUserReportFilterDetails(long graphId)
        {
            _logger.Debug("ReportService.GetUserReportFilterDetails method calling.");
            // Only active filter rows count, so rows deactivated during a graph update no longer
            // show.
            var reportFilterDetails = _unitOfWork.GetRepository<UserReportFilterDetail>().Queryable().Where(p => p.GraphId == graphId && p.IsActive);
            var reportFilter = reportFilterDetails.Select(p =>
                new ReportFilterDetail
                {
                    ModuleName = p.ModuleName,
                    FieldName = p.FieldName,
                    Operator = p.Operator,
                    Value = p.Value,
                    LogicalOperator = p.LogicalOperator

                });
            _logger.Debug("ReportService.GetUserReportFilterDetails method called.");
            return reportFilter;
        }

        public bool ActiveInactiveReportFilter(long reportGraphId, bool isActive)
        {
            _logger.Debug("ReportService.ActiveInactiveReportFilter method calling.");
            // Matches by id alone, so a graph that is already deleted can still be switched.
            // Returns false only when no row has this id.
            var userReportFilter = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().FirstOrDefault(x => x.GraphId == reportGraphId);
            if (userReportFilter == null)
                return false;
            userReportFilter.IsActive = isActive;
            _unitOfWork.GetRepository<UserReportGraphDetail>().Update(userReportFilter);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ReportService.ActiveInactiveReportFilter method called.");
            return true;
        }

        public bool DeleteReportFilter(long reportGraphId)
        {
            _logger.Debug("ReportService.DeleteReportFilter method calling.");
            // Soft delete: the row stays with IsDeleted set, which hides it from the other lookups
            // here that filter on IsDeleted.
            var userReportFilter = _unitOfWork.GetRepository<UserReportGraphDetail>().Queryable().FirstOrDefault(x => x.GraphId == reportGraphId);
            if (userReportFilter == null)
                return false;
            userReportFilter.IsDeleted = true;
            _unitOfWork.GetRepository<UserReportGraphDetail>().Update(userReportFilter);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ReportService.DeleteReportFilter method called.");
            return true;
        }

        public IEnumerable<ReportFilterValue> GenerateReportFilterValues(string sqlQueryWithFilters)
        {
            _logger.Debug("ReportService.GenerateReportFilterValues method calling.");
            // Works like GenerateReportData, with the same quote wrapping, but maps rows onto
            // ReportFilterValue.
            var result = _genericStoredProcedureRepository.ExecuteAll<ReportFilterValue>("sExecuteDynamicQuery", new ProcParameter[]
            {
                new ProcParameter(){ Name = "queryString", Value = "'" + sqlQueryWithFilters + "'" }
            });

            _logger.Debug("ReportService.GenerateReportFilterValues method called.");
            return result;
        }     



        public IEnumerable<DefaultReport> GetDefaultReportOption()
        {
            _logger.Debug("ReportService.GetDefaultReportOption method calling.");
            // Every UserDefaultReport row is returned with no active or user filter, mapped to id
            // and name and materialized.
            var defaultOption = _unitOfWork.GetRepository<UserDefaultReport>().Queryable();
            var reportModules = defaultOption
            .Select(rf =>
                new DefaultReport()
                {
                    Id = rf.DefaultReportId,
                    Name = rf.DefaultReportName
                })
            .ToList();
            _logger.Debug("ReportService.GetDefaultReportOption method called.");
            return reportModules;
        }
    }
}
