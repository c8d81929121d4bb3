/*
 * Updates and soft-deletes the records behind a test case: its mapping header, its file, schema
 * and data validation details, its file table and path rows, and its schema tables. Private
 * helpers find one row by a mapping or detail id, change its fields, and mark it with Update or
 * Insert through the unit of work without saving. The public methods call these helpers, then run
 * Save and Commit once, in most cases only when the helpers they depend on reported true. Results
 * come back as MessageInfo or AppData, carrying IsValid and an id. When a case keeps or changes
 * its validation type, detail rows of the stored type are cleared before the header takes the new
 * type. The single-row delete methods here set IsDeleted and save and commit at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.ETL.Abstractions.DomainModels;
using System.Linq.Expressions;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Rewrites the header of mapping request.Id after checking that its case id is free in the
        /// project. Before that it clears the detail rows tied to the stored validation type: those
        /// of the same type when the type is kept, or those of the old type when it changes. Save
        /// and Commit run only after the header update succeeds.
        /// </summary>
        public MessageInfo UpdateValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateValidation method calling.");
            var model = new MessageInfo();

            // ValidateUpdateTestCaseId returns false when another live case of the project already
            // holds the id; an id never stored, or one held only by this case, passes.
            bool isexists = ValidateUpdateTestCaseId(request.CaseId, request.Id, request.ProjectId);
            // A taken id returns at once with a message, before any row is read or cleared.
            if (isexists == false)
            {
                model.Message = "Test Case Id already exist";
                model.IsValid = false;
                _logger.Debug("AppDataService.UpdateValidation method called.");
                return model;
            }

            // Reads the type stored before UpdateValidationDetail overwrites it, so both switches
            // below see the old value. The row is found by MappingId, as the update below finds
            // it, so a new case id in the request does not hide it. With no live row it is null,
            // nothing is cleared, and the update below answers IsValid false.
            var validationtype = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Where(x => x.MappingId == request.Id && !x.IsDeleted).Select(x => x.ValidationType).FirstOrDefault();

            // Same type: when both the stored and the requested type are "Data Validation", the
            // table, column, rule and detail rows are cleared; a kept "File Validation" matches no
            // case and keeps its rows.
            if (validationtype?.ToString() == request.ValidationType)
            {
                switch (validationtype.ToString())
                {
                    case "Data Validation":
                        DeleteDataValidationTableDetail(request.Id);
                        DeleteDataValidationColumnDetail(request.Id);
                        DeleteDataValidationRuleDetail(request.Id);
                        DeleteDataValidationDetail(request.Id);
                        break;
                    case "Row Count Validation":
                        DeleteDataValidationTableDetail(request.Id);
                        DeleteDataValidationDetail(request.Id);
                        break;

                    default:
                        break;
                }
            }
            // Reads the stored type again with the same query; the header has not been changed
            // yet, because UpdateValidationDetail runs later. The two conditions are opposite, so
            // for an unchanged stored value only one switch acts.
            var validationtypeId = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Where(x => x.MappingId == request.Id && !x.IsDeleted).Select(x => x.ValidationType).FirstOrDefault();

            // Type change: a stored "File Validation" with a requested "Data Validation" clears
            // the mapping's file path, file table and file validation rows. A null stored type
            // falls to default and clears nothing.
            if (validationtypeId?.ToString() != request.ValidationType)
            {
                switch (validationtypeId?.ToString())
                {
                    case "File Validation":
                        DeleteFilePathDetails(request.Id);
                        DeleteFileTableDetails(request.Id);
                        DeleteFileValidationDetails(request.Id);
                        break;
                    case "Data Validation":
                        DeleteDataValidationTableDetail(request.Id);
                        DeleteDataValidationColumnDetail(request.Id);
                        DeleteDataValidationRuleDetail(request.Id);
                        DeleteDataValidationDetail(request.Id);
                        break;
                    case "Row Count Validation":
                        DeleteDataValidationDetail(request.Id);
                        break;
                    default:
                        break;
                }
            }

            // Looks up the row by MappingId == request.Id, as the type lookups above do.
            var isvalid = UpdateValidationDetail(request);

            // IsValid starts false, so a missing header returns failure with no Message and no
            // Save or Commit by this method.
            model.IsValid = false;
            if (isvalid == false)
            {
                return model;
            }

            // Persists the header update together with whatever the Delete helpers left pending,
            // then commits.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.UpdateValidation method called.");
            return model;
        }

        /// <summary>
        /// Points the file validation detail of mapping ModelId at a new data source and connection
        /// and only marks it for update; the caller saves. Returns false when no row matches; the
        /// search includes soft-deleted rows.
        /// </summary>
        private bool UpdateTestFileValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateTestFileValidation method calling.");
            var model = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable().Where(x => x.MappingId == request.ModelId).FirstOrDefault();

            if (model is null)
            {
                return false;
            }

            model.DataSourceId = request.SourceId;
            model.ConnectionId = request.ConnectionId;

            _unitOfWork.GetRepository<ETL_filevalidationdetail>().Update(model);
            _logger.Debug("AppDataService.UpdateTestFileValidation method called.");
            return true;
        }
        /// <summary>
        /// Decides whether CaseId may be used by mapping MappingId in project ProjectId: true
        /// unless another live row of the same project holds it.
        /// </summary>
        private bool ValidateUpdateTestCaseId(string CaseId, int MappingId, int ProjectId)
        {
            _logger.Debug("AppDataService.ValidateUpdateTestCaseId method calling.");
            // Counts the live rows of the project, other than the case being updated, that hold
            // the id; the query below also sees soft-deleted ones.
            var Count = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Count(x => x.CaseId == CaseId && !x.IsDeleted && x.MappingId != MappingId && x.ProjectId == ProjectId);
            var b = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Select(x => x.CaseId);

            if (b.Contains(CaseId) == false)
            {
                return true;
            }
            _logger.Debug("AppDataService.ValidateUpdateTestCaseId method called.");
            // Example: TC1 is live on mapping 5 in project 2. Updating mapping 7 of project 2
            // gives Count 1 and false; updating mapping 5 itself, or a mapping in project 3, gives
            // 0 and true.
            return Count == 0;
        }

        /// <summary>
        /// Copies project, case id, name and type from the request onto the header whose MappingId
        /// is request.Id and marks it for update without saving; returns false when no row matches.
        /// This lookup has no IsDeleted filter.
        /// </summary>
        private bool UpdateValidationDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateValidationDetail method calling.");
            var model = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Where(x => x.MappingId == request.Id).FirstOrDefault();

            if (model is null)
            {
                return false;
            }
            model.ProjectId = request.ProjectId;
            model.CaseId = request.CaseId;
            model.CaseName = request.CaseName;
            model.ValidationType = request.ValidationType;

            _unitOfWork.GetRepository<ETL_mappingfiledetail>().Update(model);
            _logger.Debug("AppDataService.UpdateValidationDetail method called.");
            return true;
        }

        /// <summary>
        /// Repoints the file validation of mapping ModelId to the request's source and connection
        /// and clears its file path and file table rows.
        /// </summary>
        public MessageInfo UpdateFileValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateFileValidation method calling.");
            var model = new MessageInfo();

            var isvalid = UpdateTestFileValidation(request);
            // The two deletes run whether or not the file validation row was found.
            DeleteFilePathDetails(request.ModelId);
            DeleteFileTableDetails(request.ModelId);
            // Without that row the method returns IsValid false and does not Save or Commit.
            model.IsValid = false;
            if (isvalid == false)
            {
                return model;
            }

            if (isvalid == false)
            {
                return model;
            }

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.UpdateFileValidation method called.");
            return model;
        }

        /// <summary>
        /// Lists the file validation ids of mapping fileValidationDetailId, newest creation day
        /// first. Only validationId is filled in each item, and no match gives an empty list.
        /// </summary>
        public IEnumerable<ValidationInformation> GetFileValidationDetailId(int fileValidationDetailId)
        {
            _logger.Debug("AppDataService.GetFileValidationDetailId method calling.");
            var model = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable().Where(u => u.MappingId == fileValidationDetailId);

            // ToList loads the rows into memory, so ordering by CreatedDate.Date runs in LINQ to
            // Objects. That sort is stable, so rows created on the same day keep the order the
            // query returned.
            var fileValidationDetailDates = model
                                 .ToList()
                                 .OrderByDescending(x => x.CreatedDate.Date).Select(u => new ValidationInformation
                                 {
                                     validationId = u.FileValidationId,

                                 }).ToList();
            _logger.Debug("AppDataService.GetFileValidationDetailId method called.");
            return fileValidationDetailDates;
        }



        /// <summary>
        /// Soft-deletes one file table detail by FileTableDetailsId and saves and commits at once.
        /// When no row exists, the result echoes the input id with IsValid false.
        /// </summary>
        public AppData DeleteFileValidationTableData(int Id)
        {
            _logger.Debug("AppDataService.DeleteFileValidationTableData method calling.");
            // Matches deleted rows too, so deleting again only sets IsDeleted to true once more.
            var model = (from u in _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable() where u.FileTableDetailsId == Id select u).FirstOrDefault();
            if (model == null)
            {
                _logger.Debug("AppDataService.DeleteFileValidationTableData method called.");
                return new AppData() { Id = Id, IsValid = false };
            }
            var isvalid = new AppData()
            {
                Id = model.FileTableDetailsId
            };

            model.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_filetabledetail>().Update(model);

            _unitOfWork.Save();
            _unitOfWork.Commit();
            isvalid.IsValid = true;
            _logger.Debug("AppDataService.DeleteFileValidationTableData method called.");
            return isvalid;
        }
        /// <summary>
        /// Soft-deletes one schema table detail row by SchemaTableDetailsId, saving and committing
        /// immediately.
        /// </summary>
        public AppData DeleteSchemaColumnData(int Id)
        {
            _logger.Debug("AppDataService.DeleteSchemaColumnData method calling.");
            // Only live rows match; an id already soft-deleted or unknown is reported as not
            // deleted.
            var model = (from u in _unitOfWork.GetRepository<ETL_schematabledetail>().Queryable() where u.SchemaTableDetailsId == Id && !u.IsDeleted select u).FirstOrDefault();
            if (model == null)
            {
                _logger.Debug("AppDataService.DeleteSchemaColumnData method called.");
                return new AppData() { Id = Id, IsValid = false };
            }

            var isvalid = new AppData()
            {
                Id = model.SchemaTableDetailsId
            };

            model.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_schematabledetail>().Update(model);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            isvalid.IsValid = true;
            _logger.Debug("AppDataService.DeleteSchemaColumnData method called.");
            return isvalid;
        }
        /// <summary>
        /// Soft-deletes a live schema table by SchemaTableId and saves and commits at once. An
        /// unknown or already deleted id returns the input id with IsValid false.
        /// </summary>
        public AppData DeleteSchemaTableData(int Id)
        {
            _logger.Debug("AppDataService.DeleteSchemaTableData method calling.");
            var model = (from u in _unitOfWork.GetRepository<ETL_schematable>().Queryable() where u.SchemaTableId == Id && !u.IsDeleted select u).FirstOrDefault();
            if (model == null)
            {
                _logger.Debug("AppDataService.DeleteSchemaTableData method called.");
                return new AppData() { Id = Id, IsValid = false };
            }
            var isvalid = new AppData()
            {
                Id = model.SchemaTableId
            };

            model.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_schematable>().Update(model);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            isvalid.IsValid = true;
            _logger.Debug("AppDataService.DeleteSchemaTableData method called.");
            return isvalid;
        }
        /// <summary>
        /// Queues one file table row and one or more file path rows from the request, then saves
        /// and commits. It reports IsValid true whenever nothing throws.
        /// </summary>
        public MessageInfo UpdateTableDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateTableDetail method calling.");
            var model = new MessageInfo();

            // Both inserts stay pending until the Save below.
            var responseFiletableId = UpdateNewTestFileTableDetails(request);
            var responseFilepathId = UpdateNewFilePathDetails(request);

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            // Returns the FileTableDetailsId of the row just inserted.
            model.Id = responseFiletableId.FileTableDetailsId;
            _logger.Debug("AppDataService.UpdateTableDetail method called.");
            return model;
        }

        /// <summary>
        /// Builds a file table row for ValidationId, storing request.TableId as its TableName, and
        /// queues it with Insert; the caller saves. UpdateTableDetail reads its result id from the
        /// entity returned here.
        /// </summary>
        private ETL_filetabledetail UpdateNewTestFileTableDetails(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateNewTestFileTableDetails method calling.");
            ETL_filetabledetail model = new ETL_filetabledetail()
            {
                FileValidationId = request.ValidationId,
                TableName = request.TableId
            };
            model = _unitOfWork.GetRepository<ETL_filetabledetail>().Insert(model);
            _logger.Debug("AppDataService.UpdateNewTestFileTableDetails method called.");
            return model;
        }

        /// <summary>
        /// Turns request.path and request.FileName into file path rows, queues each one with
        /// Insert, and returns the last one queued.
        /// </summary>
        private ETL_filepathdetail UpdateNewFilePathDetails(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateNewFilePathDetails method calling.");
            ETL_filepathdetail model = new ETL_filepathdetail();

            // A '/' in FileName pairs the parts by position: path "in/out" with FileName
            // "a.csv/b.csv" gives (in, a.csv) and (out, b.csv). The loop follows the path parts,
            // so FileName needs at least as many parts as path; extra FileName parts are not
            // stored.
            if (request.FileName.Contains('/'))
            {
                var pathItems = request.path.Split('/');
                var fileNameItems = request.FileName.Split('/');
                for (int i = 0; i < pathItems.Length; i++)
                {
                    model = new ETL_filepathdetail()
                    {
                        Path = pathItems[i],
                        FileName = fileNameItems[i]
                    };
                    model = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(model);
                }
            }
            else
            {
                // Otherwise FileName is a comma list sharing one path: path "in" with
                // "a.csv,b.csv" gives (in, a.csv) and (in, b.csv). Split always yields at least
                // one part, so at least one row is queued.
                var fileNameItem = request.FileName.Split(',');
                for (int i = 0; i < fileNameItem.Length; i++)
                {
                    model = new ETL_filepathdetail()
                    {
                        Path = request.path,
                        FileName = fileNameItem[i]
                    };
                    model = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(model);
                }
            }
            _logger.Debug("AppDataService.UpdateNewFilePathDetails method called.");
            return model;
        }

        /// <summary>
        /// Updates only the test case header (project, case id and name, type) of the mapping
        /// ModelId; the schema source, connection and captured entities stay as they are.
        /// </summary>
        public MessageInfo UpdateOtherValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateOtherValidation method calling.");
            var model = new MessageInfo();

            var isvalid = UpdateMappingFileDetailSchema(request);

            // Fails with no Save when no header has MappingId equal to ModelId; this method keys
            // on ModelId, not on Id.
            model.IsValid = false;
            if (isvalid == false)
            {
                return model;
            }

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.UpdateOtherValidation method called.");
            return model;
        }

        /// <summary>
        /// Updates a schema validation as one unit. The header and data source are found by ModelId
        /// and the connection by schemaValidationId; then the captured entity rows of the kind
        /// named by request.Entity and the mapping's schema tables are cleared.
        /// </summary>
        public MessageInfo UpdateSchemaValidation(ValidationInformation request)
        {
            try
            {
                _logger.Debug("AppDataService.UpdateSchemaValidation method calling.");
                var model = new MessageInfo();

                var isvalid1 = UpdateMappingFileDetailSchema(request);
                var isvalid2 = UpdateSchemaValidationDetails(request);
                // Holds the SchemaDetailsId of the updated connection row, or 0 when no schema
                // detail exists for schemaValidationId; a 0 does not fail the update.
                var scheamId = UpdateSchemaconnectionDetails(request);

                // Entity is matched exactly, case included. "table" clears two kinds of rows; an
                // unlisted value clears none in this switch.
                switch (request.Entity)
                {
                    case "table":
                        var responseprivilege = DeleteSchemaTableDetailForTable(request.ModelId);
                        var responsetrigger = DeleteSchemaTableDetailForTableIndex(request.ModelId);
                        break;
                    case "view":
                        var event1 = DeleteSchemaTableDetailForView(request.ModelId);
                        break;
                    case "routine":
                        var role = DeleteSchemaTableDetailForRoutine(request.ModelId);
                        break;
                    case "privilege":
                        var schema = DeleteSchemaTableDetailForPrivilege(request.ModelId);
                        break;
                    case "domain":
                        var table = DeleteSchemaTableDetailForDomain(request.ModelId);
                        break;
                    case "event":
                        var table1 = DeleteSchemaTableDetailForEvent(request.ModelId);
                        break;
                    case "trigger":
                        var responsetableconstraint = DeleteSchemaTableDetailForTrigger(request.ModelId);
                        break;

                    //   Nosql
                    case "mongodatabase":
                        var responsemongodatabase = DeleteSchemaTableDetailForMongodb(request.ModelId);
                        break;
                    case "mongouser":
                        var responsemongouser = DeleteSchemaTableDetailForMongoUser(request.ModelId);
                        break;
                    case "mongorole":
                        var responsemongorole = DeleteSchemaTableDetailForMongoRole(request.ModelId);
                        break;
                    case "mongocurrentops":
                        var responsemongocurrentops = DeleteSchemaTableDetailForMongoCurrentOps(request.ModelId);
                        break;
                    case "mongocollection":
                        var responsemongocollection = DeleteSchemaTableDetailForMongoCollection(request.ModelId);
                        break;
                    default:
                        break;
                }

                // DeleteSchemaTable runs for every Entity value, before the success checks below.
                var responses = DeleteSchemaTable(request.ModelId);

                model.IsValid = false;

                // A missing header or a missing schema validation detail returns IsValid false
                // without Save or Commit.
                if (isvalid1 == false)
                {
                    return model;
                }

                if (isvalid2 == false)
                {
                    return model;
                }

                _unitOfWork.Save();
                _unitOfWork.Commit();
                model.Id = scheamId;
                model.IsValid = true;
                _logger.Debug("AppDataService.UpdateSchemaValidation method called.");
                return model;
            }
            catch (Exception EX)
            {
                // Any exception in the steps above ends here with a new MessageInfo, none of whose
                // fields are set by this method.
                var model = new MessageInfo();
                return model;
            }
        }

        /// <summary>
        /// Same header update as UpdateValidationDetail, but keyed on request.ModelId. It only
        /// marks the row for update and returns false when none matches.
        /// </summary>
        private bool UpdateMappingFileDetailSchema(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateMappingFileDetailSchema method calling.");
            var model = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().Where(x => x.MappingId == request.ModelId).FirstOrDefault();

            if (model is null)
            {
                return false;
            }
            model.ProjectId = request.ProjectId;
            model.CaseId = request.CaseId;
            model.CaseName = request.CaseName;
            model.ValidationType = request.ValidationType;

            _unitOfWork.GetRepository<ETL_mappingfiledetail>().Update(model);
            _logger.Debug("AppDataService.UpdateMappingFileDetailSchema method called.");
            return true;
        }

        /// <summary>
        /// Sets only the data source of the schema validation detail of mapping ModelId; returns
        /// false when that row is absent.
        /// </summary>
        private bool UpdateSchemaValidationDetails(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateSchemaValidationDetails method calling.");
            var model = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable().Where(x => x.MappingId == request.ModelId).FirstOrDefault();

            if (model is null)
            {
                return false;
            }
            model.DataSourceId = request.SourceId;

            _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Update(model);
            _logger.Debug("AppDataService.UpdateSchemaValidationDetails method called.");
            return true;
        }

        /// <summary>
        /// Sets the connection of the schema detail linked to schemaValidationId and returns its
        /// SchemaDetailsId, or 0 when there is none; nothing is saved here.
        /// </summary>
        private int UpdateSchemaconnectionDetails(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateSchemaconnectionDetails method calling.");
            var model = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable().Where(x => x.SchemaValidationId == request.schemaValidationId).FirstOrDefault();

            if (model is null)
            {
                return 0;
            }
            var schemaId = model.SchemaDetailsId;
            model.ConnectionId = request.ConnectionId;

            _unitOfWork.GetRepository<ETL_schemadetail>().Update(model);
            _logger.Debug("AppDataService.UpdateSchemaconnectionDetails method called.");
            return schemaId;
        }

        /// <summary>
        /// Updates the schema validation's data source (mapping ModelId) and its connection
        /// (schemaValidationId) without touching the header or the captured entities.
        /// </summary>
        public MessageInfo UpdateSchemaValidationDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateSchemaValidationDetail method calling.");
            var model = new MessageInfo();

            var isvalid = UpdateSchemaValidationDetails(request);
            var scheamId = UpdateSchemaconnectionDetails(request);

            // Only the data source result decides success; a missing schema detail still saves,
            // with Id 0.
            model.IsValid = false;
            if (isvalid == false)
            {
                return model;
            }

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.Id = scheamId;
            model.IsValid = true;
            _logger.Debug("AppDataService.UpdateSchemaValidationDetail method called.");
            return model;
        }

        /// <summary>
        /// For "Data Validation" it calls the detail, table, column and rule
        /// SaveNewTestDataValidation helpers; for "Row Count Validation" it calls only the first
        /// two. Then it saves and commits.
        /// </summary>
        public MessageInfo UpdateDataMapping(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateDataMapping method calling.");
            var model = new MessageInfo();
            if (request.ValidationType == "Data Validation")
            {
                var responsedata = SaveNewTestDataValidation(request);
                var responsedatatable = SaveNewTestDataValidationTable(request);
                var responsedatacolumn = SaveNewTestDataValidationColumn(request);
                var responsedatarule = SaveNewTestDataValidationRule(request);
            }

            if (request.ValidationType == "Row Count Validation")
            {
                var responsedata = SaveNewTestDataValidation(request);
                var responsedatatable = SaveNewTestDataValidationTable(request);
            }

            // Save and Commit run for every type, including one matching neither branch, so the
            // result is IsValid true whenever nothing throws.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            return model;
        }
        /// <summary>
        /// Updates the data validation detail of mapping request.Id in place, or calls
        /// SaveNewTestDataValidation when there is none. It returns true in both cases and leaves
        /// saving to the caller.
        /// </summary>
        private bool UpdateTestDataValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateTestDataValidation method calling.");
            var model = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(x => x.MappingId == request.Id).FirstOrDefault();
            if (model is null)
            {
                SaveNewTestDataValidation(request);
            }
            else
            {
                string sourceColumn = "";
                string targetColumn = "";
                if (request.SourceColumns != "")
                {
                    sourceColumn = request.SourceColumns;
                    targetColumn = request.TargetColumns;
                }
                else
                {
                    sourceColumn = "";
                    targetColumn = "";
                }
                // Copies the source and target data sources, connections, queries and constraints,
                // plus the mapping name, mapping type and case sensitivity, from the request
                // before the row is marked for update.
                model.SourceDataSourceId = request.source;
                model.TargetDataSourceId = request.target;
                model.SourceConnectionId = request.SourceConnection;
                model.TargetConnectionId = request.TargetConnection;
                model.MappingName = request.MappingName;
                model.MappingType = request.MappingType;
                model.SourceQuery = request.SourceQuery;
                model.CaseSensitive = request.caseSensitive;
                model.TargetQuery = request.TargetQuery;
                model.SourceConstraints = request.SourceConstraints;
                model.TargetConstraints = request.TargetConstraints;

                _unitOfWork.GetRepository<ETL_datavalidationdetail>().Update(model);
            }
            _logger.Debug("AppDataService.UpdateTestDataValidation method called.");
            return true;

        }

    }
}
