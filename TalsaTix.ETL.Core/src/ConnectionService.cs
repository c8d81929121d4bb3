/*
 * Stores and edits connection definitions for an ETL tool: a main connection row, a
 * database-detail row or a file-connection row, and file detail and column rows under it. It also
 * lists files over FTP or from local folders, tests live connections to several database engines,
 * and turns database catalogs into per-column metadata strings. Data goes through one shared unit
 * of work. Private helpers stage inserts, updates and deletes through repositories and return a
 * bool or the staged entity. Public methods turn those results into a MessageInfo or
 * ConnectionTable and, on success, call Save and then Commit. Several public methods first check a
 * name or id and only then stage changes.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Repositories;
using Snowflake.Data.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using Npgsql;

namespace TalsaTix.ETL.Core
{
    public partial class ConnectionService : IConnection
    {
        /// <summary>
        /// Every data method reads and stages changes through this one unit of work. Inserts,
        /// updates and deletes staged by a private helper stay pending until a public method calls
        /// Save and then Commit. The soft-delete methods for flat files and columns save inline.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private FtpWebRequest request;
        /// <summary>
        /// Reached only through PasswordEncrypt and PasswordDecrypt. A stored Userpassword is
        /// whatever EncryptText returns, and reading it back needs DecryptText from the same
        /// service.
        /// </summary>
        private readonly IEncryptionService _encryptionService;
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;
        /// <summary>
        /// Builds the connection string that TestConnection gives each driver. MetaDataConnection
        /// does not use it and builds its own strings from the request fields.
        /// </summary>
        private readonly ICommon _commonService;

        public ConnectionService(IUnitOfWork unitOfWork, ILogger logger, ILdapAuthenticationService authService,
            IEncryptionService encryptionService, IGenericStoredProcRepository genericStoredProcedureRepository,
            ICommon commenService)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _encryptionService = encryptionService;
            _genericStoredProcedureRepository = genericStoredProcedureRepository;
            _commonService = commenService;
        }


        #region public methods

        /// <summary>
        /// A ConnectionId other than 0 means an edit: the ETL_connection row is overwritten and all
        /// file column, file detail and file connection rows of that connection are removed. An id
        /// of 0 means a new connection: it is rejected when the name already exists under the same
        /// SourceID, otherwise a new ETL_connection row is inserted. Both paths then insert an
        /// ETL_databaseconnection row, save and commit. The Id returned is not read from the
        /// inserted entity; it is the highest non-deleted ConnectionId after the commit.
        /// </summary>
        public MessageInfo CreateConnectionSql(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.CreateConnectionSql method calling.");
            var messageInfo = new MessageInfo();
            ETL_databaseconnection databaseconnection;

            if (request.ConnectionId != 0)
            {

                // The bool results of the update and the three deletes are not checked, so a
                // missing connection row does not stop the database-detail insert or the commit
                // below.
                var updateConnection = UpdateConnectionDetil(request);

                // Deletion runs from child to parent: column rows, then detail rows, then the file
                // connection row. The column rows are found by joining through the detail and
                // file-connection tables.
                var deleteColumnDetails = DeleteFileColumnDetails(request.ConnectionId);

                var deleteTableDetails = DeleteFileTableDetails(request.ConnectionId);

                var deleteConnectionDetails = DeleteFileConnectionDetails(request.ConnectionId);
            }
            else
            {
                // True means a live connection with this exact name already exists under the same
                // source. The request is then refused before anything is staged.
                var check = ValidateConnectionName(request.ConnectionName, request.SourceID);
                if (check)
                {
                    // Only IsValid is set on this path. Message and Id stay as a new MessageInfo
                    // leaves them, so callers can only tell from the flag that the name clashed.
                    messageInfo.IsValid = false;
                    _logger.Debug("ConnectionService.CreateConnectionSql method called.");
                    return messageInfo;
                }

                var inserted = SaveNewConnectionSql(request);
            }
            // Runs on both the edit and the create path, so each call adds one more
            // ETL_databaseconnection row keyed by request.ConnectionId.
            databaseconnection = SaveNewConnectionDataSourceSql(request);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            // Max over an int column throws when the filtered set is empty, so this line needs at
            // least one non-deleted ETL_connection after the commit. For example, if live ids are
            // 3, 8 and 12, Id is 12 whatever row this call touched.
            messageInfo.Id = _unitOfWork.GetRepository<ETL_connection>().Queryable().
                                  Where(u => !u.IsDeleted).Max<ETL_connection, int>(x => x.ConnectionId);
            _logger.Debug("ConnectionService.CreateConnectionSql method called.");
            return messageInfo;
        }

        /// <summary>
        /// Finds column rows by joining ETL_filecolumnsdetail to ETL_fileconnectiondetail on
        /// FileConnectionDetailsId, then to ETL_fileconnection on FileConnectionId = Id, and keeps
        /// those whose connection matches. For example, one file connection with two detail rows of
        /// three columns each gives six column rows staged for deletion. Returns true even when
        /// nothing matched.
        /// </summary>
        private bool DeleteFileColumnDetails(int connectionId)
        {
            _logger.Debug("ConnectionService.DeleteFileColumnDetails method calling.");

            var query = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable();
            var tableDetails = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable();
            var connection = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable();

            // ToList runs the join once and holds the rows in memory. The loop below then calls
            // Delete on a plain list rather than on a live query.
            var result = query.Join(tableDetails, t1 => t1.FileConnectionDetailsId, t2 => t2.FileConnectionDetailsId, (t1, t2) => new { t1, t2 })
                              .Join(connection, h => h.t2.FileConnectionId, t3 => t3.Id, (h, t3) => new { h.t1, t3 })
                              .Where(h => h.t3.ConnectionId == connectionId)
                              .Select(h => h.t1).ToList();

            foreach (var v in result)
            {
                _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Delete(v);
            }

            _logger.Debug("ConnectionService.DeleteFileColumnDetails method called.");
            return true;
        }

        /// <summary>
        /// Stages deletion of every ETL_fileconnectiondetail row whose file connection belongs to
        /// the given connection. The join matches FileConnectionId to the file connection Id. The
        /// method returns true whether zero or many rows matched.
        /// </summary>
        private bool DeleteFileTableDetails(int connectionId)
        {
            _logger.Debug("ConnectionService.DeleteFileTableDetails method calling.");

            var query = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable();
            var connection = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable();

            // Unlike the column query, this result is not materialised; the foreach below
            // enumerates the query itself while calling Delete.
            var result = query.Join(connection, t1 => t1.FileConnectionId, t2 => t2.Id, (t1, t2) => new { t1, t2 })
                              .Where(h => h.t2.ConnectionId == connectionId)
                              .Select(h => h.t1);


            foreach (var v in result)
            {
                _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Delete(v);
            }

            _logger.Debug("ConnectionService.DeleteFileTableDetails method called.");
            return true;
        }

        /// <summary>
        /// Only the first ETL_fileconnection row with this ConnectionId is staged for deletion; any
        /// further rows for the same connection are left. The result is true in every case.
        /// </summary>
        private bool DeleteFileConnectionDetails(int connectionId)
        {
            _logger.Debug("ConnectionService.DeleteFileConnectionDetails method calling.");

            var result = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                 .FirstOrDefault(x => x.ConnectionId == connectionId);
            _unitOfWork.GetRepository<ETL_fileconnection>().Delete(result);
            _logger.Debug("ConnectionService.DeleteFileConnectionDetails method called.");
            return true;
        }

        /// <summary>
        /// Counts live connections with this name under the given source. A count above zero means
        /// the name is taken, so true here means a duplicate, the opposite sense of the int-first
        /// overload further down.
        /// </summary>
        private bool ValidateConnectionName(string connectionName, int sourceId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionName method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_connection>().Queryable();
            var count = existingData.Count(x => x.ConnectionName == connectionName && x.IsDeleted == false
                                                                                   && x.SourceID == sourceId);
            _logger.Debug("ConnectionService.ValidateConnectionName method called.");
            return count > 0;
        }

        /// <summary>
        /// Inserts a database-detail row that holds only ConnectionId. Server, credentials and the
        /// other settings are written later by UpdateConnectionDetail_sqlForm, which finds the row
        /// by the same ConnectionId.
        /// </summary>
        private ETL_databaseconnection SaveNewConnectionDataSourceSql(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewConnectionDataSourceSQL method calling.");

            var data = new ETL_databaseconnection()
            {
                ConnectionId = request.ConnectionId
            };

            data = _unitOfWork.GetRepository<ETL_databaseconnection>().Insert(data);

            _logger.Debug("ConnectionService.SaveNewConnectionDataSourceSQL method called.");
            return data;
        }

        /// <summary>
        /// Refuses the rename when another live connection already has the name. It then overwrites
        /// the ETL_connection fields, clears file rows for FlatFile sources and touches the
        /// database-detail row. Only the ETL_connection update decides success: when that row is
        /// missing the call returns IsValid false without saving. The database-detail result is
        /// ignored.
        /// </summary>
        public MessageInfo UpdateConnectionSQL(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionSQL method calling.");
            var messageInfo = new MessageInfo();

            // This overload returns false only when the name exists and belongs to a different
            // connection. The false branch below is therefore the duplicate-name case.
            var doesConnectionNameExist = ValidateConnectionName(request.ConnectionId, request.ConnectionName);

            if (doesConnectionNameExist == false)
            {
                messageInfo.Message = "Connection name already exist";
                messageInfo.IsValid = false;
                _logger.Debug("ConnectionService.UpdateConnectionSQL method called.");
                return messageInfo;
            }

            var updateConnectionDetail = UpdateConnectionDetil(request);

            // Exact, case-sensitive comparison with the literal "FlatFile"; any other spelling
            // skips the file-row cleanup.
            if (request.SourceDatabase == "FlatFile")
            {

                var deleteColumnDetails = DeleteFileColumnDetails(request.ConnectionId);

                var deleteTableDetails = DeleteFileTableDetails(request.ConnectionId);

                var deleteConnectionDetails = DeleteFileConnectionDetails(request.ConnectionId);
            }
            var updateConnectionDataSource = UpdateConnectionDataSourceSql(request);

            // Starts as false so the early return below reports failure. It is set to true only
            // after Save and Commit succeed.
            messageInfo.IsValid = false;

            if (updateConnectionDetail == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateConnectionSQL method called.");
            return messageInfo;
        }

        /// <summary>
        /// Rewrites only the ETL_connection fields (name, source, DataSource, Status) and commits.
        /// There is no name check and no detail or file row is touched. IsValid is false when no
        /// row has the given ConnectionId.
        /// </summary>
        public MessageInfo UpdateTestConnection(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateTestConnection method calling.");
            var messageInfo = new MessageInfo();
            var updateConnectionDetail = UpdateConnectionDetil(request);

            messageInfo.IsValid = false;

            if (updateConnectionDetail == false)
            {
                return messageInfo;
            }

            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateTestConnection method called.");
            return messageInfo;

        }

        /// <summary>
        /// Returns true when no live connection uses the name, or when the live row that has it is
        /// this same connection. For example, with live connection 5 named Sales, renaming 5 to
        /// Sales gives a count of 1 and so true. Giving connection 6 the name Sales finds the name,
        /// counts 0 rows for id 6, and returns false.
        /// </summary>
        private bool ValidateConnectionName(int connectionId, string connectionName)
        {
            _logger.Debug("ConnectionService.ValidateConnectionName method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.IsDeleted == false);
            var count = existingData.Count(x => x.ConnectionName == connectionName && x.ConnectionId == connectionId
                                                                                     && x.IsDeleted == false);
            // The name list is checked first. An unused name returns at once, before the count
            // decides anything.
            var doesExist = existingData.Select(x => x.ConnectionName);
            if (!doesExist.Contains(connectionName))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionName method called.");
            return count > 0;
        }

        /// <summary>
        /// Finds the connection by id without an IsDeleted filter, so a soft-deleted row can still
        /// be rewritten. Request.SourceDatabase is stored into DataSource. Returns false only when
        /// no row has the id; the caller decides whether to save.
        /// </summary>
        private bool UpdateConnectionDetil(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnection method calling.");
            var connectionData = _unitOfWork.GetRepository<ETL_connection>().Queryable()
                                   .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (connectionData == null)
            {
                return false;
            }

            connectionData.ConnectionName = request.ConnectionName;
            connectionData.SourceID = request.SourceID;
            connectionData.DataSource = request.SourceDatabase;
            connectionData.Status = request.Status;

            _unitOfWork.GetRepository<ETL_connection>().Update(connectionData);
            _logger.Debug("ConnectionService.UpdateConnection method called.");
            return true;
        }

        /// <summary>
        /// Looks up the database-detail row by ConnectionId and writes back the same ConnectionId
        /// it was found by. The visible effect is the repository Update call. Returns false when
        /// the connection has no such row.
        /// </summary>
        private bool UpdateConnectionDataSourceSql(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDataSourceSQL method calling.");
            var connectionDataSourceSql = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable()
                                               .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (connectionDataSourceSql == null)
            {
                return false;
            }


            connectionDataSourceSql.ConnectionId = request.ConnectionId;

            _unitOfWork.GetRepository<ETL_databaseconnection>().Update(connectionDataSourceSql);
            _logger.Debug("ConnectionService.UpdateConnectionDataSourceSQL method called.");
            return true;
        }

        /// <summary>
        /// Same steps as UpdateTestConnection: only the ETL_connection fields are rewritten and
        /// committed. Any file connection, detail and column rows are left unchanged.
        /// </summary>
        public MessageInfo UpdateConnectionFlatFiles(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionFlatFiles method calling.");
            var messageInfo = new MessageInfo();
            var updateConnectionDetail = UpdateConnectionDetil(request);

            messageInfo.IsValid = false;

            if (updateConnectionDetail == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateConnectionFlatFiles method called.");
            return messageInfo;

        }

        /// <summary>
        /// request.ConnectionId is used here as a FileConnectionDetailsId and
        /// request.updatedColumnId as a column id. The detail row and one column row are updated.
        /// Only the detail-row result controls IsValid and the commit: a missing column row is
        /// silently ignored.
        /// </summary>
        public MessageInfo UpdateFlatFile(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.UpdateFlatFile method calling.");
            var messageInfo = new MessageInfo();

            var updateFlatFile = UpdateFiles(request);

            var updateColumns = UpdateColumn(request);

            messageInfo.IsValid = false;

            if (updateFlatFile == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateFlatFile method called.");
            return messageInfo;
        }

        /// <summary>
        /// Despite the update wording, this inserts a new column row through ColumnDetails and
        /// commits. IsValid is true even if the insert adds nothing useful.
        /// </summary>
        public MessageInfo UpdateColumnFile(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.UpdateColumnFile method calling.");
            var messageInfo = new MessageInfo();

            var file = ColumnDetails(request);
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateColumnFile method called.");
            return messageInfo;
        }

        /// <summary>
        /// Builds a new column row under the detail row whose id arrives in request.ConnectionId,
        /// using the updated column name, range, alignment and path. The entity is staged, not
        /// saved.
        /// </summary>
        private ETL_filecolumnsdetail ColumnDetails(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.ColumnDetails method calling.");
            var updateColumn = new ETL_filecolumnsdetail()
            {
                FileConnectionDetailsId = request.ConnectionId,
                ColumnName = request.updatedColumnName,
                ColumnRange = request.columnRange,
                ColumnAlignment = request.alignment,
                ColumnPath = request.columnPath,
            };

            updateColumn = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Insert(updateColumn);
            _logger.Debug("ConnectionService.ColumnDetails method called.");
            return updateColumn;
        }

        /// <summary>
        /// Matches request.ConnectionId against FileConnectionDetailsId, not against a connection
        /// id. It then copies Path, FilesName into TableName, and DataNode. Returns false when no
        /// detail row has that id.
        /// </summary>
        private bool UpdateFiles(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.UpdateFiles method calling.");
            var flatFile = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable()
                                       .Where(x => x.FileConnectionDetailsId == request.ConnectionId).FirstOrDefault();

            if (flatFile == null)
            {
                return false;
            }

            flatFile.Path = request.Path;
            flatFile.TableName = request.FilesName;
            flatFile.DataNode = request.DataNode;

            _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Update(flatFile);
            _logger.Debug("ConnectionService.UpdateFiles method called.");
            return true;
        }

        /// <summary>
        /// Finds the column by updatedColumnId and overwrites all four column attributes, even
        /// those left null in the request.
        /// </summary>
        private bool UpdateColumn(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.UpdateFiles method calling.");
            var columns = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable()
                                       .Where(x => x.FileColumnsDetailsId == request.updatedColumnId).FirstOrDefault();

            if (columns == null)
            {
                return false;
            }

            columns.ColumnName = request.updatedColumnName;
            columns.ColumnPath = request.columnPath;
            columns.ColumnRange = request.columnRange;
            columns.ColumnAlignment = request.alignment;

            _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Update(columns);
            _logger.Debug("ConnectionService.UpdateFiles method called.");
            return true;
        }

        private bool UpdateConnectionDataSourceFlatFiles(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDataSourceFlatFiles method calling.");
            var connectionDataSourceSql = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                               .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (connectionDataSourceSql == null)
            {
                return false;
            }


            connectionDataSourceSql.ConnectionId = request.ConnectionId;

            _unitOfWork.GetRepository<ETL_fileconnection>().Update(connectionDataSourceSql);
            _logger.Debug("ConnectionService.UpdateConnectionDataSourceFlatFiles method called.");
            return true;
        }

        /// <summary>
        /// Stages a new ETL_connection row from the request. On the create path of
        /// CreateConnectionSql, request.ConnectionId is 0 when copied here. The returned entity is
        /// whatever Insert returns.
        /// </summary>
        private ETL_connection SaveNewConnectionSql(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewConnectionSQL method calling.");
            var connection = new ETL_connection()
            {
                ConnectionId = request.ConnectionId,
                SourceID = request.SourceID,
                ConnectionName = request.ConnectionName,
                DataSource = request.SourceDatabase,
                Status = request.Status,

            };

            connection = _unitOfWork.GetRepository<ETL_connection>().Insert(connection);
            _logger.Debug("ConnectionService.SaveNewConnectionSQL method called.");
            return connection;
        }

        /// <summary>
        /// A non-zero ConnectionId edits: for FlatFile sources the column and detail rows are
        /// cleared but the file connection row is kept, and for other sources the database-detail
        /// row is removed. An id of 0 creates a connection after a name check and inserts both an
        /// ETL_connection and an ETL_fileconnection row. On success Id carries the highest live
        /// ConnectionId and Message the highest live file connection Id as text, for example "30".
        /// </summary>
        public MessageInfo CreateConnectionFlatFiles(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.CreateConnectionFlatFiles method calling.");
            var messageInfo = new MessageInfo();

            if (request.ConnectionId != 0)
            {
                var updateConnection = UpdateConnectionDetil(request);
                // Keeping the ETL_fileconnection row here preserves its Id, which the Message
                // below and later detail rows refer to. Only the detail and column rows are
                // rebuilt.
                if (request.SourceDatabase == "FlatFile")
                {
                    var deleteColumnDetails = DeleteFileColumnDetails(request.ConnectionId);

                    var deleteTableDetails = DeleteFileTableDetails(request.ConnectionId);
                }
                else
                {
                    // Moving a connection away from FlatFile drops its database-detail row. The
                    // bool result is not checked, so a connection without one continues normally.
                    var DB = DeleteDataBaseDetail(request.ConnectionId);
                }
            }
            else
            {
                // Same duplicate test as in CreateConnectionSql: true means the name is already
                // used by a live connection of the same source.
                var check = ValidateConnectionName(request.ConnectionName, request.SourceID);
                if (check)
                {
                    messageInfo.Message = "Connection name already exist";
                    messageInfo.IsValid = false;
                    _logger.Debug("ConnectionService.CreateConnectionFlatFiles method called.");
                    return messageInfo;
                }

                var inserted = SaveNewConnectionFlatFiles(request);
                // The file connection row is staged right after its parent. Both are saved by the
                // single Save and Commit below, so a failure there leaves neither.
                var insFlat = SaveNewConnectionDataSourceFlatFiles(request);
                
            }

            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            // Both Max calls throw on an empty set. The second one needs at least one live
            // ETL_fileconnection row even when the edited connection is not a flat file.
            messageInfo.Id = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(u => !u.IsDeleted).Max<ETL_connection, int>(x => x.ConnectionId);
            messageInfo.Message = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                  .Where(u => !u.IsDeleted).Max<ETL_fileconnection, int>(x => x.Id).ToString();
            _logger.Debug("ConnectionService.CreateConnectionFlatFiles method called.");
            return messageInfo;
        }

        /// <summary>
        /// Stages deletion of the first database-detail row for the connection. Returns false
        /// without staging anything when none exists.
        /// </summary>
        private bool DeleteDataBaseDetail(int connectionId)
        {
            _logger.Debug("ConnectionService.DeleteDataBaseDetail method calling.");

            var result = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable()
                                 .FirstOrDefault(x => x.ConnectionId == connectionId);
            if(result != null)
            {
                _unitOfWork.GetRepository<ETL_databaseconnection>().Delete(result);
                _logger.Debug("ConnectionService.DeleteDataBaseDetail method called.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same field mapping as SaveNewConnectionSql, used on the flat-file create path. The
        /// entity is staged only; the caller commits it together with the file connection row.
        /// </summary>
        private ETL_connection SaveNewConnectionFlatFiles(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewConnectionFlatFiles method calling.");
            var CreatedConnection = new ETL_connection()
            {
                ConnectionId = request.ConnectionId,
                SourceID = request.SourceID,
                ConnectionName = request.ConnectionName,
                DataSource = request.SourceDatabase,
                Status = request.Status,
            };

            CreatedConnection = _unitOfWork.GetRepository<ETL_connection>().Insert(CreatedConnection);
            _logger.Debug("ConnectionService.SaveNewConnectionFlatFiles method called.");
            return CreatedConnection;
        }


        /// <summary>
        /// Inserts a file connection row that holds only ConnectionId. Delimiters, header and
        /// trailer settings are filled later by the flat-delimited form methods, which look the row
        /// up by this ConnectionId.
        /// </summary>
        private ETL_fileconnection SaveNewConnectionDataSourceFlatFiles(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewConnectionDataSourceFlatFiles method calling.");
            var data = new ETL_fileconnection()
            {
                ConnectionId = request.ConnectionId
            };

            data = _unitOfWork.GetRepository<ETL_fileconnection>().Insert(data);
            _logger.Debug("ConnectionService.SaveNewConnectionDataSourceFlatFiles method called.");
            return data;
        }

        /// <summary>
        /// Writes the server, credential and schema settings into the existing database-detail row.
        /// ValidateConnectionDetail_sqlForm yields true both when no row has this ConnectionId and
        /// when one does. The update branch is therefore taken, and the row lookup in
        /// UpdateConnectionDetail_sqlForm decides IsValid.
        /// </summary>
        public MessageInfo CreateConnectionDetail_sqlForm(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.CreateConnectionDetail_sqlForm method calling.");
            var messageInfo = new MessageInfo();
            var existingConnection = ValidateConnectionDetail_sqlForm(request.ConnectionId);

            if (existingConnection == true)
            {
                var updateConnectionDetail = UpdateConnectionDetail_sqlForm(request);
                // IsValid mirrors the update result. A false result returns without Save, leaving
                // nothing committed by this call.
                messageInfo.IsValid = updateConnectionDetail;
                if (updateConnectionDetail == false)
                {
                    return messageInfo;
                }
                _unitOfWork.Save();
                _unitOfWork.Commit();
                messageInfo.IsValid = true;
                _logger.Debug("ConnectionService.CreateConnectionDetail_sqlForm method called.");
                return messageInfo;
            }
            messageInfo.Message = "Connection name already exists";
            messageInfo.IsValid = false;
            _logger.Debug("ConnectionService.createConnectionDetail_sqlForm method called.");
            return messageInfo;
        }

        /// <summary>
        /// Returns true when the id is absent from ETL_databaseconnection. Otherwise it returns
        /// whether the count for that id is above zero. For example, with rows for ids 3 and 8, id
        /// 5 returns true from the first test and id 8 counts 1 and also returns true.
        /// </summary>
        private bool ValidateConnectionDetail_sqlForm(int connectionId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionDetail_sqlForm method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable();
            var count = existingData.Count(x => x.ConnectionId == connectionId);
            var doesExist = existingData.Select(x => x.ConnectionId);
            if (!doesExist.Contains(connectionId))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionDetail_sqlForm method called.");
            return count > 0;
        }

        /// <summary>
        /// Only a live database-detail row is updated. A null Userpassword in the request is stored
        /// as null, clearing any saved password; any other value is stored encrypted.
        /// </summary>
        private bool UpdateConnectionDetail_sqlForm(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDetail_sqlForm method calling.");
            var connectiondetailsql = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable()
                                           .Where(x => x.ConnectionId == request.ConnectionId && !x.IsDeleted).FirstOrDefault();

            if (connectiondetailsql == null)
            {
                return false;
            }

            connectiondetailsql.AuthenticationType = request.AuthenticationType;
            connectiondetailsql.ServiceId = request.ServiceId;
            connectiondetailsql.ServiceName = request.ServiceName;
            connectiondetailsql.ServerName = request.ServerName;
            connectiondetailsql.PortNumber = request.PortNumber;
            connectiondetailsql.DatabaseName = request.DatabaseName;
            connectiondetailsql.Username = request.Username;
            // The password is encrypted before it reaches the entity, so the table never receives
            // the request's plain text. GetDatabaseFormsData reverses this with PasswordDecrypt.
            connectiondetailsql.Userpassword = request.Userpassword == null ? null : PasswordEncrypt(request.Userpassword);
            connectiondetailsql.Role = request.Role;
            connectiondetailsql.DBSchema = request.DBSchema;
            connectiondetailsql.AccountName = request.AccountName;
            connectiondetailsql.Warehouse = request.Warehouse;

            _unitOfWork.GetRepository<ETL_databaseconnection>().Update(connectiondetailsql);
            _logger.Debug("ConnectionService.UpdateConnectionDetail_sqlForm method called.");
            return true;
        }

        private string PasswordEncrypt(string password)
        {
            _logger.Debug("ConnectionService.PasswordEncrypt method called.");
            return _encryptionService.EncryptText(password);
        }

        /// <summary>
        /// Writes the delimited-file settings into the connection's ETL_fileconnection row and
        /// commits. The validation helper follows the same pattern as the SQL form and returns true
        /// whether or not the row exists. A missing row is reported through the update's false
        /// result.
        /// </summary>
        public MessageInfo CreateConnectionDetail_flatDelimitedForm(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.CreateConnectionDetail_flatDelimitedForm method calling.");
            var messageInfo = new MessageInfo();

            var existingConnection = ValidateConnectionDetail_flatDelimitedForm(request.ConnectionId);

            if (existingConnection == false)
            {
                messageInfo.Message = "Connection name already exist";
                messageInfo.IsValid = false;
                _logger.Debug("ConnectionService.CreateConnectionDetail_flatDelimitedForm method called.");
                return messageInfo;
            }

            var updateConnectionDetail = UpdateConnectionDetail_flatDelimitedForm(request);

            messageInfo.IsValid = false;

            if (updateConnectionDetail == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.CreateConnectionDetail_flatDelimitedForm method called.");
            return messageInfo;
        }

        /// <summary>
        /// Same present-or-count check as ValidateConnectionDetail_sqlForm, run against
        /// ETL_fileconnection. A missing id returns true at once.
        /// </summary>
        private bool ValidateConnectionDetail_flatDelimitedForm(int connectionId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionDetail_flatDelimitedForm method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable();
            var count = existingData.Count(x => x.ConnectionId == connectionId);
            var doesExist = existingData.Select(x => x.ConnectionId);
            if (!doesExist.Contains(connectionId))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionDetail_flatDelimitedForm method called.");
            return count > 0;
        }

        /// <summary>
        /// Copies every delimiter, header (H_) and trailer (T_) setting from the request onto the
        /// first file connection row for the connection. Fields absent from the request overwrite
        /// stored values with their defaults.
        /// </summary>
        private bool UpdateConnectionDetail_flatDelimitedForm(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDetail_flatDelimitedForm method calling.");
            var flatDelimitedForm = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                           .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (flatDelimitedForm == null)
            {
                return false;
            }
            flatDelimitedForm.ConnectionId = request.ConnectionId;
            flatDelimitedForm.FileType = request.FileType;
            flatDelimitedForm.DataDelimiter = request.DataDelimiter;
            flatDelimitedForm.FileValidation = request.FileValidation;
            flatDelimitedForm.ColumnInformation = request.ColumnInformation;
            flatDelimitedForm.HeaderDetails = request.HeaderDetails;
            flatDelimitedForm.TrailerDetails = request.TrailerDetails;
            flatDelimitedForm.H_Marker = request.H_Marker;
            flatDelimitedForm.H_Delimiter = request.H_Delimiter;
            flatDelimitedForm.H_RowCount = request.H_RowCount;
            flatDelimitedForm.H_InfoRow = request.H_InfoRow;
            flatDelimitedForm.H_FileSequencePosition = request.H_FileSequencePosition;
            flatDelimitedForm.H_RecordCountPosition = request.H_RecordCountPosition;
            flatDelimitedForm.T_Marker = request.T_Marker;
            flatDelimitedForm.T_Delimiter = request.T_Delimiter;
            flatDelimitedForm.T_RowCount = request.T_RowCount;
            flatDelimitedForm.T_InfoRow = request.T_InfoRow;
            flatDelimitedForm.RowDelimiter = request.RowDelimiter;
            flatDelimitedForm.T_FileSequencePosition = request.T_FileSequencePosition;
            flatDelimitedForm.T_RecordCountPosition = request.T_RecordCountPosition;

            _unitOfWork.GetRepository<ETL_fileconnection>().Update(flatDelimitedForm);
            _logger.Debug("ConnectionService.UpdateConnectionDetail_flatDelimitedForm method called.");
            return true;
        }

       
        /// <summary>
        /// An inner join between live data sources and live connections on SourceId. Connections
        /// whose source is deleted or missing do not appear. Each row pairs the connection's
        /// DataSource, name and status with the source's name. The descending order by ConnectionId
        /// is applied to the joined-in connection query.
        /// </summary>
        public IEnumerable<ConnectionTable> GetConnectionTableInformation()
        {
            _logger.Debug("ConnectionService.GetConnectionTableInformation method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable().
                            Where(x => x.IsDeleted == false);
            var existingTableData = _unitOfWork.GetRepository<ETL_connection>().Queryable().
                            Where(x => x.IsDeleted == false).OrderByDescending(u => u.ConnectionId);

            var data = dataSource.Join(existingTableData, c => c.SourceId, p => p.SourceID,
                (c, p) => new ConnectionTable
                {
                    ConnectionId = p.ConnectionId,
                    SourceId = c.SourceId,
                    SourceDatabase = p.DataSource,
                    SourceName = c.sourceName,
                    ConnectionName = p.ConnectionName,
                    Status = p.Status
                });
            _logger.Debug("ConnectionService.GetConnectionTableInformation method called.");
            return data.ToList();
        }

        /// <summary>
        /// Takes ids one at a time and collects the case names of mappings that still use each id
        /// as a file-validation connection, a data-validation source or a data-validation target. A
        /// schema reference blocks deletion too but adds no name. An id is soft-deleted and
        /// committed on its own only when all four checks are empty. The returned array lists
        /// blocking case names; an empty array means no mapping blocked any id.
        /// </summary>
        public string[] DeleteConnection(List<long> connectionId)
        {
            _logger.Debug("ConnectionService.DeleteConnection method calling.");
            var messageInfo = new MessageInfo();
            List<string> liststrings = new List<string>();
            for (int i = 0; i < connectionId.Count; i++)
            {
                var file = CheckConnectionInFIle(connectionId[i]);

                List<ConnectionAllFormDataInformation> fileConnectionExist = file.ToList();

                var schema = CheckConnectionInSchema(connectionId[i]);

                var datasource = CheckConnectionInDataSource(connectionId[i]);

                List<ConnectionAllFormDataInformation> DataSourceConnectionExist = datasource.ToList();

                var dataTarget = CheckConnectionInDataTarget(connectionId[i]);

                List<ConnectionAllFormDataInformation> DataTargetConnectionExist = dataTarget.ToList();


                
                if (fileConnectionExist.Count > 0)
                {

                    for (int j = 0; j < fileConnectionExist.Count; j++)
                    {
                        var testcasename = getTestCaseName(fileConnectionExist[j].Id);

                        // Only the first case name of each mapping is added. The same name can
                        // appear more than once when several checks or ids hit the same mapping.
                        liststrings.Add(testcasename.FirstOrDefault().FilesName);
                    }
                    _logger.Debug("ConnectionService.DeleteConnection method called.");
                    messageInfo.IsValid = false;                    
                }
                if (!String.IsNullOrWhiteSpace(schema))
                {
                    _logger.Debug("ConnectionService.DeleteConnection method called.");
                    messageInfo.IsValid = false;
                    messageInfo.Message = schema;
                }
                if (DataSourceConnectionExist.Count > 0)
                {
                    for (int j = 0; j < DataSourceConnectionExist.Count; j++)
                    {
                        var testcasename = getTestCaseName(DataSourceConnectionExist[j].Id);

                        liststrings.Add(testcasename.FirstOrDefault().FilesName);
                    }
                    _logger.Debug("ConnectionService.DeleteConnection method called.");
                    messageInfo.IsValid = false;
                }
                if (DataTargetConnectionExist.Count > 0)
                {
                    for (int j = 0; j < DataTargetConnectionExist.Count; j++)
                    {
                        var testcasename = getTestCaseName(DataTargetConnectionExist[j].Id);

                        liststrings.Add(testcasename.FirstOrDefault().FilesName);
                    }
                    _logger.Debug("ConnectionService.DeleteConnection method called.");
                    messageInfo.IsValid = false;
                }
                else if (fileConnectionExist.Count == 0 && String.IsNullOrWhiteSpace(schema)
                         && DataSourceConnectionExist.Count == 0)
                {
                    // Each id is saved and committed separately inside the loop. Ids deleted
                    // before a blocked id stay deleted. A commit exception is written to the
                    // console and the loop continues.
                    var deletes = DeleteConnections(connectionId[i]);
                    if (deletes)
                    {
                        messageInfo.IsValid = true;
                        _unitOfWork.Save();
                        try
                        {
                            _unitOfWork.Commit();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
            }
            string[] Testcasename = liststrings.ToArray();
            _logger.Debug("SourceService.DeleteConnection method called.");
            return Testcasename;
        }

        /// <summary>
        /// ETL_filevalidationdetail keeps ConnectionId as a string, so the numeric id is compared
        /// through ToString. The returned items carry only the mapping id in Id and are
        /// materialised here.
        /// </summary>
        private IEnumerable<ConnectionAllFormDataInformation> CheckConnectionInFIle(long connectionId)
        {
            _logger.Debug("ConnectionService.CheckConnectionInFIle method calling.");

            var fileConnection = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable()
                                                             .Where(x => x.ConnectionId == connectionId.ToString());
            var connection = fileConnection.Select(c => new ConnectionAllFormDataInformation { Id = c.MappingId });

            _logger.Debug("ConnectionService.CheckConnectionInFIle method called.");
            return connection.ToList();
        }
        
        /// <summary>
        /// The query is returned unexecuted. Each caller runs it with FirstOrDefault and reads the
        /// case name from FilesName.
        /// </summary>
        private IEnumerable<ConnectionAllFormDataInformation> getTestCaseName(long MappiingId)
        {
            _logger.Debug("ConnectionService.getTestCaseName method calling.");
            var mappingfiledetail = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().
                                                                             Where(x => x.MappingId == MappiingId);
            var testcasename = mappingfiledetail.Select(c => new ConnectionAllFormDataInformation { FilesName = c.CaseName });

            _logger.Debug("ConnectionService.getTestCaseName method called.");
            return testcasename;
        }

        /// <summary>
        /// The id is converted to a string before the query because ETL_schemadetail stores
        /// ConnectionId as text. The first matching value is returned, or null when none matches,
        /// and callers treat a non-blank result as "in use".
        /// </summary>
        private string CheckConnectionInSchema(long connectionId)
        {
            _logger.Debug("ConnectionService.CheckConnectionInSchema method calling.");
            var strId = connectionId.ToString();

            var schema = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable()
                                                             .Where(x => x.ConnectionId == strId);

            var connection = schema.Select(c => c.ConnectionId);
            _logger.Debug("ConnectionService.CheckConnectionInSchema method called.");
            return connection.FirstOrDefault();
        }

        /// <summary>
        /// Finds data-validation rows whose source connection is this id and returns their mapping
        /// ids as an unexecuted query. Callers materialise it with ToList.
        /// </summary>
        private IEnumerable<ConnectionAllFormDataInformation> CheckConnectionInDataSource(long connectionId)
        {
            _logger.Debug("ConnectionService.CheckConnectionInDataSource method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable()
                                                             .Where(x => x.SourceConnectionId == connectionId);
            var connection = dataSource.Select(c => new ConnectionAllFormDataInformation { Id = c.MappingId });
            _logger.Debug("ConnectionService.CheckConnectionInDataSource method called.");
            return connection;
        }

        /// <summary>
        /// Mirror of CheckConnectionInDataSource on TargetConnectionId. A connection used as both
        /// source and target of one mapping is reported by both checks.
        /// </summary>
        private IEnumerable<ConnectionAllFormDataInformation> CheckConnectionInDataTarget(long connectionId)
        {
            _logger.Debug("ConnectionService.CheckConnectionInDataTarget method calling.");
            var dataTarget = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable()
                                                             .Where(x => x.TargetConnectionId == connectionId);
            var connection = dataTarget.Select(c => new ConnectionAllFormDataInformation { Id = c.MappingId });
            _logger.Debug("ConnectionService.CheckConnectionInDataTarget method called.");
            return connection;
        }

        /// <summary>
        /// Soft delete: the row stays in ETL_connection with IsDeleted set, and most queries here
        /// filter on that flag. Nothing is saved here; DeleteConnection saves after a true result.
        /// </summary>
        private bool DeleteConnections(long connectionId)
        {
            _logger.Debug("SourceService.DeleteConnections method calling.");
            var connection = _unitOfWork.GetRepository<ETL_connection>().Queryable()
                                 .FirstOrDefault(x => x.ConnectionId == connectionId);

            if (connection == null)
            {
                return false;
            }
            connection.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_connection>().Update(connection);
            _logger.Debug("SourceService.DeleteConnections method called.");
            return true;
        }

        /// <summary>
        /// Sets the file type on the connection's ETL_fileconnection row, stages removal of its
        /// column and detail rows, and commits. The file connection row itself is kept. When no
        /// file connection row exists, IsValid is false and nothing is saved, including the staged
        /// deletions.
        /// </summary>
        public MessageInfo UpdateConnectionDetails(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDetails method calling.");
            var messageInfo = new MessageInfo();
            bool updateConnectionDetail = ValidateConnectionId(request.ConnectionId);

            var connectionDetail = UpdateConnectionDetail(request);

            var deleteColumnDetails = DeleteFileColumnDetails(request.ConnectionId);

            var deleteTableDetails = DeleteFileTableDetails(request.ConnectionId);


            messageInfo.IsValid = false;

            if (connectionDetail == false)
            {

                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();

            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateConnectionDetails method called.");
            return messageInfo;

        }

        private bool ValidateConnectionId(int connectionId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionId method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.IsDeleted == false);
            var count = existingData.Count(x => x.ConnectionId == connectionId && x.ConnectionId == connectionId
                                                                                     && x.IsDeleted == false);
            var doesExist = existingData.Select(x => x.ConnectionId);
            if (!doesExist.Contains(connectionId))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionId method called.");
            return count > 0;
        }

        /// <summary>
        /// Only ConnectionId and FileType change; all delimiter, header and trailer settings stay
        /// as stored. Returns false when the connection has no file connection row.
        /// </summary>
        private bool UpdateConnectionDetail(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDetail method calling.");
            var flatDelimitedForm = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                           .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (flatDelimitedForm == null)
            {
                return false;
            }
            flatDelimitedForm.ConnectionId = request.ConnectionId;
            flatDelimitedForm.FileType = request.FileType;

            _unitOfWork.GetRepository<ETL_fileconnection>().Update(flatDelimitedForm);
            _logger.Debug("ConnectionService.UpdateConnectionDetail method called.");
            return true;
        }

        /// <summary>
        /// Updates only the name and source of a connection. ValidateConnectionsId uses the
        /// present-or-count pattern, so its false branch is reached only if the count disagrees
        /// with the presence check. The update's lookup then decides IsValid.
        /// </summary>
        public MessageInfo UpdateConnection(ConnectionTable request)
        {
            _logger.Debug("ConnectionService.UpdateConnection method calling.");
            var messageInfo = new MessageInfo();

            var doesConnectionNameExist = ValidateConnectionsId(request.ConnectionId);
            if (doesConnectionNameExist == false)
            {
                messageInfo.Message = "Connection name already exist";
                messageInfo.IsValid = false;
                _logger.Debug("ConnectionService.UpdateConnection method called.");
                return messageInfo;
            }


            var updateconnectiondetails = UpdateConnections(request);
            messageInfo.IsValid = false;
            if (updateconnectiondetails == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateConnection method called.");
            return messageInfo;
        }

        private bool ValidateConnectionsId(int connectionId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionsId method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.IsDeleted == false);
            var count = existingData.Count(x => x.ConnectionId == connectionId && x.ConnectionId == connectionId
                                                                                     && x.IsDeleted == false);
            var doesExist = existingData.Select(x => x.ConnectionId);
            if (!doesExist.Contains(connectionId))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionsId method called.");
            return count > 0;
        }

        /// <summary>
        /// Overwrites ConnectionName and SourceID and leaves DataSource and Status untouched. The
        /// lookup has no IsDeleted filter, so soft-deleted connections can be renamed.
        /// </summary>
        private bool UpdateConnections(ConnectionTable request)
        {
            _logger.Debug("ConnectionService.UpdateConnections method calling.");
            var connection = _unitOfWork.GetRepository<ETL_connection>().Queryable()
                                 .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (connection == null)
            {
                return false;
            }
            connection.ConnectionId = request.ConnectionId;
            connection.ConnectionName = request.ConnectionName;
            connection.SourceID = request.SourceId;

            _unitOfWork.GetRepository<ETL_connection>().Update(connection);
            _logger.Debug("ConnectionService.UpdateConnections method called.");
            return true;
        }

        /// <summary>
        /// Applies the full set of delimited-file settings to the connection's file row and
        /// commits, with no validation step first. IsValid is false when the connection has no
        /// ETL_fileconnection row.
        /// </summary>
        public MessageInfo UpdateConnectionDetailsFiles(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionDetailsFiles method calling.");
            var messageInfo = new MessageInfo();

            var updateconnectiondetails = UpdateConnectionsDetailsFiles(request);
            messageInfo.IsValid = false;

            if (updateconnectiondetails == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateConnectionDetailsFiles method called.");
            return messageInfo;
        }

        private bool ValidateConnectionsDetailsFilesId(int connectionId)
        {
            _logger.Debug("ConnectionService.ValidateConnectionsDetailsFilesId method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable().Where(x => x.IsDeleted == false);
            var count = existingData.Count(x => x.ConnectionId == connectionId && x.ConnectionId == connectionId
                                                                                     && x.IsDeleted == false);
            var doesExist = existingData.Select(x => x.ConnectionId);
            if (!doesExist.Contains(connectionId))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateConnectionsDetailsFilesId method called.");
            return count > 0;
        }

        /// <summary>
        /// Same field copy as UpdateConnectionDetail_flatDelimitedForm. Every H_ and T_ field, both
        /// delimiters and the validation flags come from the request.
        /// </summary>
        private bool UpdateConnectionsDetailsFiles(ConnectionFlatFilesInformation request)
        {
            _logger.Debug("ConnectionService.UpdateConnectionsDetailsFiles method calling.");
            var flatDelimitedForm = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable()
                                           .Where(x => x.ConnectionId == request.ConnectionId).FirstOrDefault();

            if (flatDelimitedForm == null)
            {
                return false;
            }
            flatDelimitedForm.ConnectionId = request.ConnectionId;
            flatDelimitedForm.FileType = request.FileType;
            flatDelimitedForm.DataDelimiter = request.DataDelimiter;
            flatDelimitedForm.FileValidation = request.FileValidation;
            flatDelimitedForm.ColumnInformation = request.ColumnInformation;
            flatDelimitedForm.HeaderDetails = request.HeaderDetails;
            flatDelimitedForm.TrailerDetails = request.TrailerDetails;
            flatDelimitedForm.H_Marker = request.H_Marker;
            flatDelimitedForm.H_Delimiter = request.H_Delimiter;
            flatDelimitedForm.H_RowCount = request.H_RowCount;
            flatDelimitedForm.H_InfoRow = request.H_InfoRow;
            flatDelimitedForm.H_FileSequencePosition = request.H_FileSequencePosition;
            flatDelimitedForm.H_RecordCountPosition = request.H_RecordCountPosition;
            flatDelimitedForm.T_Marker = request.T_Marker;
            flatDelimitedForm.T_Delimiter = request.T_Delimiter;
            flatDelimitedForm.T_RowCount = request.T_RowCount;
            flatDelimitedForm.T_InfoRow = request.T_InfoRow;
            flatDelimitedForm.RowDelimiter = request.RowDelimiter;
            flatDelimitedForm.T_FileSequencePosition = request.T_FileSequencePosition;
            flatDelimitedForm.T_RecordCountPosition = request.T_RecordCountPosition;

            _unitOfWork.GetRepository<ETL_fileconnection>().Update(flatDelimitedForm);
            _logger.Debug("ConnectionService.UpdateConnectionsDetailsFiles method called.");
            return true;
        }

        /// <summary>
        /// Loads every ETL_connection row, deleted ones included, into memory before sorting. It
        /// returns a list of at most one item holding the highest ConnectionId. For example, ids 1,
        /// 4 and 9 give a single item with ConnectionId 9; an empty table gives an empty list.
        /// </summary>
        public IEnumerable<ConnectionInformation> CountTableOfConnections()
        {
            _logger.Debug("ConnectionService.CountTableOfConnections method calling.");
            var Connections = _unitOfWork.GetRepository<ETL_connection>().Queryable();
            var data = Connections.ToList().OrderByDescending(x => x.ConnectionId).
                       Take(1).Select(u => new ConnectionInformation
                       {
                           ConnectionId = u.ConnectionId,
                       }).ToList();
            _logger.Debug("ConnectionService.CountTableOfConnections method called.");
            return data;

        }

        /// <summary>
        /// Same top-one pattern over ETL_fileconnection. The file connection's own Id is returned
        /// in the ConnectionId field of the result.
        /// </summary>
        public IEnumerable<ConnectionInformation> GetFileConnectionId()
        {
            _logger.Debug("ConnectionService.GetFileConnectionId method calling.");
            var Connections = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable();
            var data = Connections.ToList().OrderByDescending(x => x.Id).
                       Take(1).Select(u => new ConnectionInformation
                       {
                           ConnectionId = u.Id,
                       }).ToList();
            _logger.Debug("ConnectionService.GetFileConnectionId method called.");
            return data;
        }

        /// <summary>
        /// Top-one pattern over ETL_fileconnectiondetail. The highest FileConnectionDetailsId is
        /// returned in ConnectionId.
        /// </summary>
        public IEnumerable<ConnectionInformation> GetFileDetailConnectionId()
        {
            _logger.Debug("ConnectionService.GetFileDetailConnectionId method calling.");
            var Details = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable();
            var data = Details.ToList().OrderByDescending(x => x.FileConnectionDetailsId).
                       Take(1).Select(u => new ConnectionInformation
                       {
                           ConnectionId = u.FileConnectionDetailsId,
                       }).ToList();
            _logger.Debug("ConnectionService.GetFileDetailConnectionId method called.");
            return data;
        }

        /// <summary>
        /// Returns live detail rows whose FileConnectionId equals the argument, that is the Id of
        /// an ETL_fileconnection row and not an ETL_connection id.
        /// </summary>
        public IEnumerable<FlatFileInformation> GetColumnDetailData(int fileConnectionId)
        {
            _logger.Debug("ConnectionService.GetColumnDetailData method calling.");
            var existingTableData = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable().
                                                   Where(x => x.FileConnectionId == fileConnectionId && x.IsDeleted == false);

            var data = existingTableData.Select(s =>
                   new FlatFileInformation()
                   {
                       fileConnectionId = s.FileConnectionId,
                       fileConnectionDetailId = s.FileConnectionDetailsId,
                       Path = s.Path,
                       TableName = s.TableName,
                       DataNode = s.DataNode,
                   }).ToList();
            _logger.Debug("ConnectionService.GetColumnDetailData method called.");
            return data;
        }

        /// <summary>
        /// The argument is compared with FileConnectionDetailsId, so it must be a detail-row id
        /// even though it is named after the file connection. Soft-deleted columns are excluded.
        /// </summary>
        public IEnumerable<FlatFileInformation> GetColumnDetailDataInformation(int fileConnectionId)
        {
            _logger.Debug("ConnectionService.GetColumnDetailDataInformation method calling.");
            var existingTableData = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable().
                                                   Where(x => x.FileConnectionDetailsId == fileConnectionId && x.IsDeleted == false);

            var data = existingTableData.Select(s =>
                   new FlatFileInformation()
                   {
                       fileColumnId = s.FileColumnsDetailsId,
                       fileConnectionDetailId = s.FileConnectionDetailsId,
                       columnName = s.ColumnName,
                       columnRange = s.ColumnRange,
                       alignment = s.ColumnAlignment,
                       columnPath = s.ColumnPath,
                   }).ToList();
            _logger.Debug("ConnectionService.GetColumnDetailDataInformation method called.");
            return data;
        }

        /// <summary>
        /// Inserts one file detail row and then the column rows parsed from request.columnName.
        /// Both are committed together and IsValid is true once the commit returns.
        /// </summary>
        public MessageInfo AddFlatFile(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.AddFlatFile method calling.");
            MessageInfo messageInfo = new MessageInfo();
            var file = SaveNewFlatFile(request);
            var column = SaveFileColumnDetails(request);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.AddFlatFile method called.");
            return messageInfo;
        }


        /// <summary>
        /// A non-null TableName overwrites request.FilesName on the caller's object before
        /// FilesName is stored as the row's TableName. The parent link comes from
        /// request.ConnectionId.
        /// </summary>
        private ETL_fileconnectiondetail SaveNewFlatFile(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewFlatFile method calling.");
            if (request.TableName != null)
            {
                request.FilesName = request.TableName;
            }
            var CreateFiles = new ETL_fileconnectiondetail()
            {
                FileConnectionId = request.ConnectionId,
                Path = request.Path,
                TableName = request.FilesName,
                DataNode = request.DataNode
            };
            CreateFiles = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Insert(CreateFiles);
            _logger.Debug("ConnectionService.SaveNewFlatFile method called.");
            return CreateFiles;
        }

        /// <summary>
        /// Splits columnName on commas. If the whole string contains a colon, each entry is also
        /// split on colons: three parts give name, range and alignment with the shared path; two
        /// parts give name and path with the shared range and alignment; other counts are skipped.
        /// For example, "Id:1-5:L,Name:/a/b" yields (Id, 1-5, L, columnPath) and (Name,
        /// columnRange, alignment, /a/b). Without a colon, each entry becomes a name with the
        /// shared attributes.
        /// </summary>
        private ETL_filecolumnsdetail SaveFileColumnDetails(FlatFileInformation request)
        {
            ETL_filecolumnsdetail CreateFilesColumn = new ETL_filecolumnsdetail();
            _logger.Debug("ConnectionService.SaveFileColumnDetails method calling.");
            // A null columnName throws here. An empty string gives one entry, so one column row
            // with an empty name is inserted.
            if (request.columnName.Contains(":"))
            {
                foreach (var column in request.columnName.Split(','))
                {
                    var dataFiles = column.Split(':');

                    if (dataFiles.Length == 3)
                    {
                        CreateFilesColumn = new ETL_filecolumnsdetail()
                        {
                            ColumnName = dataFiles[0],
                            ColumnRange = dataFiles[1],
                            ColumnAlignment = dataFiles[2],
                            ColumnPath = request.columnPath
                        };
                        CreateFilesColumn = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Insert(CreateFilesColumn);
                        continue;
                    }
                    if (dataFiles.Length == 2)
                    {
                        CreateFilesColumn = new ETL_filecolumnsdetail()
                        {
                            ColumnName = dataFiles[0],
                            ColumnRange = request.columnRange,
                            ColumnAlignment = request.alignment,
                            ColumnPath = dataFiles[1]
                        };
                        CreateFilesColumn = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Insert(CreateFilesColumn);
                        continue;
                    }

                }
            }
            else
            {
                foreach (var column in request.columnName.Split(','))
                {

                    CreateFilesColumn = new ETL_filecolumnsdetail()
                    {
                        ColumnName = column,
                        ColumnRange = request.columnRange,
                        ColumnAlignment = request.alignment,
                        ColumnPath = request.columnPath
                    };
                    CreateFilesColumn = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Insert(CreateFilesColumn);
                }
                _logger.Debug("ConnectionService.SaveFileColumnDetails method called.");
            }
            // The last row inserted is returned. When no entry matched two or three parts, this is
            // the empty entity created at the top, which was never inserted.
            return CreateFilesColumn;
        }

        /// <summary>
        /// The argument is compared with FileColumnsDetailsId, so it identifies a column row. That
        /// column is soft-deleted and committed immediately, and its parent detail id is returned
        /// in ConnectionId. No matching row leads to a NullReferenceException on the result.
        /// </summary>
        public ConnectionTable DeleteFlatFileTableData(int connectionId)
        {
            _logger.Debug("ConnectionService.DeleteFlatFileTableData method calling.");

            var result = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable()
                                .FirstOrDefault(x => x.FileColumnsDetailsId == connectionId);
            var flatData = new ConnectionTable();
            flatData.ConnectionId = result.FileConnectionDetailsId;
            result.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Update(result);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            flatData.IsValid = true;
            _logger.Debug("ConnectionService.DeleteFlatFileTableData method called.");
            return flatData;

        }

        /// <summary>
        /// Soft-deletes one file detail row and commits at once. Its column rows keep IsDeleted
        /// false. The returned object has IsValid true together with the fixed Message text.
        /// </summary>
        public ConnectionTable DeleteFlatFile(int fileConnectionDetailsId)
        {
            _logger.Debug("ConnectionService.DeleteFlatFile method calling.");

            var result = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable()
                                .FirstOrDefault(x => x.FileConnectionDetailsId == fileConnectionDetailsId);
            var flatData = new ConnectionTable();
            flatData.FileConnectionDetailsId = result.FileConnectionDetailsId;
            result.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Update(result);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            flatData.IsValid = true;
            flatData.Message = "Column is not deleted.";
            _logger.Debug("ConnectionService.DeleteFlatFile method called.");
            return flatData;
        }
        private ConnectionTable DeleteColumn(int fileConnectionDetailsId)
        {
            _logger.Debug("ConnectionService.DeleteColumn method calling.");
            var result = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable()
                                .FirstOrDefault(x => x.FileConnectionDetailsId == fileConnectionDetailsId);
            var flatData = new ConnectionTable();
            flatData.ConnectionId = result.FileConnectionDetailsId;
            result.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Update(result);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            flatData.IsValid = true;
            _logger.Debug("ConnectionService.DeleteColumn method called.");
            return flatData;
        }

        /// <summary>
        /// Reads the data source by id without an IsDeleted filter and returns its database type
        /// and file location fields (path, file server, share location).
        /// </summary>
        public IEnumerable<ConnectionTable> GetDataSource(int sourceId)
        {
            _logger.Debug("ConnectionService.GetDataSource method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable().
                                          Where(x => x.SourceId == sourceId);

            var data = dataSource.Select(c => new ConnectionTable
            {
                SourceId = c.SourceId,
                SourceDatabase = c.SourceDatabase,
                Path = c.Path,
                FileServer = c.FileServer,
                ShareLocation = c.ShareLocation,
            });
            _logger.Debug("ConnectionService.GetDataSource method called.");
            return data.ToList();
        }

        /// <summary>
        /// Computes one ConnectionExist flag from the same four usage checks DeleteConnection uses.
        /// It then joins the connection's ETL_fileconnection rows with its ETL_connection row. The
        /// flag is copied into every result row, so the caller can tell whether the connection is
        /// still referenced by mappings or schemas.
        /// </summary>
        public IEnumerable<ConnectionAllFormDataInformation> GetFileFormsData(int connectionId)
        {
            _logger.Debug("ConnectionService.GetFileFormsData method calling.");
            bool ConnectionExist = false;

            var file = CheckConnectionInFIle(connectionId);
            List<ConnectionAllFormDataInformation> fileConnectionExist = file.ToList();

            var schema = CheckConnectionInSchema(connectionId);

            var datasource = CheckConnectionInDataSource(connectionId);
            List<ConnectionAllFormDataInformation> DataSourceConnectionExist = datasource.ToList();

            var dataTarget = CheckConnectionInDataTarget(connectionId);
            List<ConnectionAllFormDataInformation> DataTargetConnectionExist = dataTarget.ToList();
            if (fileConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }
            if (!String.IsNullOrWhiteSpace(schema))
            {
                ConnectionExist = true;
            }
            if (DataSourceConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }
            if (DataTargetConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }

            var dataSource = _unitOfWork.GetRepository<ETL_connection>().Queryable().
                                   Where(x => x.ConnectionId == connectionId);
            var connectionInformation = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable().
                                          Where(x => x.ConnectionId == connectionId);
            // Inner join, so a connection without a file connection row returns an empty list even
            // when the connection exists.
            var data = connectionInformation.Join(dataSource, f => f.ConnectionId, s => s.ConnectionId,
               (f, s) => new ConnectionAllFormDataInformation
               {
                   ConnectionId = f.ConnectionId,
                   FileType = f.FileType,
                   Id = f.Id,
                   SourceID = s.SourceID,
                   ConnectionExist = ConnectionExist,
                   RowDelimiter = f.RowDelimiter,
                   DataDelimiter = f.DataDelimiter,
                   FileValidation = f.FileValidation,
                   ColumnInformation = f.ColumnInformation,
                   HeaderDetails = f.HeaderDetails,
                   TrailerDetails = f.TrailerDetails,
                   H_Marker = f.H_Marker,
                   H_Delimiter = f.H_Delimiter,
                   H_RowCount = f.H_RowCount,
                   H_InfoRow = f.H_InfoRow,
                   H_FileSequencePosition = f.H_FileSequencePosition,
                   H_RecordCountPosition = f.H_RecordCountPosition,
                   T_Marker = f.T_Marker,
                   T_Delimiter = f.T_Delimiter,
                   T_RowCount = f.T_RowCount,
                   T_InfoRow = f.T_InfoRow,
                   T_FileSequencePosition = f.T_FileSequencePosition,
                   T_RecordCountPosition = f.T_RecordCountPosition,

               }).ToList();
            // Runs one extra query per returned row to fill SourceName. A missing source leaves it
            // null.
            data.ForEach(user =>
            {
                user.SourceName = GetSourceNameById(user.SourceID);
            });

            _logger.Debug("ConnectionService.GetFileFormsData method called.");
            return data.ToList();
        }

        /// <summary>
        /// Database counterpart of GetFileFormsData: the same four usage checks set
        /// ConnectionExist, then database-detail rows are joined with the connection row. The
        /// stored password is returned decrypted. A connection without a database-detail row yields
        /// an empty list.
        /// </summary>
        public IEnumerable<ConnectionAllFormDataInformation> GetDatabaseFormsData(int connectionId)
        {
            _logger.Debug("ConnectionService.GetDatabaseFormsData method calling.");
            bool ConnectionExist = false;

            var file = CheckConnectionInFIle(connectionId);
            List<ConnectionAllFormDataInformation> fileConnectionExist = file.ToList();

            var schema = CheckConnectionInSchema(connectionId);

            var datasource = CheckConnectionInDataSource(connectionId);
            List<ConnectionAllFormDataInformation> DataSourceConnectionExist = datasource.ToList();

            var dataTarget = CheckConnectionInDataTarget(connectionId);
            List<ConnectionAllFormDataInformation> DataTargetConnectionExist = dataTarget.ToList();
            if (fileConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }
            if (!String.IsNullOrWhiteSpace(schema))
            {
                ConnectionExist = true;
            }
            if (DataSourceConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }
            if (DataTargetConnectionExist.Count > 0)
            {
                ConnectionExist = true;
            }
            var connectionData = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable()
                                 .Where(x => x.ConnectionId == connectionId);
            var dataSource = _unitOfWork.GetRepository<ETL_connection>().Queryable()
                                         .Where(x => x.ConnectionId == connectionId);
            var data = connectionData.Join(dataSource, c => c.ConnectionId, p => p.ConnectionId,
                            (c, p) => new ConnectionAllFormDataInformation
                            {
                                SourceDatabase = p.DataSource,
                                ConnectionId = p.ConnectionId,
                                ConnectionExist = ConnectionExist,
                                Status = p.Status,
                                DataBaseType = p.DataSource,
                                ConnectionName = p.ConnectionName,
                                SourceID = p.SourceID,
                                ServiceId = c.ServiceId,
                                ServiceName = c.ServiceName,
                                AuthenticationType = c.AuthenticationType,
                                ServerName = c.ServerName,
                                PortNumber = c.PortNumber,
                                DatabaseName = c.DatabaseName,
                                Username = c.Username,
                                Userpassword = c.Userpassword,
                                Role = c.Role,
                                DBSchema = c.DBSchema,
                                AccountName = c.AccountName,
                                Warehouse = c.Warehouse
                            }).ToList();
            data.ForEach(user =>
            {
                // Decryption happens after the query has been materialised by ToList, so
                // DecryptText runs in memory for each row. Blank stored passwords come back as
                // null.
                user.Userpassword = PasswordDecrypt(user.Userpassword);
                user.SourceName = GetSourceNameById(user.SourceID);
            });
            _logger.Debug("ConnectionService.GetDatabaseFormsData method called.");
            return data.ToList();

        }

        /// <summary>
        /// Returns the sourceName of the first data source with this id, or null when none exists.
        /// Deleted sources are included.
        /// </summary>
        public string GetSourceNameById(int sourceId)
        {
            _logger.Debug("ConnectionService.GetSourceNameById method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var schemaSource = dataSource.Where(u => u.SourceId == sourceId).Select(y => y.sourceName).FirstOrDefault();
            _logger.Debug("ConnectionService.GetSourceNameById method called.");
            return schemaSource;
        }

        /// <summary>
        /// A null, empty or whitespace value returns null without calling DecryptText. Only real
        /// stored text reaches the decryption service.
        /// </summary>
        private string PasswordDecrypt(string password)
        {
            _logger.Debug("ConnectionService.PasswordDecrypt method called.");
            if (string.IsNullOrWhiteSpace(password))
            {
                return null;
            }
            return _encryptionService.DecryptText(password);
        }

        /// <summary>
        /// Stages a new column row from the request. Save and Commit run only when columnName is
        /// not the empty string, and a null columnName does count as non-empty here. IsValid is
        /// true in both cases, even when nothing was committed.
        /// </summary>
        public MessageInfo AddFileInformation(ColumnInformation request)
        {
            _logger.Debug("ConnectionService.AddFileInformation method calling.");
            MessageInfo messageInfo = new MessageInfo();
            var file = SaveNewFile(request);
            if (request.columnName != "")
            {
                _unitOfWork.Save();
                _unitOfWork.Commit();
            }
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.AddFileInformation method called.");
            return messageInfo;
        }

        /// <summary>
        /// request.FileConnectionId is used as a column row id by both the name check and the
        /// update. The name is refused when it belongs to a different column row. IsValid is false
        /// when no column row has that id.
        /// </summary>
        public MessageInfo UpdateFileInformation(ColumnInformation request)
        {
            _logger.Debug("ConnectionService.UpdateFileInformation method calling.");
            MessageInfo messageInfo = new MessageInfo();
            var doesColumnNameExist = ValidateColumnName(request.FileConnectionId, request.columnName);

            if (doesColumnNameExist == false)
            {
                messageInfo.Message = "Connection name already exist";
                messageInfo.IsValid = false;
                _logger.Debug("ConnectionService.UpdateFileInformation method called.");
                return messageInfo;
            }

            var column = UpdateColumnDetail(request);
            messageInfo.IsValid = false;

            if (column == false)
            {
                return messageInfo;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("ConnectionService.UpdateFileInformation method called.");
            return messageInfo;
        }

        /// <summary>
        /// True when no column row anywhere has the name, or when the row that has it is the one
        /// with this id. For example, column 11 named Amount: id 11 with Amount counts 1 and
        /// returns true; id 12 with Amount finds the name, counts 0 and returns false. Deleted rows
        /// and rows under other files also count.
        /// </summary>
        private bool ValidateColumnName(int FileConnectionId, string columnName)
        {
            _logger.Debug("ConnectionService.ValidateColumnName method calling.");
            var existingData = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable();
            var count = existingData.Count(x => x.ColumnName == columnName && x.FileColumnsDetailsId == FileConnectionId);
            var doesExist = existingData.Select(x => x.ColumnName);
            if (!doesExist.Contains(columnName))
            {
                return true;
            }
            _logger.Debug("ConnectionService.ValidateColumnName method called.");
            return count > 0;
        }

        /// <summary>
        /// Matches FileColumnsDetailsId against request.FileConnectionId and overwrites name, path,
        /// range and alignment. Returns false when no such column row exists.
        /// </summary>
        private bool UpdateColumnDetail(ColumnInformation request)
        {
            _logger.Debug("ConnectionService.UpdateColumnDetail method calling.");
            var fileInformation = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable()
                                           .Where(x => x.FileColumnsDetailsId == request.FileConnectionId).FirstOrDefault();

            if (fileInformation == null)
            {
                return false;
            }

            fileInformation.ColumnName = request.columnName;
            fileInformation.ColumnPath = request.columnPath;
            fileInformation.ColumnRange = request.columnRange;
            fileInformation.ColumnAlignment = request.alignment;

            _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Update(fileInformation);
            _logger.Debug("ConnectionService.UpdateColumnDetail method called.");
            return true;
        }

        /// <summary>
        /// Stages a column row under the detail row whose id is in request.FileConnectionId. The
        /// entity returned is whatever Insert gives back.
        /// </summary>
        private ETL_filecolumnsdetail SaveNewFile(ColumnInformation request)
        {
            _logger.Debug("ConnectionService.SaveNewFile method calling.");
            var CreateFiles = new ETL_filecolumnsdetail()
            {
                FileConnectionDetailsId = request.FileConnectionId,
                ColumnName = request.columnName,
                ColumnPath = request.columnPath,
                ColumnRange = request.columnRange,
                ColumnAlignment = request.alignment,
            };
            CreateFiles = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Insert(CreateFiles);
            _logger.Debug("ConnectionService.SaveNewFile method called.");
            return CreateFiles;
        }

        /// <summary>
        /// Sends an FTP directory-list request to the URI in fileServerLocation and reads the reply
        /// line by line. Each line keeps only the text after its last slash, so "dir/a.csv" becomes
        /// "a.csv". Reading stops at the first empty line or end of stream. No credentials are set
        /// on the request here.
        /// </summary>
        public List<string> GetFileServerFile(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.GetFileServerFile method calling.");
            List<string> fileChange = new List<string>();
            try
            {
                var ftpRequest = (FtpWebRequest)WebRequest.Create(request.fileServerLocation);
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                using var response = (FtpWebResponse)ftpRequest.GetResponse();
                using StreamReader sr = new StreamReader(response.GetResponseStream());
                string files = sr.ReadLine();

                while (!string.IsNullOrEmpty(files))
                {
                    var s = files.Split('/');
                    files = s[s.Count() - 1];

                    fileChange.Add(files);
                    files = sr.ReadLine();
                }
                return fileChange;
            }
            catch (Exception e)
            {
                // Any failure replaces the list with a new empty one. Names read before the
                // exception are dropped, and callers cannot tell an error from an empty directory.
                e.Data["SomeData"] = fileChange = new List<string>() ;
                return fileChange;
            }
        }
        
        /// <summary>
        /// Returns the names of the immediate subdirectories of a local or UNC path. A missing path
        /// makes GetDirectories throw before the Exists check, and the catch turns that into an
        /// empty list.
        /// </summary>
        public List<string> GetFileChange(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.GetFileChange method calling.");
            List<string> fileChange = new List<string>();
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(request.fileServerLocation);
                DirectoryInfo[] directories = directoryInfo.GetDirectories();

                if (directoryInfo.Exists)
                {
                    for (int i = 0; i < directories.Length; i++)
                    {
                        DirectoryInfo subDirectory = new DirectoryInfo(directories[i].FullName);
                        fileChange.Add(directories[i].Name);
                    }
                }
                return fileChange;
            }
            catch (Exception s)
            {
                s.Data["SomeData"] = fileChange = new List<string>();
                return fileChange;
            }

        }
        /// <summary>
        /// Returns the file names directly in the folder, then "subfolder/file" entries for each
        /// immediate subfolder, one level deep. For example, a.csv at the root and b.csv in in
        /// gives ["a.csv", "in/b.csv"].
        /// </summary>
        public List<string> GetFileChangeData(FlatFileInformation request)
        {
            _logger.Debug("ConnectionService.GetFileChangeData method calling.");
            List<string> fileChange = new List<string>();
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(request.fileServerLocation);

                FileInfo[] fileinfo = directoryInfo.GetFiles();

                DirectoryInfo[] directories = directoryInfo.GetDirectories();

                if (fileinfo.Length != 0)
                {
                    for (int i = 0; i < fileinfo.Length; i++)
                    {
                        fileChange.Add(fileinfo[i].Name);
                    }
                }

                if (directoryInfo.Exists)
                {
                    for (int i = 0; i < directories.Length; i++)
                    {
                        DirectoryInfo subDirectory = new DirectoryInfo(directories[i].FullName);

                        FileInfo[] subfiles = subDirectory.GetFiles();

                        if (subDirectory.Exists)
                        {

                            foreach (var f in subfiles)
                            {
                                fileChange.Add(directories[i].Name + "/" + f.Name);
                            }
                        }
                    }
                }

                return fileChange;

            }
            catch (Exception e)
            {
                // Unlike the other listing methods, a failure returns a one-item list holding the
                // exception message. A caller sees the message as if it were a file name.
                e.Data[e.Message] = fileChange = new List<string>();
                fileChange.Add(e.Message);
                return fileChange;
            }
        }

        /// <summary>
        /// Chooses a driver by exact DataBaseType text, builds its connection string through the
        /// common service, and reports whether a connection can be opened. Failures come back as
        /// IsValid false with the driver's message. Unknown type strings return the MessageInfo
        /// untouched.
        /// </summary>
        public MessageInfo TestConnection(ConnectionInformation request)
        {
            _logger.Debug("ConnectionService.TestConnection method calling.");
            var messageInfo = new MessageInfo();
            if (request.DataBaseType == "MySQL")
            {
                string conStrInitial = _commonService.GetConnectionString(request);
                using (MySqlConnection mycon = new MySqlConnection(conStrInitial))
                {
                    messageInfo = WriteExceptionLog(messageInfo, mycon, "MySQL");
                }
            }
            else if (request.DataBaseType == "Oracle")
            {
                string conStrInitial = _commonService.GetConnectionString(request);
                using (OracleConnection myCon = new OracleConnection(conStrInitial))
                {
                    messageInfo = WriteExceptionLog(messageInfo, myCon, "Oracle");
                }
            }
            else if (request.DataBaseType == "SQLServer")
            {
                using (SqlConnection myConnection = new SqlConnection())
                {
                    myConnection.ConnectionString = _commonService.GetConnectionString(request);
                    messageInfo = WriteExceptionLog(messageInfo, myConnection, "SQLServer");
                }
            }
            else if (request.DataBaseType == "Postgre")
            {
                string conStrInitial = _commonService.GetConnectionString(request);
                // The Npgsql connection is not wrapped in a using block. WriteExceptionLog
                // disposes it on both the success and failure paths.
                NpgsqlConnection npgsqlConnection = new NpgsqlConnection(conStrInitial);
                messageInfo = WriteExceptionLog(messageInfo, npgsqlConnection, "Postgre");
            }
            else if (request.DataBaseType == "MongoDB")
            {
                try
                {
                    string conStrInitial = _commonService.GetConnectionString(request);

                    var dbClient = new MongoClient(conStrInitial);
                    // The MongoDB client does not contact the server when it is constructed.
                    // Listing databases forces a round trip, so an unreachable host or bad
                    // credentials surface here as an exception.
                    var list = dbClient.ListDatabases().ToList();
                    messageInfo.Message = "Connection Build Sucessfully";
                    messageInfo.IsValid = true;
                    _logger.Debug("ConnectionService.TestConnection.MongoDB method called.");
                }
                catch (System.Exception e)
                {
                    messageInfo.Message = e.Message;
                    messageInfo.IsValid = false;
                    _logger.Debug("ConnectionService.TestConnection.MongoDB method called.");

                }
            }
            else if (request.DataBaseType == "IBMDB2")
            {
                // An exception raised while building the string or the OleDb connection is only
                // written to the console, leaving the MessageInfo as it was. Open failures are
                // still caught inside WriteExceptionLog.
                try
                {
                    string conStrInitial = _commonService.GetConnectionString(request);
                    OleDbConnection myConnection = new OleDbConnection(conStrInitial);
                    messageInfo = WriteExceptionLog(messageInfo, myConnection, "IBMDB2");
                }
                catch (Exception e )
                {
                    Console.WriteLine(e);
                }
            }
            else if (request.DataBaseType == "SnowflakeDB")
            {
                using (IDbConnection conn = new SnowflakeDbConnection())
                {
                    string conStrInitial = _commonService.GetConnectionString(request);
                    conn.ConnectionString = conStrInitial;
                    messageInfo = WriteExceptionLog(messageInfo, conn, "SnowflakeDB");
                }
            }
            _logger.Debug("ConnectionService.TestConnection method called.");
            return messageInfo;
        }

        /// <summary>
        /// The connection is passed as dynamic, so one method serves MySQL, Oracle, SQL Server,
        /// Npgsql, OleDb and Snowflake connections. Open and Dispose are bound at run time. A
        /// successful Open sets IsValid true; any exception from Open puts its message into Message
        /// and sets IsValid false. The connection is disposed on both paths.
        /// </summary>
        private MessageInfo WriteExceptionLog(MessageInfo messageInfo, dynamic connection, string connectionName)
        {
            try
            {
                connection.Open();
                messageInfo.Message = "Connection Build Sucessfully";
                messageInfo.IsValid = true;
                connection.Dispose();
                _logger.Debug("ConnectionService.TestConnection." + connectionName + " method called.");
            }
            catch (Exception ex)
            {
                messageInfo.Message = ex.Message;
                messageInfo.IsValid = false;
                connection.Dispose();
                _logger.Debug("ConnectionService.TestConnection." + connectionName + " method called.");
            }

            return messageInfo;
        }

        /// <summary>
        /// Reads JSON text produced for one collection by MongoDB's listCollections command. It
        /// takes property names from the validator schema and the required list, and returns one
        /// partial record per pairing of a property with a required entry. Each record lacks its
        /// closing brace; MetaDataConnection adds the remaining fields and the brace. An input with
        /// no "properties" text, or without "status" after it, produces nothing.
        /// </summary>
        public List<string> validateMongoData(List<string> directories, string Table)
        {
            List<string> finalColumnValue = new List<string>();

            List<string> mergeColumnValue = new List<string>();

            int lengthVar = 0;

            List<string> finalRequiredValue = new List<string>();

            directories.ForEach(y =>
            {
                // Splitting on the word "properties" leaves the schema text before it in lines[0],
                // where "required" is looked for. Each later piece starts at a properties object.
                List<string> lines = new List<string>(y.Split(new string[] { "properties" }, StringSplitOptions.None));

                if (lines.Count > 1)
                {
                    for (int i = 1; i < lines.Count; i++)
                    {
                        // Drops the first four characters after the split word, the closing quote
                        // and the " : " separator as laid out by ToJson, so the piece begins at
                        // the opening brace.
                        string target = lines[i].Remove(0, 4);
                        List<string> split = new List<string>(target.Split(new string[] { "status" }, StringSplitOptions.None));
                        if (split.Count > 0)
                        {
                            // Text up to the last comma before "status" is kept. Whether "status"
                            // actually followed decides whether the cut also stops at the last
                            // closing brace and then restores "}}" to balance the object for
                            // JObject.Parse.
                            var newLineIndex = split[0].LastIndexOf(',');
                            string targetData = split[0].Remove(newLineIndex);
                            string json = "";
                            string firstTargetData = "";
                            if (split.Count > 1)
                            {
                                var newLineIndex1 = targetData.LastIndexOf('}');
                                firstTargetData = targetData.Remove(newLineIndex1);
                                var checkData = firstTargetData.Contains("} }");
                                if (!checkData)
                                {
                                    firstTargetData += "}}";
                                }
                                json = firstTargetData;
                                // lengthVar is above 1 only when "status" appeared after the
                                // properties text. Only that case produces any output in the
                                // pairing loop below.
                                lengthVar = split.Count;
                            }
                            else
                            {
                                json = targetData;
                                json += "}}";
                                lengthVar = split.Count;
                            }

                            // Only top-level property names are taken, so nested object fields are
                            // not listed as columns. Parse throws on text that the trimming above
                            // left unbalanced.
                            IList<JToken> keys = JObject.Parse(json);

                            for (int index = 0; index < keys.Count; index++)
                            {
                                string columnVAlue = ((JProperty)keys[index]).Name;
                                finalColumnValue.Add(columnVAlue);
                            }

                            var gettingRequiredData = new List<string>(lines[0].Split(new string[] { "required" }, StringSplitOptions.None));
                            if (gettingRequiredData.Count > 1)
                            {
                                // Takes the text between the first and second colon after
                                // "required", cuts at its last comma and last ']', then removes
                                // '[' and spaces before splitting on commas. Entries keep their
                                // quotes, for example "\"a\"".
                                string[] words = gettingRequiredData[1].Split(':');
                                var newlineIndex = words[1].LastIndexOf(',');
                                var removeLastData = words[1].Remove(newlineIndex);
                                var newlineIndex1 = removeLastData.LastIndexOf(']');
                                var removeLastData1 = removeLastData.Remove(newlineIndex1);
                                var removeFirstData = removeLastData1.Replace("[", "");
                                var removeAllData = removeFirstData.Replace(" ", "");
                                finalRequiredValue = new List<string>(removeAllData.Split(new string[] { "," }, StringSplitOptions.None));
                            }
                        }
                    }
                }
            });

            string nullData = "";
            finalColumnValue.ForEach(x =>
            {
                finalRequiredValue.ForEach(y =>
                {
                    // Quotes the property name so it can be compared with the still-quoted
                    // required entries. For columns a and b with required ["\"a\""], a gets
                    // Required "a" and b gets an empty Required.
                    var columnDataWithQuote = "\"" + x + "\"";

                    if (lengthVar > 1)
                    {
                        if (columnDataWithQuote == y) // Comparing ColumnData
                        {
                            // The pairing runs once per required entry. A property compared with
                            // several entries gets one filled record and empty ones; the caller
                            // removes exact duplicates with Distinct.
                            string target = "{Property_Name: " + '"' + x + '"' + ",Required: " + '"' + x + '"' + ",Collection_NAME: " + '"' + Table + '"';
                            mergeColumnValue.Add(target);
                        }
                        else
                        {
                            string notData = "{Property_Name: " + '"' + x + '"' + ",Required: " + '"' + nullData + '"' + ",Collection_NAME: " + '"' + Table + '"';
                            mergeColumnValue.Add(notData);
                        }
                    }
                });
            });

            return mergeColumnValue;
        }


        /// <summary>
        /// Returns one text record per catalog column, with unquoted keys: each field of the column
        /// query becomes NAME : "value", and matches against the engine's constraint query add
        /// CONSTRAINTS. Any type not named in the branches falls into the last branch, which uses
        /// the DB2 OleDb provider. A connection that cannot be opened, or a MongoDB database with
        /// no collections, returns ["Invalid"]. Credentials come straight from the request, not
        /// from stored encrypted values.
        /// </summary>
        public string[] MetaDataConnection(ConnectionMetaData request)
        {

            _logger.Debug("ConnectionService.MetaDataConnection method calling.");
            string[] MetaTableData = new string[] { };
            DataTable dtMetaData = new DataTable();

            if (request.DataBaseType == "MySQL")
            {
                string conString = "server=" + request.ServerName + ";port=" + request.PortNumber + ";database=" + request.DatabaseName + ";" +
                   "uid=" + request.Username + ";password=" + request.Userpassword + ";";


                string constraint = conString;
                MySqlConnection mySqlConnection = new MySqlConnection(constraint);

                try
                {
                    // The constraint query reads key-column usage for the requested schema only.
                    // Columns load into dtMetaData as 0 COLUMN_NAME, 1 CONSTRAINT_NAME, 2
                    // REFERENCED_COLUMN_NAME and 3 REFERENCED_TABLE_NAME, the indexes used in the
                    // matching loop below.
                    using (MySqlCommand myConstra = new MySqlCommand("select  distinct COLUMN_NAME, CONSTRAINT_NAME,REFERENCED_COLUMN_NAME, REFERENCED_TABLE_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_SCHEMA=@schema ;", mySqlConnection))
                    {
                        myConstra.Parameters.AddWithValue("@schema", request.DatabaseName);

                        try
                        {
                            mySqlConnection.Open();

                        }
                        catch
                        {
                            // An open failure is reported as a single "Invalid" element rather
                            // than an exception. The finally block below still disposes the
                            // connection.
                            MetaTableData = new string[] { "Invalid" };
                            return MetaTableData;
                        }
                        MySqlDataReader readerCon = myConstra.ExecuteReader();
                        dtMetaData.Load(readerCon);
                        readerCon.Close();
                    }
                    using (MySqlCommand metaData = new MySqlCommand("SELECT COLUMN_TYPE as LENGTH,TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME,DATA_TYPE,IS_NULLABLE FROM `INFORMATION_SCHEMA`.`columns` WHERE  TABLE_SCHEMA=@schema", mySqlConnection))
                    {
                        metaData.Parameters.AddWithValue("@schema", request.DatabaseName);

                        // The reader is forward-only, so the column query runs once to count rows
                        // and size the array, then again to fill it.
                        MySqlDataReader reader = metaData.ExecuteReader();
                        int count = 0;
                        while (reader.Read())
                        {
                            count++;
                        }
                        reader.Close();
                        reader = metaData.ExecuteReader();

                        MetaTableData = new string[count];
                        int i = 0;
                        string Column_Name = string.Empty;
                        string Constraints = string.Empty;
                        string references = string.Empty;
                        object Name = new object();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {


                                string columnWise = string.Empty;

                                for (int j = 0; j < reader.FieldCount; j++)
                                {
                                    string name = reader.GetName(j);

                                    if (reader.IsDBNull(j))
                                    {
                                        Name = string.Empty;
                                    }
                                    else
                                    {
                                        Name = reader.GetValue(j);
                                    }
                                    Constraints = string.Empty;
                                    // Every field value, not only COLUMN_NAME, is compared
                                    // case-insensitively with the constraint rows. A match on the
                                    // referenced column stores the constraint, referenced column
                                    // and referenced table. A match on the key column sets
                                    // Constraints and stops scanning. A table name equal to a key
                                    // column name is annotated as well.
                                    foreach (DataRow data in dtMetaData.Rows)
                                    {
                                        if (Name.ToString().ToUpper().Trim() == data[2].ToString().ToUpper().Trim())
                                        {

                                            Constraints = data[1].ToString();
                                            references = data[2].ToString();
                                            Column_Name = data[3].ToString();

                                        }
                                        if (Name.ToString().ToUpper().Trim() == data[0].ToString().ToUpper().Trim())
                                        {
                                            if (!string.IsNullOrEmpty(Name.ToString().ToUpper().Trim())
                                                || !string.IsNullOrEmpty(data[0].ToString().ToUpper().Trim()))
                                            {
                                                Constraints = data[1].ToString();
                                                break;
                                            }
                                        }
                                    }


                                    if (string.IsNullOrEmpty(Constraints))
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"" + Name + '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name + '"';
                                        }
                                    }
                                    else if (Constraints.Trim().ToUpper() == "PRIMARY")
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"." + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Constraints + '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Constraints + '"';
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Constraints + "," + references + "," + Column_Name + '"';
                                        }
                                        else if (string.IsNullOrEmpty(references) && string.IsNullOrEmpty(references))
                                        {
                                            columnWise = columnWise + "," + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + " " + '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Constraints + "," + references + "," + Column_Name + '"';
                                        }
                                    }
                                }

                                // If no field was annotated, the row still gets a CONSTRAINTS key
                                // holding whatever Constraints holds after the last field, usually
                                // empty. Every record therefore has the key.
                                if (!columnWise.Contains("CONSTRAINTS"))
                                {
                                    columnWise = columnWise + ", CONSTRAINTS : " + '"' + Constraints + '"';
                                }
                                columnWise += "}";
                                MetaTableData[i] = columnWise.ToString();
                                i++;
                            }
                        }

                        reader.Close();
                    }
                    mySqlConnection.Dispose();
                }
                finally
                {

                    if (mySqlConnection != null)
                        ((IDisposable)mySqlConnection).Dispose();

                }
            }
            else if (request.DataBaseType == "Oracle")
            {
                string con = "Data Source=" + "(DESCRIPTION=" + "(ADDRESS=" + "(PROTOCOL=TCP)" + "(HOST=" + request.ServerName + ")"
                       + "(PORT=" + request.PortNumber + ")" + ")" + "(CONNECT_DATA=" + "(SERVICE_NAME ='')" + "(SID=transformed)))"
                       + ";User Id=" + request.Username + ";Password=" + request.Userpassword + ";";

                using (var myCon = new OracleConnection(con))
                {
                    // Reads constraint columns from user_cons_columns as 0 COLUMN_NAME and 1
                    // CONSTRAINTS (the constraint name). The field loop matches values against
                    // index 0 and outputs index 1.
                    using (OracleCommand myCommandCon = new OracleCommand("SELECT COLUMN_NAME,CONSTRAINT_NAME as CONSTRAINTS FROM user_cons_columns",
                        myCon))
                    {
                        try
                        {
                            myCon.Open();
                        }
                        catch
                        {
                            MetaTableData = new string[] { "Invalid" };
                            return MetaTableData;
                        }
                        OracleDataReader reader = myCommandCon.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dtMetaData.Load(reader);
                        }
                        reader.Close();
                    }

                    // Reads column metadata from DBA_TAB_COLUMNS for every owner. Unlike the SQL
                    // Server, PostgreSQL and DB2 branches, Oracle records get no DataBase or id
                    // keys.
                    using (OracleCommand metaData = new OracleCommand("SELECT TABLE_NAME,COLUMN_NAME,DATA_TYPE,NULLABLE as IS_NULLABLE,owner as TABLE_SCHEMA FROM DBA_TAB_COLUMNS  ", myCon))
                    {
                        OracleDataReader reader = metaData.ExecuteReader();
                        int count = 0;
                        while (reader.Read())
                        {
                            count++;
                        }
                        reader.Close();
                        reader = metaData.ExecuteReader();

                        MetaTableData = new string[count];
                        int i = 0;
                        string Column_Name = string.Empty;
                        object Name = new object();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {

                                string columnWise = string.Empty;

                                for (int j = 0; j < reader.FieldCount; j++)
                                {
                                    string name = reader.GetName(j);

                                    if (reader.IsDBNull(j))
                                    {
                                        Name = string.Empty;
                                    }
                                    else
                                    {
                                        Name = reader.GetValue(j);
                                    }

                                    Column_Name = string.Empty;
                                    foreach (DataRow data in dtMetaData.Rows)
                                    {
                                        if (Name.ToString().ToUpper().Trim() == data[0].ToString().ToUpper().Trim())
                                        {
                                            if (!string.IsNullOrEmpty(Name.ToString().ToUpper().Trim())
                                                || !string.IsNullOrEmpty(data[0].ToString().ToUpper().Trim()))
                                            {
                                                Column_Name = data[1].ToString();
                                                break;
                                            }
                                        }
                                    }


                                    if (string.IsNullOrEmpty(Column_Name))
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"." + Name +
                                                '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name +
                                                '"';
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                                        }
                                    }
                                }

                                if (!columnWise.Contains("CONSTRAINTS"))
                                {
                                    columnWise = columnWise + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                                }
                                columnWise += "}";
                                MetaTableData[i] = columnWise.ToString();
                                i++;
                            }
                            reader.Close();
                        }
                        myCon.Dispose();

                    }
                }
            }
            else if (request.DataBaseType == "SQLServer")
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");

                using (var myCon = new SqlConnection())
                {
                    // SQL Server takes the port after a comma in the data source. When
                    // AuthenticationType equals "windows" in any letter case,
                    // Trusted_Connection=true is appended; a null type skips it through the
                    // null-conditional call.
                    myCon.ConnectionString = "data source=" + request.ServerName + "," + request.PortNumber + "; Database=" +
                                             request.DatabaseName + "; User ID=" + request.Username + "; pwd=" + request.Userpassword + (request.AuthenticationType?.ToLower() == "windows" ? " ;Trusted_Connection=true" : "");
                    try
                    {
                        myCon.Open();
                    }
                    catch
                    {
                        MetaTableData = new string[] { "Invalid" };
                        return MetaTableData;
                    }


                    using (SqlCommand myCommandCon = new SqlCommand("SELECT COLUMN_NAME,CONSTRAINT_NAME FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE", myCon))
                    {
                        var reader = myCommandCon.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dtMetaData.Load(reader);
                        }
                        reader.Close();
                    }


                    // TABLE_CATALOG is aliased to TABLE_SCHEMA, so this key carries the database
                    // name for SQL Server rows. LENGTH is CHARACTER_MAXIMUM_LENGTH, which is null
                    // and so written empty for non-character columns.
                    using (SqlCommand metaData = new SqlCommand("SELECT CHARACTER_MAXIMUM_LENGTH as LENGTH,COLUMN_NAME,DATA_TYPE,IS_NULLABLE,TABLE_CATALOG as TABLE_SCHEMA ,TABLE_NAME  FROM INFORMATION_SCHEMA.COLUMNS", myCon))
                    {
                        var reader = metaData.ExecuteReader();
                        int count = 0;
                        while (reader.Read())
                        {
                            count++;
                        }
                        reader.Close();
                        reader = metaData.ExecuteReader();

                        MetaTableData = new string[count];
                        int i = 0;
                        int k = 0;
                        string Repeate_Name = string.Empty;
                        object Name = new object();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string columnWise = string.Empty;

                                for (int l = 0; l < reader.FieldCount; l++)
                                {
                                    string name = reader.GetName(l);

                                    if (reader.IsDBNull(l))
                                    {
                                        Name = string.Empty;
                                    }
                                    else
                                    {
                                        Name = reader.GetValue(l);
                                    }

                                    Repeate_Name = string.Empty;
                                    foreach (DataRow data in dtMetaData.Rows)
                                    {
                                        if (Name.ToString().ToUpper().Trim() == data[0].ToString().ToUpper().Trim())
                                        {
                                            if (!string.IsNullOrEmpty(Name.ToString().ToUpper().Trim())
                                                || !string.IsNullOrEmpty(data[0].ToString().ToUpper().Trim()))
                                            {
                                                Repeate_Name = data[1].ToString();
                                                break;
                                            }
                                        }

                                    }

                                    if (string.IsNullOrEmpty(Repeate_Name))
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"" + Name + '"' ;
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name + '"';
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(columnWise))
                                        {
                                            columnWise = "{" + name + " : \"" + Name +                                                '"' + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                                        }
                                        else
                                        {
                                            columnWise = columnWise + ", " + name + " : \"" + Name +
                                                '"' + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                                        }
                                    }


                                }
                                if (!columnWise.Contains("CONSTRAINTS"))
                                {
                                    columnWise = columnWise + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                                }
                                // Adds the engine name and a zero-based row number as id, so the
                                // third column record gets id "2". k and i advance together, so id
                                // also matches the array slot.
                                columnWise = columnWise + ",DataBase: " + '"' + request.DataBaseType + '"' + ",id: " + '"' + k + '"' + '}';
                                MetaTableData[i] = columnWise.ToString();
                                k++;
                                i++;
                            }
                        }



                        reader.Close();
                        _logger.Debug("AppDataService.GetSchemaTable method called.");
                    }
                    myCon.Dispose();
                }
            }
            else if (request.DataBaseType == "Postgre")
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");

                // PostgreSQL connection text is assembled from the request's host, port, user,
                // password and database.
                string con = "Host = "+request.ServerName+";Port = "+request.PortNumber+";Username = "+request.Username+"; Password ="+request.Userpassword+"; Database = " + request.DatabaseName + "";

                NpgsqlConnection NPGSQLConn = new NpgsqlConnection(con);
                try
                {
                    NPGSQLConn.Open();
                }
                catch
                {
                    MetaTableData = new string[] { "Invalid" };
                    return MetaTableData;
                }

                using (NpgsqlCommand myCommandCon = new NpgsqlCommand("SELECT column_name as COLUMN_NAME,constraint_name as CONSTRAINTS FROM information_schema.KEY_COLUMN_USAGE", NPGSQLConn))
                {

                    NpgsqlDataReader reader = myCommandCon.ExecuteReader();
                    if (reader.HasRows)
                    {
                        dtMetaData.Load(reader);
                    }
                    reader.Close();
                }
                // The columns come from information_schema.columns across all schemas. udt_name is
                // aliased to LENGTH, so the digit filter below turns a type name such as int4 into
                // "4" and one without digits into an empty value.
                using (NpgsqlCommand metaData = new NpgsqlCommand("SELECT table_name\"TABLE_NAME\",column_name \"COLUMN_NAME\" ,udt_name \"LENGTH\",table_schema\"TABLE_SCHEMA\" ,is_nullable \"IS_NULLABLE\" ,data_type \"DATA_TYPE\"" +
                    "  FROM information_schema.columns", NPGSQLConn))
                {
                    var reader = metaData.ExecuteReader();
                    int count = 0;

                    while (reader.Read())
                    {
                        count++;
                    }
                    reader.Close();
                    reader = metaData.ExecuteReader();

                    MetaTableData = new string[count];
                    int i = 0;
                    int k = 0;
                    string Repeate_Name = string.Empty;
                    object Name = new object();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string columnWise = string.Empty;

                            for (int c = 0; c < reader.FieldCount; c++)
                            {
                                string name = reader.GetName(c);

                                if (reader.IsDBNull(c))
                                {
                                    Name = string.Empty;
                                }
                                else
                                {
                                    Name = reader.GetValue(c);
                                }
                                string namedata = Name.ToString();

                                // Strips surrounding quotes from a value by taking the text after
                                // the first quote. For a five-character value "Abc" with quotes at
                                // 0 and 4, Substring(1, 3) returns Abc.
                                if (namedata.ToString().Contains('"'))
                                {
                                    var dexindex = namedata.IndexOf('"', 0);
                                    var dexindex1 = namedata.IndexOf('"', 2);
                                    namedata = namedata.Substring(dexindex + 1, dexindex1 - 1);
                                }

                                Name = namedata;

                                Repeate_Name = string.Empty;
                                foreach (DataRow data in dtMetaData.Rows)
                                {
                                    // Only the first constraint row whose column name equals the
                                    // value is used, compared case-insensitively after trimming.
                                    if (Name.ToString().ToUpper().Trim() == data[0].ToString().ToUpper().Trim())
                                    {
                                        Repeate_Name = data[1].ToString();
                                        break;
                                    }

                                }

                                if (name.ToUpper().Trim() == "LENGTH")
                                {
                                    string length1 = string.Empty;
                                    int dexInt;
                                    string len = Name.ToString();
                                    // Keeps only digit characters and re-parses them, which drops
                                    // leading zeros: "007" becomes "7". With no digits the value
                                    // becomes empty.
                                    for (int mn = 0; mn < len.Length; mn++)
                                    {
                                        if (Char.IsDigit(len[mn]))
                                        {
                                            length1 += len[mn].ToString();
                                        }
                                    }
                                    if (length1.Length > 0)
                                    {
                                        dexInt = int.Parse(length1);
                                        Name = dexInt.ToString();
                                    }
                                    else
                                    {
                                        Name = string.Empty;
                                    }
                                }


                                if (string.IsNullOrEmpty(Repeate_Name))
                                {
                                    if (string.IsNullOrEmpty(columnWise))
                                    {
                                        columnWise = "{" + name + " : \"" + Name + '"';
                                    }
                                    else
                                    {
                                        columnWise = columnWise + ", " + name + " : \"" + Name + '"';
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(columnWise))
                                    {
                                        columnWise = "{" + name + " : \"" + Name + 
                                            '"' + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                                    }
                                    else
                                    {
                                        columnWise = columnWise + ", " + name + " : \"" + Name + 
                                            '"' + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                                    }
                                }


                            }
                            if (!columnWise.Contains("CONSTRAINTS"))
                            {
                                columnWise = columnWise + ", CONSTRAINTS : " + '"' + Repeate_Name + '"';
                            }

                            columnWise = columnWise + ",DataBase: " + '"' + request.DataBaseType + '"' + ",id: " + '"' + k + '"' + '}';

                            MetaTableData[i] = columnWise.ToString();
                            k++;
                            i++;
                        }
                    }
                    reader.Close();
                }
                   NPGSQLConn.Dispose();
            }
            else if (request.DataBaseType == "MongoDB")
            {
                List<string> finalColumnValue = new List<string>();

                string columnData = string.Empty;

                // The MongoDB connection uses only host and port from the request; no user name or
                // password is added to the URI.
                var dbClient = new MongoClient("mongodb://" + request.ServerName + ":" + request.PortNumber + "");

                var databaseMongo = dbClient.GetDatabase(request.DatabaseName);

                var collectionList = databaseMongo.ListCollectionNames().ToList();

                if (collectionList.Count > 0)
                {
                    collectionList.ForEach(x =>
                    {
                        List<string> data = new List<string>();


                        // Runs listCollections filtered to one collection name, so each JSON
                        // result describes a single collection and its validator. That text goes
                        // to validateMongoData together with the collection name.
                        var command = new BsonDocument
                        {
                                    {"listCollections",1 },
                                    {"filter", new BsonDocument
                                    {
                                     {"name",x },
                                    } }
                        };

                        var result = databaseMongo.RunCommand<BsonDocument>(command);

                        var fjson = result.ToJson();

                        data.Add(fjson);

                        var finalData = validateMongoData(data, x);

                        // Distinct removes identical partial records, which arise when a property
                        // is paired with several required entries.
                        var finalWOrkingData = finalData.Distinct().ToArray();

                        string bsonType = "bsonType";
                        for (int i = 0; i < finalWOrkingData.Length; i++)
                        {
                            // Closes each partial record from validateMongoData by adding the
                            // engine name, the fixed text bsonType as DATA_TYPE, and the database
                            // as TABLE_SCHEMA.
                            columnData = finalWOrkingData[i] + ",DataBase: " + '"' + request.DataBaseType + '"' + ",DATA_TYPE: " +
                                '"' + bsonType + '"' + ",TABLE_SCHEMA: " + '"' + request.DatabaseName + '"' + '}';
                            finalColumnValue.Add(columnData);
                        }


                    });

                    MetaTableData = new string[finalColumnValue.Count];
                    for (int i = 0; i < finalColumnValue.Count; i++)
                    {
                        MetaTableData[i] = finalColumnValue[i];
                    }
                }
                else
                {
                    MetaTableData = new string[] { "Invalid" };
                    return MetaTableData;
                }

            }

            else // IBM DB2 
            {
                // Builds an OleDb connection string for the DB2 provider from the request's
                // database, user, password and host:port. This branch also runs for any
                // DataBaseType text not matched earlier.
                string connectionString = "Provider=IBMDADB2.IBMDBCL1;" +
                        "Data Source=" + request.DatabaseName + ";" +
                        "User ID=" + request.Username + ";" +
                        "PWD=" + request.Userpassword + ";" +
                        "Location=" + request.ServerName + ":" + request.PortNumber + "";

                OleDbConnection myConnection = new OleDbConnection(connectionString);
                try
                {
                    myConnection.Open();
                }
                catch (Exception)
                {
                    MetaTableData = new string[] { "Invalid" };
                    return MetaTableData;
                }

                // Reads key-column names together with a constraint type from two system catalog
                // tables. dtMetaData gets the column name at index 0 and the type at index 1.
                using (OleDbCommand myCommandCon = new OleDbCommand("SELECT SYSCAT.KEYCOLUSE.COLNAME, SYSCAT.TABCONST. TYPE FROM SYSCAT.KEYCOLUSE, SYSCAT.TABCONST", myConnection))
                {

                    var reader = myCommandCon.ExecuteReader();
                    if (reader.HasRows)
                    {
                        dtMetaData.Load(reader);
                    }
                    reader.Close();
                }

                using (OleDbCommand metaData = new OleDbCommand("SELECT LENGTH,NAME as COLUMN_NAME, TBNAME as TABLE_NAME, COLTYPE as DATA_TYPE, NULLS as IS_NULLABLE,TBCREATOR as TABLE_SCHEMA FROM SYSIBM.SYSCOLUMNS;", myConnection))
                {
                    var reader = metaData.ExecuteReader();
                    int count = 0;
                    while (reader.Read())
                    {
                        count++;
                    }
                    reader.Close();
                    reader = metaData.ExecuteReader();

                    MetaTableData = new string[count];
                    int i = 0;
                    int k = 0;
                    string Column_Name = string.Empty;
                    object Name = new object();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string columnWise = string.Empty;

                            for (int l = 0; l < reader.FieldCount; l++)
                            {
                                string name = reader.GetName(l);

                                if (reader.IsDBNull(l))
                                {
                                    Name = string.Empty;
                                }
                                else
                                {
                                    Name = reader.GetValue(l);
                                }

                                Column_Name = string.Empty;
                                foreach (DataRow data in dtMetaData.Rows)
                                {
                                    if (Name.ToString().ToUpper().Trim() == data[0].ToString().ToUpper().Trim())
                                    {
                                        if (!string.IsNullOrEmpty(Name.ToString().ToUpper().Trim())
                                            || !string.IsNullOrEmpty(data[0].ToString().ToUpper().Trim()))
                                        {
                                            Column_Name = data[1].ToString();
                                            break;
                                        }
                                    }

                                }
                                if (name.ToUpper().Trim() == "LENGTH")
                                {
                                    string length1 = string.Empty;
                                    int dexInt;
                                    string len = Name.ToString();
                                    for (int mn = 0; mn < len.Length; mn++)
                                    {
                                        if (Char.IsDigit(len[mn]))
                                        {
                                            length1 += len[mn].ToString();
                                        }
                                    }
                                    if (length1.Length > 0)
                                    {
                                        dexInt = int.Parse(length1);
                                        Name = dexInt.ToString();
                                    }
                                    else
                                    {
                                        Name = string.Empty;
                                    }
                                }

                                if (string.IsNullOrEmpty(Column_Name))
                                {
                                    if (string.IsNullOrEmpty(columnWise))
                                    {
                                        columnWise = "{" + name + " : \"" + Name + '"';
                                    }
                                    else
                                    {
                                        columnWise = columnWise + ", " + name + " : \"" + Name + '"';
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(columnWise))
                                    {
                                        // When the first field of a row matches a constraint, its
                                        // value is written with the database name and a dot in
                                        // front.
                                        columnWise = "{" + name + " : \"" + request.DatabaseName + '.' + Name +
                                            '"' + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                                    }
                                    else
                                    {
                                        columnWise = columnWise + ", " + name + " : \"" + Name +
                                            '"' + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                                    }
                                }
                            }
                            if (!columnWise.Contains("CONSTRAINTS"))
                            {
                                columnWise = columnWise + ", CONSTRAINTS : " + '"' + Column_Name + '"';
                            }

                            columnWise = columnWise + ",DataBase: " + '"' + request.DataBaseType + '"' + ",id: " + '"' + k + '"' + "}";
                            MetaTableData[i] = columnWise.ToString();
                            k++;
                            i++;
                        }
                    }
                    reader.Close();
                }
                myConnection.Dispose();

            }
            _logger.Debug("ConnectionService.MetaDataConnection method called.");
            return MetaTableData;
        }

        /// <summary>
        /// Returns the basic connection fields (source, name, DataSource, status) for the given id,
        /// including soft-deleted rows. It yields an empty list when no row matches.
        /// </summary>
        public IEnumerable<ConnectionAllFormDataInformation> GetDatabaseConnectionDetail(int connectionId)
        {
            _logger.Debug("ConnectionService.GetDatabaseConnectionDetail method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_connection>().Queryable().
                                      Where(x => x.ConnectionId == connectionId);

            var dbDetail = dataSource.Select(f => new ConnectionAllFormDataInformation
            {
                SourceID = f.SourceID,
                ConnectionName = f.ConnectionName,
                SourceDatabase = f.DataSource,
                Status = f.Status,

            }).ToList();

            dbDetail.ForEach(user =>
            {
                user.Userpassword = PasswordDecrypt(user.Userpassword);
            });

            _logger.Debug("ConnectionService.GetDatabaseConnectionDetail method called.");
            return dbDetail.ToList();

        }

        /// <summary>
        /// Joins the connection row with its ETL_fileconnection rows by ConnectionId and returns
        /// connection and file settings together. It yields one item per file connection row, or
        /// none when the connection has no file connection.
        /// </summary>
        public IEnumerable<ConnectionAllFormDataInformation> GetflatFileConnectionDetail(int connectionId)
        {
            _logger.Debug("ConnectionService.GetflatFileConnectionDetail method calling.");
            var dataSource = _unitOfWork.GetRepository<ETL_connection>().Queryable().
                                      Where(x => x.ConnectionId == connectionId);

            var fileconnection = _unitOfWork.GetRepository<ETL_fileconnection>().Queryable().
                                      Where(x => x.ConnectionId == connectionId);

            var details = _unitOfWork.GetRepository<ETL_fileconnectiondetail>().Queryable();

            var columns = _unitOfWork.GetRepository<ETL_filecolumnsdetail>().Queryable();

            var dbDetail = dataSource.Join(fileconnection, a => a.ConnectionId, b => b.ConnectionId,
                (a,b) => new ConnectionAllFormDataInformation
                {
                    ConnectionName = a.ConnectionName,
                    SourceID = a.SourceID,
                    SourceDatabase = a.DataSource,
                    Status = a.Status,
                    ConnectionId = b.ConnectionId,
                    Id = b.Id,
                    FileType = b.FileType,
                    DataDelimiter = b.DataDelimiter,
                    FileValidation = b.FileValidation,
                    ColumnInformation = b.ColumnInformation,
                    HeaderDetails = b.HeaderDetails,
                    TrailerDetails = b.TrailerDetails,
                    H_Marker = b.H_Marker,
                    H_Delimiter = b.H_Delimiter,
                    H_RowCount = b.H_RowCount,
                    H_InfoRow = b.H_InfoRow,
                    H_FileSequencePosition = b.H_FileSequencePosition,
                    H_RecordCountPosition = b.H_RecordCountPosition,
                    T_Marker = b.T_Marker,
                    T_Delimiter = b.T_Delimiter,
                    T_RowCount = b.T_RowCount,
                    T_InfoRow = b.T_InfoRow,
                    T_FileSequencePosition = b.T_FileSequencePosition,
                    T_RecordCountPosition = b.T_RecordCountPosition,
                    RowDelimiter = b.RowDelimiter
                });
            _logger.Debug("ConnectionService.GetflatFileConnectionDetail method called.");
            return dbDetail.ToList();
        }
        #endregion
    }
}
