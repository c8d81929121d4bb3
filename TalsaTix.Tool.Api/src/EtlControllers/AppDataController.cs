/*
 * Serves an ETL tool's connection, schema and validation data over HTTP. Each action under the
 * Etl/appData route prefix passes its bound arguments to the injected IAppData and returns that
 * call's result unchanged, with no checks or reshaping in between. Simple parameters such as ids,
 * names and connection settings come from route segments, while request objects and id lists come
 * from the request body. The GetSelected actions pass only the SchemaEntity property of their
 * body, not the body itself. The constructor and Dispose bracket each instance's life with Inc and
 * Dec calls on Concurrency.concurrentAPI, logging any failure of those calls to the Windows event
 * log instead of throwing.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace TalsaTix.Tool.Api.EtlControllers
{
    /// <summary> Represents about App Data (Metadata) Functionlities </summary>
    [RoutePrefix("Etl/appData")]
    public class AppDataController : ApiController
    {
        /// <summary>
        /// The only dependency. Every action reads it and none writes it, so one controller
        /// instance uses one IAppData implementation for its whole life.
        /// </summary>
        private readonly IAppData _appData;
        #region Constructor
        /// <summary>
        /// Web API builds a new controller for each request, so this constructor and the matching
        /// Dispose run once per request. The IAppData argument comes from whatever resolver the
        /// host configures and is not checked for null here.
        /// </summary>
        public AppDataController(IAppData appData)
        {
            // Assigned before the Inc block, so the field is set even when Inc fails, because the
            // catch below lets construction finish.
            this._appData = appData;
            // Locks on this instance. Dispose takes the same lock, so the Inc and Dec calls made
            // by one controller never overlap each other.
            lock (this)
            {
                try
                {
                    // Paired with the Dec call in Dispose: one Inc per constructed controller and
                    // one Dec when that controller is disposed.
                    Concurrency.concurrentAPI.Inc();
                }
                catch (Exception ex)
                {
                    // Any exception from Inc is logged and then swallowed, so a failure there does
                    // not stop the request from reaching its action.
                    System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
                    // EventLog.WriteEntry needs Source set first. If the source is not yet
                    // registered on the machine, WriteEntry tries to create it, and an exception
                    // from that attempt is not caught and propagates out of the constructor.
                    log.Source = "AFMT";
                    // Only the exception message is recorded; the exception type, stack trace and
                    // inner exceptions are not written.
                    log.WriteEntry(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs when Web API disposes the controller at the end of the request. It undoes the
        /// constructor's Inc before letting ApiController release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Same instance lock as the constructor, so Dec cannot run while this controller's Inc
            // is still in progress.
            lock (this)
            {
                try
                {
                    // Runs whether or not the constructor's Inc succeeded, since the constructor
                    // keeps no record of that outcome.
                    Concurrency.concurrentAPI.Dec();
                }
                catch (Exception ex)
                {
                    // Logged and swallowed the same way as in the constructor, so a Dec failure
                    // does not skip the base cleanup below.
                    System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
                    log.Source = "AFMT";
                    log.WriteEntry(ex.Message);
                }
            }
            // Called outside the lock and after the try/catch, so base disposal also runs after a
            // logged Dec failure. Only an exception thrown by the logging itself would skip it.
            base.Dispose(disposing);
        }

        #endregion Constructor

        #region Get Source Connection
        /// <summary>
        /// GET Etl/appData/getSourceConnection takes no input. If IAppData returns a lazily
        /// evaluated sequence, it is enumerated only during response serialization, after this
        /// method has returned, so errors inside it surface then.
        /// </summary>
        [Route("getSourceConnection")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> GetSourceConnection()
        {
            return _appData.GetSourceConnection();
        }
        #endregion Get Source Connection

        #region Get Source Change
        /// <summary>
        /// The template names the segment SourceID while the parameter is sourceId. Web API matches
        /// route values to parameter names without regard to case, so GET
        /// Etl/appData/getsourceChange/7 calls SourceChange with 7.
        /// </summary>
        [Route("getsourceChange/{SourceID}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> SourceChange(int sourceId)
        {
            return _appData.SourceChange(sourceId);
        }
        #endregion Get Source Changes

        #region Get File Structure
        /// <summary>
        /// Route matching ignores case, so the capital G in GetfileStructure does not matter:
        /// getfilestructure/3 and GetfileStructure/3 both bind connectionId = 3.
        /// </summary>
        [Route("GetfileStructure/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<FlatFileInformation> GetFileStructure(int connectionId)
        {
            // The connection id goes to IAppData as bound; nothing here checks that it refers to
            // an existing connection.
            return _appData.GetFileStructure(connectionId);
        }
        #endregion Get File Structure

        #region Get File Table
        /// <summary>
        /// Same shape as GetFileStructure: one int from the path and the same FlatFileInformation
        /// element type, but a different IAppData method.
        /// </summary>
        [Route("getFileTable/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<FlatFileInformation> GetFileTable(int connectionId)
        {
            return _appData.GetFileTable(connectionId);
        }
        #endregion Get File Table

        #region Get View Entity
        /// <summary>
        /// The connectionId segment is bound as an int. With the default JSON formatter, a
        /// List&lt;string[]&gt; result is written as an array of arrays, such as
        /// [["a","b"],["c","d"]], one inner array per list element.
        /// </summary>
        [Route("getViewEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetViewEntity(int connectionId)
        {
            return _appData.GetViewEntity(connectionId);
        }
        #endregion Get View Entity

        #region Get Table Entity
        /// <summary>
        /// Same pattern as getViewEntity; the route name alone decides which IAppData entity query
        /// runs for the connection id.
        /// </summary>
        [Route("getTableEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetTableEntity(int connectionId)
        {
            return _appData.GetTableEntity(connectionId);
        }
        #endregion Get Table Entity

        #region Get Routine Entity
        /// <summary>
        /// GET Etl/appData/getRoutineEntity/5 passes 5 to IAppData.GetRoutineEntity and returns its
        /// rows as string arrays.
        /// </summary>
        [Route("getRoutineEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetRoutineEntity(int connectionId)
        {
            return _appData.GetRoutineEntity(connectionId);
        }
        #endregion Get Routine Entity

        #region Get Trigger Entity
        /// <summary>
        /// Trigger counterpart of the entity lookups above, with input and output shapes identical
        /// to getRoutineEntity.
        /// </summary>
        [Route("getTriggerEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetTriggerEntity(int connectionId)
        {
            return _appData.GetTriggerEntity(connectionId);
        }
        #endregion Get Trigger Entity

        #region Get Privilege Entity
        /// <summary>
        /// Privilege counterpart of the entity lookups: connectionId from the path, rows of strings
        /// back.
        /// </summary>
        [Route("getPrivilegeEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetPrivilegeEntity(int connectionId)
        {
            return _appData.GetPrivilegeEntity(connectionId);
        }

        #endregion  Get Privilege Entity

        #region  mongo current ops entity
        /// <summary>
        /// First of five Mongo entity lookups. Like the relational ones, each takes a connection id
        /// from the path and returns rows of string arrays from IAppData.
        /// </summary>
        [Route("getMongoCurrentOpsEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetMongoCurrentOpsEntity(int connectionId)
        {
            return _appData.GetMongoCurrentOpsEntity(connectionId);
        }
        #endregion mongo current ops entity

        #region mongo Role entity
        /// <summary>
        /// Role lookup for the same connection id; it differs from getMongoCurrentOpsEntity only in
        /// the IAppData method it calls.
        /// </summary>
        [Route("getMongoRoleEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetMongoRoleEntity(int connectionId)
        {
            return _appData.GetMongoRoleEntity(connectionId);
        }
        #endregion mongo  Role entity

        #region mongo collection entity
        /// <summary>
        /// Collection lookup; whatever list IAppData returns, including an empty one, is passed
        /// straight through.
        /// </summary>
        [Route("getMongoCollectionEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetMongoCollectionEntity(int connectionId)
        {
            return _appData.GetMongoCollectionEntity(connectionId);
        }
        #endregion mongo collection entity

        #region mongo user entity
        /// <summary>
        /// User lookup with the same single int parameter and List&lt;string[]&gt; result.
        /// </summary>
        [Route("getMongoUserEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetMongoUserEntity(int connectionId)
        {
            return _appData.GetMongoUserEntity(connectionId);
        }
        #endregion mongo user entity

        #region  mongo Db entity
        /// <summary>
        /// The route spells DB in capitals, but matching ignores case, so getmongodbentity/2
        /// reaches this action as well.
        /// </summary>
        [Route("getMongoDBEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetMongoDBEntity(int connectionId)
        {
            return _appData.GetMongoDBEntity(connectionId);
        }
        #endregion  mongo Db entity

        #region Get Domain Entity
        /// <summary>
        /// Domain entity lookup. It shares its signature with the other entity actions, so a client
        /// switches queries by route name alone.
        /// </summary>
        [Route("getDomainEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetDomainEntity(int connectionId)
        {
            return _appData.GetDomainEntity(connectionId);
        }
        #endregion Get Domain Entity

        #region Get Event Entity
        /// <summary>
        /// Event entity lookup, the last connection-id entity action in this group.
        /// </summary>
        [Route("getEventEntity/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public List<string[]> GetEventEntity(int connectionId)
        {
            return _appData.GetEventEntity(connectionId);
        }
        #endregion Get Event Entity

        #region Get Source Of Schema Compare
        /// <summary>
        /// The route literal is getSourceOfScehma, spelled differently from the method name.
        /// Clients must use the route's spelling, since with attribute routing only the template is
        /// matched.
        /// </summary>
        [Route("getSourceOfScehma")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> GetSourceOfSchema()
        {
            return _appData.GetSourceOfSchema();
        }
        #endregion Get Source Of Schema Compare

        #region Get Source Of Schema Change Fetch Table Name
        /// <summary>
        /// POST with no route parameters. List&lt;long&gt; is not a simple type, so Web API reads
        /// it from the body: a JSON body [3, 8] arrives as a list holding 3 and 8, and an empty
        /// body arrives as null.
        /// </summary>
        [Route("getsourceOfSchemaChangeFetchTableName")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string[]> SourceOfSchemaChangeFetchTableName(List<long> connectionId)
        {
            return _appData.SourceOfSchemaChangeFetchTableName(connectionId);
        }
        #endregion Get Source Of Schema Change Fetch Table Name

        #region Delete Schema Column Data

        /// <summary>
        /// Bound from the path, so GET Etl/appData/deleteSchemaColumnData/12 passes 12 to
        /// IAppData.DeleteSchemaColumnData and returns the AppData it produces.
        /// </summary>
        [Route("deleteSchemaColumnData/{Id}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public AppData DeleteSchemaColumnData(int Id)
        {
            return _appData.DeleteSchemaColumnData(Id);
        }

        #endregion Delete Schema Column Data

        #region Delete Schema Table Data

        /// <summary>
        /// Table-level counterpart of deleteSchemaColumnData, with the same GET verb, Id segment
        /// and AppData result.
        /// </summary>
        [Route("deleteSchemaTableData/{Id}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public AppData DeleteSchemaTableData(int Id)
        {
            return _appData.DeleteSchemaTableData(Id);
        }

        #endregion  Delete Schema Table Data

        #region save Schema  Validation Data
        /// <summary>
        /// ValidationInformation is read from the request body. If the body is missing or cannot be
        /// parsed, null is passed to CreateValidation, since nothing here checks it.
        /// </summary>
        [Route("Validation/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateValidation(ValidationInformation request)
        {
            // The MessageInfo from IAppData is returned as the response body without inspection,
            // so the client reads any status it carries.
            return _appData.CreateValidation(request);
        }
        #endregion save Schema  Validation Data

        #region save Table Detail
        /// <summary>
        /// Takes the same ValidationInformation body as Validation/save; only the route decides
        /// that CreateTableDetail receives it.
        /// </summary>
        [Route("tableDetail/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateTableDetail(ValidationInformation request)
        {
            return _appData.CreateTableDetail(request);
        }
        #endregion save Table Detail

        #region save path Data
        /// <summary>
        /// Third save route on ValidationInformation; the body is handed to IAppData.PathDetail
        /// unchanged.
        /// </summary>
        [Route("pathDetail/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo PathDetail(ValidationInformation request)
        {
            return _appData.PathDetail(request);
        }
        #endregion save path Data

        #region save Schema  Validation Data
        /// <summary>
        /// Fourth save route on the same body type, routed to IAppData.CreateSchemaValidation.
        /// </summary>
        [Route("schemaValidation/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateSchemaValidation(ValidationInformation request)
        {
            return _appData.CreateSchemaValidation(request);
        }
        #endregion save Schema  Validation Data

        #region save Schema  Table Detail For Entity

        /// <summary>
        /// The body is a list of SchemaTableEntityDetail. A JSON array binds to it, and an empty
        /// array [] reaches IAppData as an empty list rather than null.
        /// </summary>
        [Route("saveSchemaTableEntityDetail/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateSchemaTableEntityDetail(List<SchemaTableEntityDetail> request)
        {
            return _appData.CreateSchemaTableEntityDetail(request);
        }
        #endregion save Schema  Table Detail For Entity

        #region save Schema  Table Index Detail For Entity

        /// <summary>
        /// Index counterpart of saveSchemaTableEntityDetail/save, with a list of
        /// SchemaTableIndexEntityDetail in the body.
        /// </summary>
        [Route("saveSchemaTableIndexEntityDetail/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateSchemaTableIndexEntityDetail(List<SchemaTableIndexEntityDetail> request)
        {
            return _appData.CreateSchemaTableIndexEntityDetail(request);
        }
        #endregion save Schema  Table Index Detail For Entity

        #region Get View Grid Data
        /// <summary>
        /// First of the grid-data POSTs. Each takes a ConnectionAllFormDataInformation body and
        /// returns a List&lt;string&gt;, and only the route chooses the IAppData query.
        /// </summary>
        [Route("getViewGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetViewGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetViewGridData(request);
        }
        #endregion Get View Grid Data

        #region Get View Grid Data Table
        /// <summary>
        /// Same body and result types as getViewGridData, but it calls the table variant on
        /// IAppData.
        /// </summary>
        [Route("getViewGridDataTable")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetViewGridDataTable(ConnectionAllFormDataInformation request)
        {
            return _appData.GetViewGridDataTable(request);
        }
        #endregion Get View Grid Data Table

        #region Get Event Grid Data
        /// <summary>
        /// Event grid query over the same form-data body.
        /// </summary>
        [Route("getEventGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetEventGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetEventGridData(request);
        }
        #endregion Get Event Grid Data

        #region mongo Collection Grid Data
        /// <summary>
        /// Mongo collection grid. The three Mongo collection grid routes share the body type and
        /// differ only in the IAppData method.
        /// </summary>
        [Route("getMongoCollGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoCollGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoCollGridData(request);
        }
        #endregion mongo Collection Grid Data

        #region mongo Collection Grid IndexData
        /// <summary>
        /// Index data for a Mongo collection, with the same input as getMongoCollGridData.
        /// </summary>
        [Route("getMongoCollGridIndexData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoCollGridIndexData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoCollGridIndexData(request);
        }
        #endregion mongo Collection Grid IndexData

        #region mongo Collection Grid PropertyData
        /// <summary>
        /// Property data for a Mongo collection, with the same input again.
        /// </summary>
        [Route("getMongoCollGridPropertyData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoCollGridPropertyData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoCollGridPropertyData(request);
        }
        #endregion mongo Collection Grid PropertyData

        #region Get mongo User Grid Data
        /// <summary>
        /// Mongo user grid; the strings in the returned list are passed through exactly as IAppData
        /// builds them.
        /// </summary>
        [Route("getMongoUserGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoUserGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoUserGridData(request);
        }
        #endregion Get mongo User Grid Data

        #region Get mongo Current Tops Grid Data
        /// <summary>
        /// The route and method say CurrentTops, unlike the CurrentOps spelling of the entity
        /// routes, so clients must send this exact literal.
        /// </summary>
        [Route("getMongoCurrentTopsGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoCurrentTopsGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoCurrentTopsGridData(request);
        }
        #endregion Get mongo Current Tops Grid Data

        #region Get mongo Role Grid Data
        /// <summary>
        /// Mongo role grid over the form-data body.
        /// </summary>
        [Route("getMongoRoleGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoRoleGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoRoleGridData(request);
        }
        #endregion Get mongo Role Grid Data

        #region Get mongoDB Grid Data
        /// <summary>
        /// Mongo database grid over the form-data body.
        /// </summary>
        [Route("getMongoDBGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetMongoDBGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetMongoDBGridData(request);
        }
        #endregion Get mongoDB Grid Data

        #region Privilage Acceess Data
        /// <summary>
        /// Privilege grid query, reached through the route literal getPreTabGridData.
        /// </summary>
        [Route("getPreTabGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetPreTabGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetPreTabGridData(request);
        }
        #endregion Privilage Acceess Data

        #region Privilage Column Data
        /// <summary>
        /// Column-level privilege grid, paired with getPreTabGridData and taking the same body.
        /// </summary>
        [Route("getPreColGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetPreColGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetPreColGridData(request);
        }

        #endregion Privilage Column Data

        #region Get Domain Grid Data
        /// <summary>
        /// Domain schema grid query over the form-data body.
        /// </summary>
        [Route("getDomainSchGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetDomainSchGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetDomainSchGridData(request);
        }
        #endregion Get Domain Grid Data

        #region Get Trigger Grid Data
        /// <summary>
        /// Trigger grid query over the form-data body.
        /// </summary>
        [Route("getTriggerGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetTriggerGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetTriggerGridData(request);
        }
        #endregion Get Trigger Grid Data

        #region Get Table Grid Data
        /// <summary>
        /// Table grid query. getTableGridDataIndex and getTableGridDataColumn below take the same
        /// body and return index and column detail.
        /// </summary>
        [Route("getTableGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetTableGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetTableGridData(request);
        }
        #endregion Get Table Grid Data

        #region Get Table Grid Data Index
        /// <summary>
        /// Index detail for the table grid.
        /// </summary>
        [Route("getTableGridDataIndex")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetTableGridDataIndex(ConnectionAllFormDataInformation request)
        {
            return _appData.GetTableGridDataIndex(request);
        }
        #endregion Get Table Grid Data Index

        #region Get Table Grid Data Column
        /// <summary>
        /// Column detail for the table grid.
        /// </summary>
        [Route("getTableGridDataColumn")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetTableGridDataColumn(ConnectionAllFormDataInformation request)
        {
            return _appData.GetTableGridDataColumn(request);
        }
        #endregion Get Table Grid Data Column

        #region Get Grid Data View Column
        /// <summary>
        /// Column detail for views, the view counterpart of getTableGridDataColumn.
        /// </summary>
        [Route("getViewGridDataColumn")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetViewGridDataColumn(ConnectionAllFormDataInformation request)
        {
            return _appData.GetViewGridDataColumn(request);
        }
        #endregion Get Grid Data View Column

        #region Get Row Routine

        /// <summary>
        /// Routine parameter grid query over the form-data body.
        /// </summary>
        [Route("getRoutineParaGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetRoutineParaGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetRoutineParaGridData(request);
        }
        #endregion Get Routine

        #region Get Domain Constraint Grid Data
        /// <summary>
        /// Domain constraint grid; clients must send the route spelling getDomaintcGridData.
        /// </summary>
        [Route("getDomaintcGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetDomaintcGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetDomaintcGridData(request);
        }
        #endregion Get Domain Constraint Grid Data

        #region Get Row Routine Schema

        /// <summary>
        /// Routine schema grid query, paired with getRoutineParaGridData.
        /// </summary>
        [Route("getRoutineSchemaGridData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public List<string> GetRoutineSchemaGridData(ConnectionAllFormDataInformation request)
        {
            return _appData.GetRoutineSchemaGridData(request);
        }
        #endregion Get Row Routine Schema

        #region save Table Name information
        /// <summary>
        /// The fileValidation routes take ValidationInformation bodies like the other validation
        /// saves; this one goes to CreateTableName.
        /// </summary>
        [Route("fileValidation/createTableName")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateTableName(ValidationInformation request)
        {
            return _appData.CreateTableName(request);
        }
        #endregion save Table Name information

        #region save Column information
        /// <summary>
        /// Column counterpart of fileValidation/createTableName.
        /// </summary>
        [Route("fileValidation/createColumn")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateColumn(ValidationInformation request)
        {
            return _appData.CreateColumn(request);
        }
        #endregion save Column information

        #region save row Validation Data

        /// <summary>
        /// Row-level validation save, again on a ValidationInformation body.
        /// </summary>
        [Route("rowValidation/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateRowValidation(ValidationInformation request)
        {
            return _appData.CreateRowValidation(request);
        }

        #endregion save row Validation Data

        #region save Data Mapping Detail
        /// <summary>
        /// Data-mapping save. dataValidation/savingRowMapping below takes the same body and differs
        /// only in the IAppData method.
        /// </summary>
        [Route("dataValidation/savingDataMapping")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo SavingDataMapping(ValidationInformation request)
        {
            return _appData.SavingDataMapping(request);
        }
        #endregion save Data Mapping Detail

        #region save Row Mapping Detail
        /// <summary>
        /// Row-mapping save on a ValidationInformation body.
        /// </summary>
        [Route("dataValidation/savingRowMapping")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo SavingRowMapping(ValidationInformation request)
        {
            return _appData.SavingRowMapping(request);
        }
        #endregion save Row Mapping Detail

        //get source of schema change
        [Route("getsourceOfSchemaChange/{SourceID}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> SourceOfSchemaChange(int sourceId)
        {
            // Bound like getsourceChange: the SourceID segment fills sourceId through a
            // case-insensitive name match, so getsourceOfSchemaChange/4 passes 4.
            return _appData.SourceOfSchemaChange(sourceId);
        }

        #region Create view Grid Data
        /// <summary>
        /// Takes a SchemaViewEntity body. gridData/save, tableGridData/save, columnGridData/save,
        /// gridData/saveEntity and gridDataSchemaviewentitydetail/save all accept this same type
        /// and are told apart only by route.
        /// </summary>
        [Route("gridData/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateViewGridData(SchemaViewEntity detail)
        {
            return _appData.CreateViewGridData(detail);
        }

        #endregion Create view Grid Data

        #region Create Table Grid Data
        /// <summary>
        /// Table grid save, even though the body is a SchemaViewEntity like gridData/save.
        /// </summary>
        [Route("tableGridData/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateTableGridData(SchemaViewEntity detail)
        {
            return _appData.CreateTableGridData(detail);
        }

        #endregion Create Table Grid Data

        #region Create Column Grid Data
        /// <summary>
        /// Column grid save on the same SchemaViewEntity body.
        /// </summary>
        [Route("columnGridData/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateColumnGridData(SchemaViewEntity detail)
        {
            return _appData.CreateColumnGridData(detail);
        }

        #endregion Create Column Grid Data

        #region Create Table Entity Grid Data
        /// <summary>
        /// gridData/saveTableEntity and gridData/save share a prefix but are distinct literal
        /// routes, so they do not clash; this one takes a SchemaTableEntity body.
        /// </summary>
        [Route("gridData/saveTableEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateTableEntityData(SchemaTableEntity detail)
        {
            return _appData.CreateTableEntityData(detail);
        }

        #endregion Create Table Entity Grid Data

        #region Create Trigger Entity Grid Data
        /// <summary>
        /// Trigger entity save; the body binds to SchemaTriggerEntity.
        /// </summary>
        [Route("gridData/saveTriggerEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateTriggerEntityData(SchemaTriggerEntity detail)
        {
            return _appData.CreateTriggerEntityData(detail);
        }

        #endregion Create Trigger Entity Grid Data

        #region Create Privilege Entity Grid Data
        /// <summary>
        /// Privilege entity save; the body type is SchemaPriviledgeEntity, spelled as the type
        /// declares it.
        /// </summary>
        [Route("gridData/savePreEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreatePreEntityData(SchemaPriviledgeEntity detail)
        {
            return _appData.CreatePreEntityData(detail);
        }

        #endregion Create Privilege Entity Grid Data

        #region Create Domain Entity Grid Data
        /// <summary>
        /// Domain entity save with a SchemaDomainEntity body.
        /// </summary>
        [Route("gridData/saveDomainEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateDomainEntityData(SchemaDomainEntity detail)
        {
            return _appData.CreateDomainEntityData(detail);
        }
        #endregion Create Domain Entity Grid Data

        #region Create Event Entity Grid Data
        /// <summary>
        /// Event entity save with a SchemaEventEntity body.
        /// </summary>
        [Route("gridData/saveEventEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateEventEntityData(SchemaEventEntity detail)
        {
            return _appData.CreateEventEntityData(detail);
        }
        #endregion Create Event Entity Grid Data

        #region Create mongo DB Entity Grid Data
        /// <summary>
        /// First of five Mongo entity saves, each with its own schema entity body type and a
        /// MessageInfo result.
        /// </summary>
        [Route("gridData/saveMongoDBEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateMongoDBEntityData(SchemaMongoDatabaseEntity detail)
        {
            return _appData.CreateMongoDBEntityData(detail);
        }
        #endregion Create mongoDBEntity Grid Data

        #region Create mongo DB mongoCurrentOps Entity Grid Data
        /// <summary>
        /// Current-ops save with a SchemaMongoCurrentOpsEntity body.
        /// </summary>
        [Route("gridData/saveMongoDBCurrentOpsEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateMongoDBCurrentOpsEntityData(SchemaMongoCurrentOpsEntity detail)
        {
            return _appData.CreateMongoDBCurrentOpsEntityData(detail);
        }
        #endregion Create mongoDB mongoCurrentOps Entity Grid Data

        #region Create mongo Role Entity Grid Data
        /// <summary>
        /// Role save with a SchemaMongoRoleEntity body.
        /// </summary>
        [Route("gridData/saveMongoRoleEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateMongoRoleEntityData(SchemaMongoRoleEntity detail)
        {
            return _appData.CreateMongoRoleEntityData(detail);
        }
        #endregion Create mongo Role Entity Grid Data

        #region mongo Collection Entity Grid Data
        /// <summary>
        /// Collection save. The method name says DBColl while the route says Coll, and clients only
        /// see the route.
        /// </summary>
        [Route("gridData/saveMongoCollEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateMongoDBCollEntityData(SchemaMongoCollectionEntity detail)
        {
            return _appData.CreateMongoDBCollEntityData(detail);
        }
        #endregion mongo Collection Entity Grid Data

        #region Create mongo User Entity Grid Data
        /// <summary>
        /// User save with a SchemaMongoUserEntity body.
        /// </summary>
        [Route("gridData/saveMongoUserEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateMongoUserEntityData(SchemaMongoUserEntity detail)
        {
            return _appData.CreateMongoUserEntityData(detail);
        }
        #endregion Create mongo User Entity Grid Data

        #region Create view Data
        /// <summary>
        /// Another SchemaViewEntity save, routed to CreateEntityData rather than
        /// CreateViewGridData.
        /// </summary>
        [Route("gridData/saveEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateEntityData(SchemaViewEntity detail)
        {
            return _appData.CreateEntityData(detail);
        }

        #endregion Create view Data

        #region Create Routine Data
        /// <summary>
        /// Routine entity save with a SchemaRoutineEntity body.
        /// </summary>
        [Route("gridData/saveRoutineEntity")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateRoutineEntityData(SchemaRoutineEntity detail)
        {
            return _appData.CreateRoutineEntityData(detail);
        }

        #endregion Create Routine Data

        #region Create Grid Data Schema View Entity Detail
        /// <summary>
        /// Fifth route accepting a SchemaViewEntity body, routed to
        /// CreateGridDataSchemaviewentitydetail.
        /// </summary>
        [Route("gridDataSchemaviewentitydetail/save")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo CreateGridDataSchemaviewentitydetail(SchemaViewEntity request)
        {
            return _appData.CreateGridDataSchemaviewentitydetail(request);
        }
        #endregion Create Grid Data Schema View Entity Detail

        #region Get Table Data
        /// <summary>
        /// Takes no input and returns the DataValidationFormDetail sequence from IAppData as is.
        /// </summary>
        [Route("getTableDataId")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<DataValidationFormDetail> GetTableDataId()
        {
            return _appData.GetTableDataId();
        }
        #endregion Get Table Data

        #region Get validationId
        /// <summary>
        /// Parameterless GET returning ValidationInformation items.
        /// </summary>
        [Route("GetValidationId")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetValidationId()
        {
            return _appData.GetValidationId();
        }
        #endregion Get Validation Id

        #region Get Data Table
        /// <summary>
        /// The template has fourteen path segments and no defaults, so a URL must supply every one.
        /// They bind by name; for example, the fifth segment fills portNumber and must parse as an
        /// int.
        /// </summary>
        [Route("getDataTable/{AuthenticationType}/{TableName}/{dataBaseType}/{ServerName}/{PortNumber}/{DatabaseName}/{Username}/{Userpassword}/{ServiceName}/{ServiceId}/{account}/{role}/{schema}/{Warehouse}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public string[] GetDataTable(string authenticationType, string tableName, string dataBaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string ServiceName, string ServiceId, string account, string role, string schema, string Warehouse)
        {
            // Arguments go to IAppData in the template's order, with ServiceName before ServiceId.
            return _appData.GetDataTable(authenticationType, tableName, dataBaseType, serverName, portNumber, databaseName, username, userpassword, ServiceName, ServiceId, account, role, schema, Warehouse);
        }
        #endregion Get Data Table

        #region Get DataBase Table Name
        /// <summary>
        /// Also fourteen required segments, with option in eighth place and ServiceId before
        /// ServiceName, the reverse of getDataTable. Binding is by name, so the order matters only
        /// when building the URL.
        /// </summary>
        [Route("getDataBaseTable/{authenticationType}/{DatabaseType}/{ServerName}/{PortNumber}/{DatabaseName}/{Username}/{Userpassword}/{option}/{ServiceId}/{ServiceName}/{account}/{role}/{schema}/{Warehouse}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public string[] GetDataBaseTable(string authenticationType, string dataBaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string option, string ServiceId, string ServiceName, string account, string role, string schema, string Warehouse)
        {
            // Passed on in template order, so IAppData receives ServiceId ahead of ServiceName
            // here.
            return _appData.GetDataBaseTable(authenticationType, dataBaseType, serverName, portNumber, databaseName, username, userpassword, option, ServiceId, ServiceName, account, role, schema, Warehouse);
        }
        #endregion Get DataBase Table Name

        #region Get File Structure For Tables
        /// <summary>
        /// The int named value comes from the path. getFlatFileTables below has the same input and
        /// output types and differs only in the IAppData method.
        /// </summary>
        [Route("getFlatFileTablesId/{value}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTablesId(int value)
        {
            return _appData.GetFlatFileTablesId(value);
        }
        #endregion Get File Structure For Tables

        #region Get File Structure For Tables
        /// <summary>
        /// Counterpart of getFlatFileTablesId, with the same value segment and result type.
        /// </summary>
        [Route("getFlatFileTables/{value}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTables(int value)
        {
            return _appData.GetFlatFileTables(value);
        }
        #endregion Get File Structure For Tables

        #region Get Column Name
        /// <summary>
        /// tableName is a single path segment, so a name containing a slash would be split into two
        /// segments and would not match this route.
        /// </summary>
        [Route("getColumnName/{tableName}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ConnectionFlatFilesInformation> GetColumnName(string tableName)
        {
            return _appData.GetColumnName(tableName);
        }
        #endregion Get Column Name

        #region Get Column Name For Flat File
        /// <summary>
        /// Looks up column names by flat-file connection detail id rather than by table name.
        /// </summary>
        [Route("getColumnNameForFlatFile/{fileConnectionDetailsId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ConnectionFlatFilesInformation> GetColumnNameForFlatFile(int fileConnectionDetailsId)
        {
            return _appData.GetColumnNameForFlatFile(fileConnectionDetailsId);
        }
        #endregion GetColumn Name For Flat File

        #region Get file datavalidation source 
        /// <summary>
        /// Parameterless GET returning AppData sources for data validation.
        /// </summary>
        [Route("getSourceForDataValidation")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> GetSourceForDataValidation()
        {
            return _appData.GetSourceForDataValidation();
        }
        #endregion  Get file datavalidation source 


        #region Get source of data validation
        /// <summary>
        /// SourceId fills sourceId by a case-insensitive name match, as with getsourceChange.
        /// </summary>
        [Route("sourceOfDataValidation/{SourceId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppData> SourceOfDataValidation(int sourceId)
        {
            return _appData.SourceOfDataValidation(sourceId);
        }
        #endregion Get source of data validation

        #region Get All Validations
        /// <summary>
        /// Parameterless GET returning AppDataGridInformation rows.
        /// </summary>
        [Route("getAllValidations")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetAllValidations()
        {
            return _appData.GetAllValidations();
        }
        #endregion Get All Validations

        #region Delete
        /// <summary>
        /// POST Etl/appData/delete takes the mapping ids from the body as a JSON array such as [10,
        /// 11]; the route itself carries no id.
        /// </summary>
        [Route("delete")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public AppData DeleteMapping(List<long> mappingId)
        {
            return _appData.DeleteMapping(mappingId);
        }
        #endregion Delete

        #region Get File Validation Detail
        /// <summary>
        /// validationDetailId comes from the path. Several actions below take the same id and
        /// differ only in the IAppData query.
        /// </summary>
        [Route("getFileValidationdetail/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetFileValidationdetail(int validationDetailId)
        {
            return _appData.GetFileValidationdetail(validationDetailId);
        }
        #endregion Get File Validation Detail

        #region Get File Validation Detail To Paste
        /// <summary>
        /// mappingId comes from the path; getSchemadetailForPaste below is the schema counterpart
        /// with the same signature.
        /// </summary>
        [Route("getFiledetailForPaste/{mappingId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetFiledetailForPaste(int mappingId)
        {
            return _appData.GetFiledetailForPaste(mappingId);
        }
        #endregion Get File Validation Detail To Paste

        #region Get Schema Validation Detail To Paste
        /// <summary>
        /// Schema counterpart of getFiledetailForPaste.
        /// </summary>
        [Route("getSchemadetailForPaste/{mappingId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetSchemadetailForPaste(int mappingId)
        {
            return _appData.GetSchemadetailForPaste(mappingId);
        }
        #endregion Get Schema Validation Detail To Paste

        #region Get Connection View Validation Data
        /// <summary>
        /// Validation data looked up by validation detail id.
        /// </summary>
        [Route("getValidationData/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetValidationData(int validationDetailId)
        {
            return _appData.GetValidationData(validationDetailId);
        }
        #endregion Get Connection View Validation Data

        #region Get File Table Details
        /// <summary>
        /// filePathDetailsId comes from the path and is passed on as bound.
        /// </summary>
        [Route("getFileTableDetails/{filePathDetailsId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetFileTableDetails(int filePathDetailsId)
        {
            return _appData.GetFileTableDetails(filePathDetailsId);
        }
        #endregion Get File Table Details

        #region Get Path Details
        /// <summary>
        /// The segment is fileTableDetailsId, and the result is ValidationInformation rather than
        /// grid rows.
        /// </summary>
        [Route("getPathDetail/{fileTableDetailsId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetPathDetail(int fileTableDetailsId)
        {
            return _appData.GetPathDetail(fileTableDetailsId);
        }
        #endregion Get Path Details

        #region Get Schema Validation Detail
        /// <summary>
        /// Schema validation detail looked up by validationDetailId.
        /// </summary>
        [Route("getSchemaValidationdetail/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetSchemaValidationdetail(int validationDetailId)
        {
            return _appData.GetSchemaValidationdetail(validationDetailId);
        }
        #endregion Get Schema Validation Detail

        #region Get Selected View Data

        /// <summary>
        /// POST with a SchemaEntityDetailss body; only its SchemaEntity property is passed on.
        /// </summary>
        [Route("getSelectedViewData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaViewEntity> GetSelectedViewData(SchemaEntityDetailss request)
        {
            // request is dereferenced here, so a missing body, which binds to null, throws
            // NullReferenceException before IAppData is called. The same holds for every
            // GetSelected action below.
            return _appData.GetSelectedViewData(request.SchemaEntity);
        }

        #endregion Get Selected View Data

        #region Get Schema Validation View Connection Detail
        /// <summary>
        /// validationDetailId comes from the path, and the result is SchemaViewEntity items.
        /// </summary>
        [Route("getSchemaValidationConnectiondetail/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaViewEntity> GetSchemaValidationConnectiondetail(int validationDetailId)
        {
            return _appData.GetSchemaValidationConnectiondetail(validationDetailId);
        }
        #endregion Get Schema Validation Detail View Connection

        #region Get Selected Table Data

        /// <summary>
        /// Table counterpart of getSelectedViewData; getSelectedIndexDataDetail later returns the
        /// same SchemaTableEntity type.
        /// </summary>
        [Route("getSelectedDataDetail")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaTableEntity> GetSelectedDataDetail(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedDataDetail(request.SchemaEntity);
        }

        #endregion Get Selected Table Data

        #region Get Selected Routine Data

        /// <summary>
        /// Routine selection from the body's SchemaEntity.
        /// </summary>
        [Route("getSelectedRoutineData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaRoutineEntity> GetSelectedRoutineData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedRoutineData(request.SchemaEntity);
        }

        #endregion Get Selected Routine Data

        #region Get Selected Privilege Data

        /// <summary>
        /// Privilege selection from the body's SchemaEntity.
        /// </summary>
        [Route("getSelectedPreData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaPriviledgeEntity> GetSelectedPreData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedPreData(request.SchemaEntity);
        }

        #endregion  Get Selected Privilege Data

        #region Get mongo Db Data
        /// <summary>
        /// Mongo database selection; this and the following Mongo GetSelected actions follow the
        /// same SchemaEntity pattern.
        /// </summary>
        [Route("getSelectedMongoDBData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoDatabaseEntity> GetSelectedMongoDBData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoDBData(request.SchemaEntity);
        }

        #endregion Get mongo Db Data

        #region Get mongoUser Data
        /// <summary>
        /// Mongo user selection.
        /// </summary>
        [Route("getSelectedMongoUserData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoUserEntity> GetSelectedMongoUserData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoUserData(request.SchemaEntity);
        }

        #endregion Get mongoUser Data

        #region Get  mongo Role Data
        /// <summary>
        /// The route and method say UserRole, and the result type is SchemaMongoRoleEntity.
        /// </summary>
        [Route("getSelectedMongoUserRoleData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoRoleEntity> GetSelectedMongoUserRoleData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoUserRoleData(request.SchemaEntity);
        }

        #endregion Get mongo Role Data

        #region Get mongo Collection Data
        /// <summary>
        /// Collection selection. The IndexData and PropertyData routes below return the same
        /// SchemaMongoCollectionEntity type.
        /// </summary>
        [Route("getSelectedMongoCollEntityData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoCollEntityData(request.SchemaEntity);
        }

        #endregion Get mongo Collection Data

        #region Get mongo Collection index Data
        /// <summary>
        /// Index variant of the collection selection.
        /// </summary>
        [Route("getSelectedMongoCollEntityIndexData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityIndexData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoCollEntityIndexData(request.SchemaEntity);
        }

        #endregion Get mongo Collection index Data

        #region Get mongo Collection property Data
        /// <summary>
        /// Property variant of the collection selection.
        /// </summary>
        [Route("getSelectedMongoCollEntityPropertyData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityPropertyData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoCollEntityPropertyData(request.SchemaEntity);
        }

        #endregion Get mongo Collection property Data

        #region Get mongo Current Ops Data
        /// <summary>
        /// Current-ops selection.
        /// </summary>
        [Route("getSelectedMongoDBCurrentOpsData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaMongoCurrentOpsEntity> GetSelectedMongoDBCurrentOpsData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedMongoDBCurrentOpsData(request.SchemaEntity);
        }

        #endregion Get mongo Current Ops Data

        #region Get Selected Domain Data

        /// <summary>
        /// Domain selection.
        /// </summary>
        [Route("getSelectedDomainData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaDomainEntity> GetSelectedDomainData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedDomainData(request.SchemaEntity);
        }

        #endregion Get Selected Domain Data

        #region Get Selected Event Data

        /// <summary>
        /// Event selection.
        /// </summary>
        [Route("getSelectedEventData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaEventEntity> GetSelectedEventData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedEventData(request.SchemaEntity);
        }

        #endregion Get Selected Event Data

        #region Get Selected Trigger Data

        /// <summary>
        /// Trigger selection.
        /// </summary>
        [Route("getSelectedTriggerData")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaTriggerEntity> GetSelectedTriggerData(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedTriggerData(request.SchemaEntity);
        }

        #endregion Get Selected Trigger Data

        #region Get Selected IndexData Detail For Table

        /// <summary>
        /// Index detail, with the same return type as getSelectedDataDetail.
        /// </summary>
        [Route("getSelectedIndexDataDetail")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaTableEntity> GetSelectedIndexDataDetail(SchemaEntityDetailss request)
        {
            return _appData.GetSelectedIndexDataDetail(request.SchemaEntity);
        }

        #endregion Get Selected IndexData Detail For Table

        #region Get Schema Validation Detail View Table
        /// <summary>
        /// Table view of a schema validation, looked up by validationDetailId.
        /// </summary>
        [Route("getSchemaValidationTabledetail/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<SchemaTableEntity> GetSchemaValidationTabledetail(int validationDetailId)
        {
            return _appData.GetSchemaValidationTabledetail(validationDetailId);
        }
        #endregion Get Schema Validation Detail View Table

        #region Get Connection Name
        /// <summary>
        /// Connection name lookup by connectionId, returning grid information rows.
        /// </summary>
        [Route("getConnectionName/{connectionId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<AppDataGridInformation> GetConnectionName(int connectionId)
        {
            return _appData.GetConnectionName(connectionId);
        }
        #endregion Get Connection Name

        #region Get Validation Detail
        /// <summary>
        /// ValidationInformation items for a validation detail id; getValidationRule below takes
        /// the same id.
        /// </summary>
        [Route("getValidationdetail/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetValidationdetail(int validationDetailId)
        {
            return _appData.GetValidationdetail(validationDetailId);
        }
        #endregion Get Validation Detail

        #region Get Validation Rule
        /// <summary>
        /// Rules for the same validation detail id, returned as ValidationInformation items.
        /// </summary>
        [Route("getValidationRule/{validationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetValidationRule(int validationDetailId)
        {
            return _appData.GetValidationRule(validationDetailId);
        }
        #endregion Get Validation Rule

        #region update Connection Validation
        /// <summary>
        /// Update routes take ValidationInformation bodies as the saves do; null reaches IAppData
        /// if the body is missing.
        /// </summary>
        [Route("updateValidation")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateValidation(ValidationInformation request)
        {
            return _appData.UpdateValidation(request);
        }
        #endregion update Connection Validation

        #region update Flat File Validation
        /// <summary>
        /// File validation update on a ValidationInformation body.
        /// </summary>
        [Route("updateFileValidation")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateFileValidation(ValidationInformation request)
        {
            return _appData.UpdateFileValidation(request);
        }
        #endregion update File Validation

        #region Get File Validation Detail Id
        /// <summary>
        /// fileValidationDetailId comes from the path.
        /// </summary>
        [Route("getFileValidationDetailId/{fileValidationDetailId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetFileValidationDetailId(int fileValidationDetailId)
        {
            return _appData.GetFileValidationDetailId(fileValidationDetailId);
        }
        #endregion Get File Validation Detail Id

        #region Delete File Validation Data

        /// <summary>
        /// Deletion uses POST with the Id in the path, so no body is needed: POST
        /// deleteFileValidationTableData/9 passes 9.
        /// </summary>
        [Route("deleteFileValidationTableData/{Id}")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public AppData DeleteFileValidationTableData(int Id)
        {
            return _appData.DeleteFileValidationTableData(Id);
        }

        #endregion Delete File Validation Data

        #region update Table Detail
        /// <summary>
        /// tableDetail/update pairs with tableDetail/save, and both take ValidationInformation.
        /// </summary>
        [Route("tableDetail/update")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateTableDetail(ValidationInformation request)
        {
            return _appData.UpdateTableDetail(request);
        }
        #endregion update Table Detail

        #region update Other Validation
        /// <summary>
        /// The extra literal segment "other" keeps this route distinct from
        /// schemaValidation/update, so both can coexist.
        /// </summary>
        [Route("schemaValidation/update/other")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateOtherValidation(ValidationInformation request)
        {
            return _appData.UpdateOtherValidation(request);
        }
        #endregion update Other Validation

        #region update Schema Validation
        /// <summary>
        /// Schema validation update on a ValidationInformation body.
        /// </summary>
        [Route("schemaValidation/update")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateSchemaValidation(ValidationInformation request)
        {
            return _appData.UpdateSchemaValidation(request);
        }
        #endregion update Schema Validation

        #region update Schema Validation Detail
        /// <summary>
        /// Schema validation detail update on the same body type.
        /// </summary>
        [Route("schemaValidation/updateSchemaValidationDetail")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateSchemaValidationDetail(ValidationInformation request)
        {
            return _appData.UpdateSchemaValidationDetail(request);
        }
        #endregion update Schema Validation Detail

        #region update Data Mapping
        /// <summary>
        /// Pairs with dataValidation/savingDataMapping on the same body type.
        /// </summary>
        [Route("dataValidation/updateDataMapping")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateDataMapping(ValidationInformation request)
        {
            return _appData.UpdateDataMapping(request);
        }
        #endregion update Data Mapping

        #region Delete Data Test Data

        /// <summary>
        /// POST with the Id from the path and no body needed.
        /// </summary>
        [Route("deleteDataValidationTableData/{Id}")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public AppData DeleteDataValidationTableData(int Id)
        {
            return _appData.DeleteDataValidationTableData(Id);
        }

        #endregion Delete Data Test Data

        #region Delete Data Column Test Data

        /// <summary>
        /// Column-level counterpart of deleteDataValidationTableData.
        /// </summary>
        [Route("deleteDataValidationColumnTableData/{Id}")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public AppData DeleteDataValidationColumnTableData(int Id)
        {
            return _appData.DeleteDataValidationColumnTableData(Id);
        }

        #endregion Delete Data Column Test Data

        #region Get Data Validation Detail Id
        /// <summary>
        /// mappingId comes from the path.
        /// </summary>
        [Route("getDataValidationDetailId/{mappingId}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<ValidationInformation> GetDataValidationDetailId(int mappingId)
        {
            return _appData.GetDataValidationDetailId(mappingId);
        }
        #endregion Get Data Validation Detail Id

        #region update Data Validation rule
        /// <summary>
        /// Data validation rule update on a ValidationInformation body.
        /// </summary>
        [Route("dataValidation/updateDataValidationRule")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateDataValidationRule(ValidationInformation request)
        {
            return _appData.UpdateDataValidationRule(request);
        }
        #endregion update Data Validation rule

        #region update Column Detail
        /// <summary>
        /// Column detail update reached through updateColumnDetail/update.
        /// </summary>
        [Route("updateColumnDetail/update")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public MessageInfo UpdateColumnDetail(ValidationInformation request)
        {
            return _appData.UpdateColumnDetail(request);
        }
        #endregion update Column Detail

        #region Delete File Column Detail
        /// <summary>
        /// POST deletion of file column details by the Id in the path.
        /// </summary>
        [Route("deleteFileColumnDetails/{Id}")]
        [HttpPost]
        /// <summary>Methods to web api </summary>
        public AppData DeleteFileColumnDetails(int Id)
        {
            return _appData.DeleteFileColumnDetails(Id);
        }
        #endregion Delete File Column Detail

        #region Get Database Event
        /// <summary>
        /// dbName is a single path segment. The action is GetDatabaseEvent while the IAppData
        /// method is GetDataBaseEvent; C# treats these as distinct identifiers.
        /// </summary>
        [Route("getdatabaseevent/{dbName}")]
        [HttpGet]
        /// <summary>Methods to web api </summary>
        public IEnumerable<DataBaseEvent> GetDatabaseEvent(string dbName)
        {
            return _appData.GetDataBaseEvent(dbName);
        }
        #endregion Get Database Event
    }
}
