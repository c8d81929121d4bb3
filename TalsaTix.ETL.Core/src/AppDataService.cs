/*
 * Reads and writes the ETL configuration tables through one unit of work. Most lookups filter a
 * repository, or join two, to rows not flagged IsDeleted, then project them into small domain
 * models: data sources, flat-file connections, file tables and file columns. Two lookups instead
 * return at most one item, taken from the row with the highest MappingId. CreateValidation is the
 * write path shown here. It either updates an existing validation, or rejects a case id already
 * live in the project and otherwise queues a new mapping row. It then adds a file validation row
 * and saves and commits both through the same unit of work.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Source of every repository obtained via GetRepository below, and owner of the Save and
        /// Commit calls that persist CreateValidation's inserts.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly ILdapAuthenticationService _authService;
        private readonly IEncryptionService _encryptionService;
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;
        private readonly ICommon _commonService;
        public AppDataService(IUnitOfWork unitOfWork,
            ILogger logger,
            ILdapAuthenticationService authService,
            IEncryptionService encryptionService,
            IGenericStoredProcRepository genericStoredProcedureRepository,
            ICommon common)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _authService = authService;
            _encryptionService = encryptionService;
            _genericStoredProcedureRepository = genericStoredProcedureRepository;
            _commonService = common;
        }
        public IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTablesId(int value)
        {
            _logger.Debug("AppDataService.GetFlatFileTables method calling.");
            // Rows are read with ToList before the projection, so the mapping runs in memory; each
            // returned item carries the file connection's own Id in ConnectionId, not the
            // connection id passed in.
            var datasources = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable().Where(x => !x.IsDeleted && x.ConnectionId == value);
            List<ConnectionFlatFilesInformation> result = datasources.ToList().Select(u => new ConnectionFlatFilesInformation()
            {
                ConnectionId = u.Id
            }).ToList();
            _logger.Debug("AppDataService.GetFlatFileTables method called.");
            return result;
        }

        public IEnumerable<ConnectionFlatFilesInformation> GetColumnName(string tableName)
        {
            _logger.Debug("AppDataService.GetColumnName method calling.");
            // Matches the table name exactly; the same name under several file connections yields
            // one item per detail row, each with its FileConnectionDetailsId.
            var datasources = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable().Where(x => !x.IsDeleted && x.TableName == tableName);
            List<ConnectionFlatFilesInformation> result = datasources.ToList().Select(u => new ConnectionFlatFilesInformation()
            {
                ConnectionId = u.FileConnectionDetailsId,
                TableName = u.TableName
            }).ToList();
            _logger.Debug("AppDataService.GetColumnName method called.");
            return result;
        }
        public IEnumerable<ConnectionFlatFilesInformation> GetColumnNameForFlatFile(int fileConnectionDetailId)
        {
            _logger.Debug("AppDataService.GetColumnNameForFlatFile method calling.");
            // ConnectionId is reused here to hold the column row's FileColumnsDetailsId, so
            // callers must read it as a column id.
            var datasources = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable().Where(x => !x.IsDeleted && x.FileConnectionDetailsId == fileConnectionDetailId);
            List<ConnectionFlatFilesInformation> result = datasources.ToList().Select(u => new ConnectionFlatFilesInformation()
            {
                ConnectionId = u.FileColumnsDetailsId,
                ColumnNames = u.ColumnName
            }).ToList();
            _logger.Debug("AppDataService.GetColumnNameForFlatFile method called.");
            return result;
        }

        public IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTables(int value)
        {
            _logger.Debug("AppDataService.GetFlatFileTables method calling.");
            // Only TableName is filled; the detail ids are not returned, so callers needing them
            // use GetFileTable instead.
            var datasources = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable().Where(x => !x.IsDeleted && x.FileConnectionId == value);
            List<ConnectionFlatFilesInformation> result = datasources.ToList().Select(u => new ConnectionFlatFilesInformation()
            {
                TableName = u.TableName
            }).ToList();
            _logger.Debug("AppDataService.GetFlatFileTables method called.");
            return result;
        }
        public IEnumerable<DataValidationFormDetail> GetTableDataId()
        {
            _logger.Debug("AppDataService.GetTableDataId method calling.");
            var DtValidation = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();
            // No IsDeleted filter applies; the table is ordered in memory and Take(1) leaves a
            // list of zero or one item, e.g. MappingIds 3 and 7 give a single TestDataId of 7, and
            // an empty table gives an empty list.
            List<DataValidationFormDetail> result = DtValidation.ToList().OrderByDescending(x => x.MappingId).Take(1).Select(u => new DataValidationFormDetail()
            {
                TestDataId = u.MappingId
            }).ToList();
            _logger.Debug("AppDataService.GetTableDataId method called.");
            return result;
        }

        public IEnumerable<ValidationInformation> GetValidationId()
        {
            _logger.Debug("AppDataService.GetValidationId method calling.");
            var DtValidation = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable();
            // Picks the row with the highest MappingId but returns its FileValidationId, e.g. rows
            // (MappingId 3, FileValidationId 10) and (MappingId 7, FileValidationId 12) yield
            // validationId 12.
            List<ValidationInformation> result = DtValidation.ToList().OrderByDescending(x => x.MappingId).Take(1).Select(u => new ValidationInformation()
            {
                validationId = u.FileValidationId
            }).ToList();
            _logger.Debug("AppDataService.GetValidationId method called.");
            return result;
        }
        public IEnumerable<AppData> GetSourceConnection()
        {
            _logger.Debug("AppDataService.GetSourceConnection method calling.");
            // Only Upstream sources that have a Path qualify; unlike GetSourceOfSchema, the
            // projection here is part of the query itself.
            var DtValidation = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(x => !x.IsDeleted && x.Environment == "Upstream" && x.Path != null);
            var result = DtValidation.Select(c => new AppData
            {
                SourceName = c.sourceName,
                SourceId = c.SourceId
            }).ToList();
            _logger.Debug("AppDataService.GetSourceConnection method called.");
            return result;
        }
        public IEnumerable<AppData> SourceChange(int sourceId)
        {
            _logger.Debug("AppDataService.SourceChange method calling.");
            // Only non-deleted FlatFile connections of the source are kept.
            var dtConnection = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.SourceID == sourceId && !x.IsDeleted && x.DataSource == "FlatFile");
            var dtDataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(x => !x.IsDeleted && x.SourceId == sourceId);
            // The inner join drops every connection if the source row itself is deleted or
            // missing, and adds the source's share location and file server to each connection
            // that remains.
            var dtJoin = dtConnection.Join(dtDataSource, c => c.SourceID, p => p.SourceId, (c, p) => new AppData()
            {
                ConnectionName = c.ConnectionName,
                ConnectionId = c.ConnectionId,
                sharedLocation = p.ShareLocation,
                fileServer = p.FileServer
            });
            _logger.Debug("AppDataService.SourceChange method called.");
            return dtJoin.ToList();
        }
        public IEnumerable<FlatFileInformation> GetFileStructure(int connectionId)
        {
            _logger.Debug("AppDataService.GetFileStructure method calling.");
            var dtFileConnection = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable().Where(x => x.ConnectionId == connectionId && !x.IsDeleted);
            var dtConnection = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.ConnectionId == connectionId && !x.IsDeleted);
            // Both sides are filtered to the same connectionId, so the join pairs each live file
            // connection with its connection to supply the connection name.
            var dtjoin = dtFileConnection.Join(dtConnection, c => c.ConnectionId, p => p.ConnectionId, (c, p) => new FlatFileInformation()
            {
                connectionName = p.ConnectionName,
                fileConnectionId = c.Id
            });
            _logger.Debug("AppDataService.GetFileStructure method called.");
            return dtjoin.ToList();
        }
        public IEnumerable<FlatFileInformation> GetFileTable(int connectionId)
        {
            _logger.Debug("AppDataService.GetFileTable method calling.");
            // The argument is compared with each detail row's FileConnectionId; an unknown value
            // simply yields an empty list.
            var dtFileConnection = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable().Where(x => x.FileConnectionId == connectionId && !x.IsDeleted);
            var dtconnectiondetail = dtFileConnection.Select(c => new FlatFileInformation
            {
                Id = c.FileConnectionDetailsId,
                TableName = c.TableName,
                Path = c.Path
            });
            _logger.Debug("AppDataService.GetFileTable method called.");
            return dtconnectiondetail.ToList();
        }
        public IEnumerable<AppData> GetSourceOfSchema()
        {
            _logger.Debug("AppDataService.GetSourceOfSchema method calling.");
            // Returns every live data source regardless of environment or path.
            var dtDataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(x => !x.IsDeleted);
            var result = dtDataSource.Select(c => new AppData
            {
                SourceName = c.sourceName,
                SourceId = c.SourceId
            }).ToList();
            _logger.Debug("AppDataService.GetSourceOfSchema method called.");
            return result;
        }

        public MessageInfo CreateValidation(TalsaTix.ETL.Abstractions.DomainModels.ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateValidation method calling.");
            var rtnMessage = new MessageInfo();
            ETL_mappingfiledetail etl_mappingfiledetail;
            ETL_filevalidationdetail result;
            // A non-zero ModelId means an existing validation; that branch skips the duplicate
            // check and creates no mapping row.
            if (request.ModelId != 0)
            {
                var isUpdate = UpdateValidationDetail(request);
            }
            else
            {
                // A duplicate case id returns IsValid false before anything is queued, so no Save
                // or Commit runs and nothing needs undoing.
                var isCaseIdExist = ValidateTestCaseId(request.CaseId, request.ProjectId);
                if (isCaseIdExist)
                {
                    rtnMessage.Message = "Test Case Id already exist";
                    rtnMessage.IsValid = false;
                    _logger.Debug("ConnectionService.CreateValidation method called.");
                    return rtnMessage;
                }
                // SaveNewValidation only queues the insert; it is persisted by the Save below.
                etl_mappingfiledetail = SaveNewValidation(request);
            }
            // Runs for both new and existing validations, so each call adds a file validation row.
            result = SaveNewTestFileValidation(request);
            // Save is called before Commit, so the queued inserts go out within the same unit of
            // work before it is committed.
            _unitOfWork.Save();

            _unitOfWork.Commit();
            rtnMessage.IsValid = true;
            // Message carries the highest FileTableDetailsId as text, not a status string, on
            // success; empty while no file table row exists yet (the first file test case).
            rtnMessage.Message = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable().Max(x => (int?)x.FileTableDetailsId).ToString();
            // Id of the file validation row just saved.
            rtnMessage.Id = result.FileValidationId;
            _logger.Debug("AppDataService.CreateValidation method called.");
            return rtnMessage;
        }

        /// <summary>
        /// Returns true when a live mapping row with the same CaseId exists in the same project.
        /// </summary>
        private bool ValidateTestCaseId(string CaseId, int ProjectId)
        {
            _logger.Debug("AppDataService.ValidateTestCaseId method calling.");
            var validation = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable();
            // Deleted rows and other projects are ignored, e.g. case "TC1" live in project 2 does
            // not block "TC1" in project 3.
            var TestCaseIdCount = validation.Count(x => x.CaseId == CaseId && !x.IsDeleted && x.ProjectId == ProjectId);
            _logger.Debug("AppDataService.ValidateTestCaseId method called.");
            return TestCaseIdCount > 0 ? true : false;
        }

        /// <summary>
        /// Builds a mapping row from four request fields and hands it to the repository without
        /// saving.
        /// </summary>
        private ETL_mappingfiledetail SaveNewValidation(TalsaTix.ETL.Abstractions.DomainModels.ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewValidation method calling.");
            var validationInfo = new ETL_mappingfiledetail
            {
                ProjectId = request.ProjectId,
                ValidationType = request.ValidationType,
                CaseId = request.CaseId,
                CaseName = request.CaseName,
            };
            // The local is replaced by what Insert returns, so the caller gets the repository's
            // instance of the row.
            validationInfo = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Insert(validationInfo);
            _logger.Debug("AppDataService.SaveNewValidation method called.");
            return validationInfo;
        }
    }
}
