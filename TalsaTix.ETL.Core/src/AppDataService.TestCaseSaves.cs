/*
 * Persists ETL test-case configuration (schema, row-count, data and file validations) and lists
 * MongoDB collections for stored connections. Each public Create/Saving/Path method builds
 * entities through private Save helpers, which call the repository Insert on the shared
 * _unitOfWork and return the inserted entity without saving. The public method then calls
 * _unitOfWork.Save() and Commit() once, and reads any returned Id from an inserted entity or a
 * query after the commit. The Mongo methods resolve connection records through _commonService,
 * query each database and return one string array per connection, with a fixed message array
 * standing in for errors.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
#pragma warning disable
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Creates or extends a schema validation and returns its schema detail Id. A non-zero
        /// ModelId takes the UpdateValidationDetail path and skips the duplicate check. With
        /// ModelId 0, CaseId must not already exist for ProjectId, or the method returns IsValid
        /// false. Otherwise SaveNewValidation inserts a new mapping. Both paths then insert one
        /// schema validation detail and one schema connection detail, and everything is committed
        /// in one Save/Commit.
        /// </summary>
        public MessageInfo CreateSchemaValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateSchemaValidation method calling.");

            MessageInfo messageInfo = new MessageInfo();

            if (request.ModelId != 0)
            {
                bool updatedata = UpdateValidationDetail(request);
            }
            else
            {
                //Get test case Id record In-DB.
                bool testCaseId = ValidateTestCaseId(request.CaseId, request.ProjectId);
                // On a duplicate the method returns before any Insert, Save or Commit here, so
                // messageInfo.Id keeps its default value.
                if (testCaseId == true)
                {
                    messageInfo.Message = "Test Case Id already exist";
                    messageInfo.IsValid = false;
                    _logger.Debug("ConnectionService.CreateSchemaValidation method called.");
                    return messageInfo;
                }
                //Save new record.
                ETL_mappingfiledetail newValidation = SaveNewValidation(request);
            }

            //Create schema validation details.
            ETL_schemavalidationdetail newSchemaValidationDetails = SaveNewSchemaValidationDetails(request);

            //Create schema connection detail.
            ETL_schemadetail newtestDataSchemaConnection = SaveNewSchemaConnectionDetail(request);

            //Commit db
            _unitOfWork.Save();
            // Save runs before Commit. Together they cover every entity inserted above, so the
            // inserts either land together or the exception escapes before IsValid is set.
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            // The returned Id is the SchemaDetailsId read back from the entity inserted by this
            // request after the commit.
            messageInfo.Id = newtestDataSchemaConnection.SchemaDetailsId;

            _logger.Debug("AppDataService.CreateSchemaValidation method called.");

            return messageInfo;
        }

        /// <summary>
        /// Save New Schema Validation method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_schemavalidationdetail SaveNewSchemaValidationDetails(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaValidationDetails method calling.");

            // This initial instance is always replaced by one of the two branches below before
            // Insert.
            ETL_schemavalidationdetail newSchemaValidationDetail = new ETL_schemavalidationdetail();

            // A non-zero ModelId ties the detail to that existing mapping through MappingId. With
            // ModelId 0 only DataSourceId is set, and MappingId keeps its default.
            if (request.ModelId != 0)
            {
                newSchemaValidationDetail = new ETL_schemavalidationdetail
                {
                    MappingId = request.ModelId,
                    DataSourceId = request.SourceId,


                };

            }
            else
            {
                newSchemaValidationDetail = new ETL_schemavalidationdetail
                {
                    DataSourceId = request.SourceId,
                };
            }

            // The entity returned by Insert replaces the local one, and that returned instance is
            // what the caller holds.
            newSchemaValidationDetail = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Insert(newSchemaValidationDetail);

            _logger.Debug("AppDataService.SaveNewSchemaValidationDetails method called.");

            return newSchemaValidationDetail;
        }

        /// <summary>
        /// Save New Schema Connection Detail method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_schemadetail SaveNewSchemaConnectionDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaConnectionDetail method calling.");

            // Only ConnectionId comes from the request. CreateSchemaValidation reads
            // SchemaDetailsId from the returned instance after the commit.
            ETL_schemadetail newAppData = new ETL_schemadetail
            {
                ConnectionId = request.ConnectionId,


            };

            newAppData = _unitOfWork.GetRepository<ETL_schemadetail>().Insert(newAppData);

            _logger.Debug("AppDataService.SaveNewSchemaConnectionDetail method called.");

            return newAppData;
        }

        /// <summary>
        /// Create Row Validation  method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MessageInfo CreateRowValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateRowValidation method calling.");

            // Unlike CreateSchemaValidation, this always runs the duplicate check and has no path
            // for a non-zero ModelId. Only the mapping row from SaveNewValidation is inserted.
            MessageInfo messageInfo = new MessageInfo();
            //Get test case Id record In-DB.
            bool testCaseId = ValidateTestCaseId(request.CaseId, request.ProjectId);
            // A duplicate CaseId for the project returns IsValid false before SaveNewValidation,
            // Save or Commit run.
            if (testCaseId == true)
            {
                messageInfo.Message = "Test Case Id already exist";
                messageInfo.IsValid = false;
                _logger.Debug("ConnectionService.CreateRowValidation method called.");
                return messageInfo;
            }

            //Save new record.
            ETL_mappingfiledetail newValidation = SaveNewValidation(request);
            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            // The returned Id is the MappingId read back from the entity inserted by this request
            // after the commit.
            messageInfo.Id = newValidation.MappingId;

            _logger.Debug("AppDataService.CreateRowValidation method called.");

            return messageInfo;
        }

        /// <summary>
        /// Save New TestData Validation method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_datavalidationdetail SaveNewTestDataValidation(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewTestDataValidation method calling.");

            string SourceColumns = "";
            string TargetColumns = "";
            if (request.SourceColumns != "")
            {
                SourceColumns = request.SourceColumns;
                TargetColumns = request.TargetColumns;
            }
            else
            {
                SourceColumns = "";
                TargetColumns = "";
            }

            // Copies the mapping and query settings from the request. MappingId takes request.Id,
            // the data source ids take source and target, and the connection ids take
            // SourceConnection and TargetConnection. The entity is only inserted here; callers
            // commit it.
            ETL_datavalidationdetail newAppData = new ETL_datavalidationdetail
            {
                MappingId = request.Id,
                SourceDataSourceId = request.source,
                TargetDataSourceId = request.target,
                SourceConnectionId = request.SourceConnection,
                TargetConnectionId = request.TargetConnection,
                MappingName = request.MappingName,
                MappingType = request.MappingType,
                SourceQuery = request.SourceQuery,
                CaseSensitive = request.caseSensitive,
                TargetQuery = request.TargetQuery,
                SourceConstraints = request.SourceConstraints,
                TargetConstraints = request.TargetConstraints,
                IsSelected = request.IsSelected
            };

            newAppData = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Insert(newAppData);

            _logger.Debug("AppDataService.SaveNewTestDataValidation method called.");

            return newAppData;
        }

        /// <summary>
        /// Save New TestData Validation Table method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_datavalidationtabledetail SaveNewTestDataValidationTable(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewTestDataValidationTable method calling.");

            // This empty instance is returned unchanged only when every comma piece is empty, in
            // which case no table row is inserted.
            ETL_datavalidationtabledetail newAppData = new ETL_datavalidationtabledetail();



            // Only one side is ever split, and the source is checked first, so when both names
            // contain commas the target string is stored whole on each row. Example:
            // SourceTableName "A,B," with TargetTableName "T" splits into "A", "B" and "". That
            // gives rows (A,T) and (B,T), and the empty piece is skipped. Contains is called on
            // each name it reaches, so those names must be non-null.
            if (request.SourceTableName.Contains(','))
            {
                string[] SourceTableName = request.SourceTableName.Split(',');
                for (int i = 0; i < SourceTableName.Length; i++)
                {
                    if (SourceTableName[i] != "")
                    {
                        newAppData = new ETL_datavalidationtabledetail
                        {
                            SourceTableName = SourceTableName[i],
                            TargetTableName = request.TargetTableName
                        };
                        newAppData = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Insert(newAppData);
                    }
                }
            }



            else if (request.TargetTableName.Contains(','))
            {
                // Mirrors the source branch. Source "A" with target "T1,T2" gives rows (A,T1) and
                // (A,T2), and empty pieces such as a trailing comma are skipped.
                string[] TargetTableName = request.TargetTableName.Split(',');
                for (int i = 0; i < TargetTableName.Length; i++)
                {
                    if (TargetTableName[i] != "")
                    {
                        newAppData = new ETL_datavalidationtabledetail
                        {
                            SourceTableName = request.SourceTableName,
                            TargetTableName = TargetTableName[i]
                        };
                        newAppData = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Insert(newAppData);
                    }
                }
            }


            else
            {
                // With no comma on either side exactly one row is inserted, even if a name is
                // empty.
                newAppData = new ETL_datavalidationtabledetail
                {
                    SourceTableName = request.SourceTableName,
                    TargetTableName = request.TargetTableName
                };
                newAppData = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Insert(newAppData);
            }





            _logger.Debug("AppDataService.SaveNewTestDataValidationTable method called.");
            // Only the last inserted row is returned. Earlier rows from the loops are still
            // inserted and committed by the caller.
            return newAppData;
        }

        /// <summary>
        /// Save New TestData Validation Column method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_datavalidationcolumndetail SaveNewTestDataValidationColumn(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewTestDataValidationColumn method calling.");

            // Returned unchanged when Column_name has no entries or no entry holds a complete
            // pair. Column_name itself must be non-null because its Length is read.
            ETL_datavalidationcolumndetail newAppData = new ETL_datavalidationcolumndetail();
            for (int i = 0; i < request.Column_name.Length; i++)
            {
                // Each entry yields at most one row. The Source_Column/Target_Column pair is used
                // when both are non-null; otherwise the source/target pair is used when both are
                // non-null, and an entry with neither full pair is skipped. Example: Source_Column
                // "id" with Target_Column null, plus source "a" and target "b", inserts (a,b).
                if (request.Column_name[i].Source_Column != null && request.Column_name[i].Target_Column != null)
                {
                    newAppData = new ETL_datavalidationcolumndetail
                    {
                        SourceColumn = request.Column_name[i].Source_Column,
                        TargetColumn = request.Column_name[i].Target_Column
                    };
                    newAppData = _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Insert(newAppData);
                }
                else if (request.Column_name[i].source != null && request.Column_name[i].target != null)
                {
                    newAppData = new ETL_datavalidationcolumndetail
                    {
                        SourceColumn = request.Column_name[i].source,
                        TargetColumn = request.Column_name[i].target
                    };
                    newAppData = _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Insert(newAppData);
                }
            }
            _logger.Debug("AppDataService.SaveNewTestDataValidationColumn method called.");

            return newAppData;
        }

        /// <summary>
        /// Save New TestData Validation Rule method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private ETL_datavalidationrule SaveNewTestDataValidationRule(ValidationInformation request)
        {
            _logger.Debug("AppDataService.SaveNewTestDataValidationRule method calling.");

            ETL_datavalidationrule newAppData = new ETL_datavalidationrule();
            // One rule row is inserted per ColumnValidationData entry, with no filtering. An empty
            // array inserts nothing and returns an unsaved empty instance. The rules belong to the
            // detail ModelId when a rule is added to a saved detail (UpdateDataValidationRule);
            // with ModelId 0 they follow the detail inserted in the same save.
            for (int i = 0; i < request.ColumnValidationData.Length; i++)
            {
                newAppData = new ETL_datavalidationrule
                {
                    DataValidationId = request.ModelId,
                    ColumnName = request.ColumnValidationData[i].columnName,
                    ValidationRule = request.ColumnValidationData[i].validationRule,
                    IsSelected = request.ColumnValidationData[i].IsSelected
                };
                newAppData = _unitOfWork.GetRepository<ETL_datavalidationrule>().Insert(newAppData);
            }
            _logger.Debug("AppDataService.SaveNewTestDataValidationRule method called.");
            return newAppData;
        }

        /// <summary>
        /// Saving Data Mapping method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MessageInfo SavingDataMapping(ValidationInformation request)
        {
            _logger.Debug("AppDataService.savingDataMapping method calling.");

            MessageInfo messageInfo = new MessageInfo();

            // ValidationType is matched by exact, case-sensitive string equality. "Data
            // Validation" inserts the detail, table, column and rule rows. "Row Count Validation"
            // inserts only the detail and table rows. Any other value inserts nothing, yet Save
            // and Commit still run and IsValid is still true.
            if (request.ValidationType == "Data Validation")
            {
                //Save new test Data Validation.
                ETL_datavalidationdetail newTestDataValidation = SaveNewTestDataValidation(request);
                //Save new test Data Validation Table.
                ETL_datavalidationtabledetail newTestDataValidationTable = SaveNewTestDataValidationTable(request);
                //Save new test Data Validation Column.
                ETL_datavalidationcolumndetail newTestDataValidationColumn = SaveNewTestDataValidationColumn(request);
                //Save new test Data Validation Rule.
                ETL_datavalidationrule newtestDataValidationRule = SaveNewTestDataValidationRule(request);
            }

            if (request.ValidationType == "Row Count Validation")
            {
                //Save new test Data Validation.
                ETL_datavalidationdetail newTestDataValidation = SaveNewTestDataValidation(request);
                //Save new test Data Validation Table.
                ETL_datavalidationtabledetail newTestDataValidationTable = SaveNewTestDataValidationTable(request);
            }


            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            // The Id is the largest DataValidationId in the whole table, queried after the commit,
            // rather than read from the entity inserted above as SavingRowMapping does.
            messageInfo.Id = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Max(x => x.DataValidationId);

            return messageInfo;
        }

        /// <summary>
        /// Saving Row Mapping method.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MessageInfo SavingRowMapping(ValidationInformation request)
        {
            _logger.Debug("AppDataService.savingRowMapping method calling.");

            // Inserts only the data validation detail, with no table, column or rule rows, and
            // returns the DataValidationId read from that entity after the commit.
            MessageInfo messageInfo = new MessageInfo();

            //Save new test Data Validation.
            ETL_datavalidationdetail newTestDataValidation = SaveNewTestDataValidation(request);

            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            messageInfo.Id = newTestDataValidation.DataValidationId;

            return messageInfo;
        }

        public IEnumerable<AppData> SourceOfSchemaChange(int sourceId)
        {
            _logger.Debug("AppDataService.SourceOfSchemaChange method calling.");
            // Keeps connections for the given source that are not flagged IsDeleted and whose
            // Status is exactly "Authentication-Pass". The query is deferred until ToList below
            // runs it.
            var result = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.SourceID == sourceId && !x.IsDeleted && x.Status == "Authentication-Pass");

            // ToList runs the query once into a list. The connection's DataSource value is exposed
            // as connectionType.
            var finalResult = result.Select(c => new AppData
            {
                ConnectionId = c.ConnectionId,
                ConnectionName = c.ConnectionName,
                Status = c.Status,
                connectionType = c.DataSource,
            }).ToList();

            _logger.Debug("AppDataService.SourceOfSchemaChange method called.");
            return finalResult;
        }
        private string PasswordDecrypt(string password)
        {
            _logger.Debug("AppDataService.PasswordDecrypt method called.");

            // A null, empty or whitespace-only password returns null without calling the
            // encryption service. Any other text goes unchanged to DecryptText.
            if (string.IsNullOrWhiteSpace(password))
                return null;

            return _encryptionService.DecryptText(password);


        }

        public MessageInfo CreateTableDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateTableDetail method calling.");

            MessageInfo messageInfo = new MessageInfo();


            // The table row and the path rows from SaveNewFilePathDetails are inserted separately,
            // then committed together by the single Save/Commit below.
            ETL_filetabledetail newTestDataTableDetails = SaveNewTestFileTableDetails(request);
            ETL_filepathdetail newTestDataColumnDetails = SaveNewFilePathDetails(request);

            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            // The Id returned here is the FileTableDetailsId of the table row just inserted.
            messageInfo.Id = newTestDataTableDetails.FileTableDetailsId;

            _logger.Debug("AppDataService.CreateTableDetail method called.");
            return messageInfo;
        }

        public MessageInfo CreateTableName(ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateTableName method calling.");
            MessageInfo messageInfo = new MessageInfo();

            // Inserts one table row whose TableName is taken from FileAndTableName and commits it
            // at once. The Id is read from the inserted entity after the commit.
            ETL_filetabledetail FileTableName = new ETL_filetabledetail
            {
                FileValidationId = request.FileValidationId,
                TableName = request.FileAndTableName
            };

            FileTableName = _unitOfWork.GetRepository<ETL_filetabledetail>().Insert(FileTableName);
            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            messageInfo.Id = FileTableName.FileTableDetailsId;

            _logger.Debug("AppDataService.CreateTableName method called.");
            return messageInfo;
        }

        public MessageInfo CreateColumn(ValidationInformation request)
        {
            _logger.Debug("AppDataService.CreateColumn method calling.");
            MessageInfo messageInfo = new MessageInfo();


            // Links one path row to an existing table detail through ForeignId, and commits it
            // immediately without any splitting of Path or FileName.
            ETL_filepathdetail FilePaths = new ETL_filepathdetail
            {
                FileTableDetailsId = request.ForeignId,
                Path = request.Path,
                FileName = request.FileName,

            };
            FilePaths = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(FilePaths);
            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;

            _logger.Debug("AppDataService.CreateColumn method called.");
            return messageInfo;
        }
        public MessageInfo PathDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.PathDetail method calling.");

            MessageInfo messageInfo = new MessageInfo();
            // Inserts one path row through SaveNewFilePath and commits it. The returned message
            // carries only IsValid.
            ETL_filepathdetail newTestDataColumnDetails = SaveNewFilePath(request);
            //Commit db
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;

            _logger.Debug("AppDataService.PathDetail method called.");
            return messageInfo;
        }

        private ETL_filetabledetail SaveNewTestFileTableDetails(ValidationInformation request)
        {

            _logger.Debug("AppDataService.SaveNewTestFileTableDetails method calling.");

            // FileValidationId takes ValidationId, TableName takes TableId, and SelectionLevel
            // takes Folder. Only Insert runs here; CreateTableDetail commits.
            ETL_filetabledetail newTestDataTableDetails = new ETL_filetabledetail
            {

                FileValidationId = request.ValidationId,
                TableName = request.TableId,
                SelectionLevel = request.Folder
            };
            newTestDataTableDetails = _unitOfWork.GetRepository<ETL_filetabledetail>().Insert(newTestDataTableDetails);


            _logger.Debug("AppDataService.SaveNewTestFileTableDetails method called.");

            return newTestDataTableDetails;
        }


        private ETL_filepathdetail SaveNewFilePathDetails(ValidationInformation request)
        {

            _logger.Debug("AppDataService.SaveNewFilePathDetails method calling.");
            ETL_filepathdetail FilePaths = new ETL_filepathdetail();
            // Three input layouts are handled. When FileName contains '/', it holds one group per
            // comma-separated path, and each group is itself comma-separated. Example: path
            // "p1,p2" with FileName "a,b/c" inserts (p1,a), (p1,b) and (p2,c). FileNames needs at
            // least as many '/' groups as there are paths, since group i is read for path i.
            // FileName must be non-null because Contains is called on it.
            if (request.FileName.Contains('/'))
            {
                string[] FilePaht = request.path.Split(',');
                string[] FileNames = request.FileName.Split('/');
                for (int i = 0; i < FilePaht.Length; i++)
                {
                    string[] FileName = FileNames[i].Split(',');
                    for (int j = 0; j < FileName.Length; j++)
                    {
                        FilePaths = new ETL_filepathdetail
                        {
                            Path = FilePaht[i],
                            FileName = FileName[j],

                        };
                        FilePaths = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(FilePaths);
                    }

                }
            }
            else if (request.path.Contains(','))
            {
                // Names are paired with paths by position. Example: path "p1,p2" with FileName
                // "a,b" inserts (p1,a) and (p2,b). FileName needs at least as many comma parts as
                // path, and extra names are not used.
                string[] FileName = request.FileName.Split(',');
                string[] FilePaht = request.path.Split(',');
                for (int i = 0; i < FilePaht.Length; i++)
                {
                    FilePaths = new ETL_filepathdetail
                    {
                        Path = FilePaht[i],
                        FileName = FileName[i],

                    };
                    FilePaths = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(FilePaths);
                }
            }
            else
            {
                // A single path receives every comma-separated file name. Example: path "p" with
                // FileName "a,b" inserts (p,a) and (p,b).
                string[] FileName = request.FileName.Split(',');
                for (int i = 0; i < FileName.Length; i++)
                {
                    FilePaths = new ETL_filepathdetail
                    {
                        Path = request.path,
                        FileName = FileName[i],

                    };
                    FilePaths = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(FilePaths);
                }
            }
            _logger.Debug("AppDataService.SaveNewFilePathDetails method called.");

            // Only the last inserted path row is returned. All of the rows are committed by the
            // caller.
            return FilePaths;
        }

        private ETL_filepathdetail SaveNewFilePath(ValidationInformation request)
        {

            _logger.Debug("AppDataService.SaveNewFilePath method calling.");

            // Stores path and FileName as given, with no splitting, under the table detail id
            // taken from the lowercase validationId.
            ETL_filepathdetail FilePaths = new ETL_filepathdetail
            {

                FileTableDetailsId = request.validationId,
                Path = request.path,
                FileName = request.FileName,

            };
            FilePaths = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(FilePaths);

            _logger.Debug("AppDataService.SaveNewFilePath method called.");

            return FilePaths;
        }

        /// <summary>
        /// Extracting mongo collection Entity MongodbGetEntityCollection
        /// </summary>
        public List<string[]> GetMongoCollectionEntity(int connectionId)
        {

            // Produces one array per connection record from GetConnectionInformation, in list
            // order. A failing connection contributes the single "Error" array from
            // GetEntityMongoCollection instead of stopping the loop.
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            string[] rowName = Array.Empty<string>();

            List<ConnectionAllFormDataInformation> connectionList = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            connectionList.ForEach(delegate (ConnectionAllFormDataInformation dataBaseData)
            {

                rowName = GetEntityMongoCollection(dataBaseData);
                termsList.Add(rowName);
            });
            return termsList;
        }

        public string[] GetEntityMongoCollection(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityMongoCollection method calling.");
            // This empty array is replaced either by the collection list or by the error array in
            // the catch.
            string[] timestable = Array.Empty<string>();
            string[] error = new string[] { "Error" };

            DataTable schema = new DataTable();
            List<string> TestDataKeystest = new List<string>();

            try
            {
                //Get connection string for mongo connection
                string connectionString = _commonService.GetConnectionString(dataValue);

                //Create client to connect db
                var client = new MongoClient(connectionString);

                //Get database instance
                var db = client.GetDatabase(dataValue.DatabaseName);

                //Get all collections from db
                List<string> names = new List<string>();

                // ListCollectionsAsync and ToListAsync are waited on synchronously through
                // .Result, so this line blocks the thread until the server answers. The "name"
                // field of each returned collection document is read as a string.
                foreach (var documentResult in db.ListCollectionsAsync().Result.ToListAsync().Result)
                {
                    var collectionName = documentResult["name"].AsString;
                    names.Add(collectionName);
                 }

                //Create names array size equals to table size
                timestable = new string[names.Count];

                //Iterate collection names
                for (int cnt = 0; cnt < names.Count; cnt++)
                {
                    string outputString = string.Empty;

                    string colname = names[cnt];
                    // Each entry is a brace-delimited text built by plain concatenation. It
                    // carries the collection name with the connection's database, type, port,
                    // username, server and service fields. AuthenticationType appears twice, under
                    // Authentication and AuthenticationType. Example: collection "orders" produces
                    // a string starting {COLLECTION :"orders", followed by the connection fields.
                    outputString = "{COLLECTION :\"" + colname + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"}";
                    timestable[cnt] = outputString.ToString();
                }
            }
            catch (Exception)
            {
                // On any failure, the partial result is replaced by the one-element error array,
                // so callers see "Error" rather than a shortened list.
                timestable = error;
            }

            _logger.Debug("AppDataService.GetEntityMongoCollection method called.");

            return timestable;
        }

        /// <summary>
        /// Extracting mongo current operations Entity for admin connections
        /// </summary>
        public List<string[]> GetMongoCurrentOpsEntity(int connectionId)
        {
            // Placed in the result only when no connection qualifies as an admin connection.
            string[] Errormessage = new string[] { "Please select admin connection" };
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            string[] rowName = Array.Empty<string>();

            List<ConnectionAllFormDataInformation> connectionList = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            connectionList.ForEach(delegate (ConnectionAllFormDataInformation dataBaseData)
            {
                // Only connections whose DatabaseName, lowercased, equals "admin" are passed to
                // GetEntityMongoCurrentOps, and the rest are skipped silently. DatabaseName must
                // be non-null for ToLower.
                if (dataBaseData.DatabaseName.ToLower() == "admin")
                {
                    rowName = GetEntityMongoCurrentOps(dataBaseData);
                    termsList.Add(rowName);
                }
            });

            // The caller never gets an empty list. Without any admin connection, the list holds
            // one array with the "Please select admin connection" message.
            if (termsList.Count > 0)
            {
                return termsList;
            }
            else
            {
                termsList.Add(Errormessage);
                return termsList;
            }
        }
    }
}
