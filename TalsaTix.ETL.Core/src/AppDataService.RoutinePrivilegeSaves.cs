/*
 * Tests whether a database described by form data can be reached, and records captured routine,
 * privilege and domain metadata through the shared unit of work. The connection test picks a
 * driver by the exact DataBaseType text, gets a connection string from _commonService, and then
 * opens or queries once. It reports the outcome in a MessageInfo instead of throwing when the
 * attempt itself fails. Each Create...EntityData method adds a general ETL_schemaentity record and
 * then a detail record to repositories taken from _unitOfWork, and only then calls Save and Commit
 * once. The detail builders turn empty string fields into null before inserting, and each step
 * writes debug lines through _logger.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Snowflake.Data.Client;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using MongoDB.Bson;
using Npgsql;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Compares DataBaseType with case-sensitive string equality against fixed names, so
        /// "mysql" or "PostgreSQL" match no branch. A type that matches nothing leaves obj with its
        /// default Message and IsValid, and only the closing debug line is written. For the
        /// relational drivers, success means Open returned without throwing, and no query is run on
        /// the connection.
        /// </summary>
        public MessageInfo TestConnectionDatabase(ConnectionAllFormDataInformation dataValue)
        {
            // One result object serves every branch. The branches that attempt a connection set
            // both Message and IsValid on it, whichever way the attempt ends.
            MessageInfo obj = new MessageInfo();
            // MySQL
            if (dataValue.DataBaseType == "MySQL")
            {
                // The connection string is fetched outside the try block. An exception from
                // GetConnectionString therefore propagates to the caller instead of becoming an
                // IsValid false result.
                string connetionString = this._commonService.GetConnectionString(dataValue);
                // Constructing the connection also sits outside the try. The using block disposes
                // it when the branch exits, including after the catch has handled an open failure.
                using (MySqlConnection cn = new MySqlConnection(connetionString))
                {
                    try
                    {

                        // Open is the actual reachability check: host, database name and login
                        // from the connection string are exercised here, and any failure jumps to
                        // the catch below.
                        cn.Open();
                        // Every branch that connects uses this same fixed success text, so the
                        // message alone does not tell which driver ran; IsValid is the flag to
                        // test.
                        obj.Message = "Connection Build Sucessfully";
                        obj.IsValid = true;
                        cn.Dispose();
                        // The same debug text is logged on success and on failure, so the log
                        // records that the branch ran, not its outcome.
                        this._logger.Debug("ConnectionService.TestConnection.MySQL method called.");
                    }
                    catch (Exception exception1)
                    {
                        // On failure the driver's exception message is passed back unchanged, so
                        // the caller sees the provider's own wording, for example a rejected login
                        // or an unknown host.
                        obj.Message = exception1.Message;
                        // IsValid false together with the exception text is the failure result;
                        // the exception is handled here and not rethrown.
                        obj.IsValid = false;
                        cn.Dispose();

                        this._logger.Debug("ConnectionService.TestConnection.MySQL method called.");
                    }
                }
            }
            else if (dataValue.DataBaseType == "Oracle")
            {
                // Same structure as the MySQL branch, using the managed Oracle driver. The string
                // is again fetched before the try, so failures there are not turned into a result.
                string connetionString = this._commonService.GetConnectionString(dataValue);
                using (OracleConnection cn = new OracleConnection(connetionString))
                {
                    try
                    {
                        // Failures such as an unreachable server or a rejected login land in the
                        // catch and become an IsValid false result.
                        cn.Open();
                        obj.Message = "Connection Build Sucessfully";
                        obj.IsValid = true;
                        cn.Dispose();
                        this._logger.Debug("ConnectionService.TestConnection.Oracle method called.");
                    }
                    catch (Exception exception1)
                    {
                        obj.Message = exception1.Message;
                        obj.IsValid = false;
                        cn.Dispose();

                        this._logger.Debug("ConnectionService.TestConnection.Oracle method called.");
                    }
                }
            }
            else if (dataValue.DataBaseType == "SQLServer")
            {
                // Here the SqlConnection is created empty and the string is assigned afterwards.
                // The assignment still runs before the try, so a string the SqlClient parser
                // rejects throws out of the method.
                using (SqlConnection cn = new SqlConnection())
                {
                    cn.ConnectionString = this._commonService.GetConnectionString(dataValue);
                    try
                    {
                        // Open makes the network and login round trip to SQL Server, and the
                        // outcome is recorded on obj either way.
                        cn.Open();
                        obj.Message = "Connection Build Sucessfully";
                        obj.IsValid = true;
                        cn.Dispose();

                        this._logger.Debug("ConnectionService.TestConnection.SQLServer method called.");
                    }
                    catch (Exception exception1)
                    {
                        obj.Message = exception1.Message;
                        obj.IsValid = false;
                        cn.Dispose();
                        this._logger.Debug("ConnectionService.TestConnection.SQLServer method called.");
                    }
                }
            }
            else if (dataValue.DataBaseType == "Postgre")
            {
                // This branch matches the text "Postgre" exactly. The connection string is again
                // fetched outside the try.
                string ConnetionString = this._commonService.GetConnectionString(dataValue);
                // No using block wraps this connection, so it is disposed explicitly on the
                // success path and again in the catch, whichever way Open ends.
                NpgsqlConnection npgsqlConnection = new NpgsqlConnection(ConnetionString);
                try
                {
                    // Errors such as a refused connection or failed authentication are caught
                    // below and reported through obj.
                    npgsqlConnection.Open();
                    obj.Message = "Connection Build Sucessfully";
                    obj.IsValid = true;
                    npgsqlConnection.Dispose();

                    this._logger.Debug("ConnectionService.TestConnection.Postgre method called.");
                }
                catch (Exception exception1)
                {
                    obj.Message = exception1.Message;
                    obj.IsValid = false;
                    npgsqlConnection.Dispose();
                    this._logger.Debug("ConnectionService.TestConnection.Postgre method called.");
                }
            }    
            else if (dataValue.DataBaseType == "MongoDB")
            {
                // Here the try also covers fetching the string and building the client. A
                // malformed URI, which MongoClient rejects while parsing, is reported through obj
                // instead of propagating.
                try
                {
                    // The value must be a MongoDB connection URI, because MongoClient parses it
                    // directly.
                    string connectionUri = this._commonService.GetConnectionString(dataValue);

                    // Creating MongoClient does not contact the server by itself. The database
                    // listing below forces a round trip, so reachability and authentication are
                    // tested there.
                    var client = new MongoClient(connectionUri);

                    // Get the database list from the MongoDB server
                    var dbList = client.ListDatabases().ToList();
                    // Reached only if the listing returned. The listing serves as a probe, and its
                    // contents are not read.
                    obj.Message = "Connection Build Sucessfully";
                    obj.IsValid = true;
                    this._logger.Debug("ConnectionService.TestConnection.MongoDB method called.");
                }
                catch (Exception exception)
                {
                    obj.Message = exception.Message;
                    obj.IsValid = false;
                    this._logger.Debug("ConnectionService.TestConnection.MongoDB method called.");
                }

            }
            else if (dataValue.DataBaseType == "IBMDB2")
            {
                // The IBMDB2 branch goes through OLE DB, so the provider used is whichever one the
                // returned connection string names. Fetching the string sits outside the try.
                string ConnetionString = this._commonService.GetConnectionString(dataValue);
                // Like the PostgreSQL branch, this connection is not in a using block and is
                // disposed explicitly on both paths.
                OleDbConnection oleDbConnection = new OleDbConnection(ConnetionString);

                try
                {
                    // OleDbConnection.Open loads the named provider and then connects. A provider
                    // that is not registered and a refused connection both end in the catch.
                    oleDbConnection.Open();
                    obj.Message = "Connection Build Sucessfully";
                    obj.IsValid = true;
                    oleDbConnection.Dispose();

                    this._logger.Debug("ConnectionService.TestConnection.Oracle method called.");
                }
                catch (Exception exception1)
                {
                    obj.Message = exception1.Message;
                    obj.IsValid = false;
                    oleDbConnection.Dispose();
                    this._logger.Debug("ConnectionService.TestConnection.Oracle method called.");
                }
        }
            else if (dataValue.DataBaseType == "SnowflakeDB")
            {
                using (var conn = new SnowflakeDbConnection())
                {
                }
            }
            // Written once per call after whichever branch ran, including when no branch matched.
            this._logger.Debug("ConnectionService.TestConnection method called.");
            // Returned on both success and failure. Only exceptions raised outside the try blocks
            // reach the caller instead.
            return obj;
        }

        /// <summary>
        /// Stores one captured routine as two repository records: a general schema entity and a
        /// routine detail record. The order is fixed: both records are inserted into the unit of
        /// work first, then Save and Commit run once, so both are persisted together or neither
        /// reaches Commit. IsValid is set to true whenever Save and Commit return. An exception
        /// inside the detail insert propagates to the caller before Save and Commit run.
        /// </summary>
        public MessageInfo CreateRoutineEntityData(SchemaRoutineEntity detail)
        {
            this._logger.Debug("AppDataService.CreateRoutineEntityData method calling.");
            // Created before any insert, but handed back only if both inserts, Save and Commit all
            // return.
            MessageInfo obj = new MessageInfo();
            // Adds the ETL_schemaentity row to the unit of work first. An exception here stops the
            // method before the detail row is built.
            var _entity = this.SaveUpdateSchemaEntity(detail);

            // Builds the detail row from the same input object, turning each empty string field
            // into null.
            var _updatedentity = this.SaveNewSchemaRoutineEntityDetail(detail);

            // Exceptions from Save or Commit are not caught here. When one occurs, IsValid is
            // never set and the caller receives the exception instead of a MessageInfo.
            this._unitOfWork.Save();
            this._unitOfWork.Commit();

            // No other field of obj is set, so Message keeps its default value on success.
            obj.IsValid = true;

            this._logger.Debug("AppDataService.CreateRoutineEntityData method called.");

            return obj;

        }


        /// <summary>
        /// Reads the routine attributes from detail into locals, then builds one
        /// ETL_schemaroutineentitydetail in a single object initializer. Each mapped string follows
        /// the same rule: "" becomes null, and null stays null because null == "" is false. Any
        /// other text, including whitespace such as " ", is copied unchanged. The value that Insert
        /// returns is what this method hands back.
        /// </summary>
        private TalsaTix.ETL.Abstractions.Entities.ETL_schemaroutineentitydetail SaveNewSchemaRoutineEntityDetail(SchemaRoutineEntity detail)
        {

            // Replaced by the inserted instance once the initializer and insert below succeed.
            TalsaTix.ETL.Abstractions.Entities.ETL_schemaroutineentitydetail data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaroutineentitydetail();

            // A null detail throws at the first property read below. That read is outside the try,
            // so the console write in the catch does not happen for it.
            this._logger.Debug("AppDataService.SaveNewSchemaRoutineEntityDetail method calling.");

            // Locals keep the spelling of the SchemaRoutineEntity properties, while the entity
            // properties use Pascal case. The initializer below is where the two are paired.
            string ROUTINE_DEFINITION = detail.ROUTINE_DEFINITION;
            string ROUTINE_TYPE = detail.ROUTINE_TYPE;
            string ROUTINE_SCHEMA = detail.ROUTINE_SCHEMA;
            string ROUTINE_CATALOG = detail.ROUTINE_CATALOG;
            string ROUTINE_BODY = detail.ROUTINE_BODY;
            string PARAMETER_STYLE = detail.PARAMETER_STYLE;
            string IS_DETERMINISTIC = detail.IS_DETERMINISTIC;
            string SQL_DATA_ACCESS = detail.SQL_DATA_ACCESS;
            string SECURITY_TYPE = detail.SECURITY_TYPE;
            string SQL_MODE = detail.SQL_MODE;
            string ROUTINE_COMMENT = detail.ROUTINE_COMMENT;
            string DEFINER = detail.DEFINER;
            string CHARACTER_SET_CLIENT = detail.CHARACTER_SET_CLIENT;
            string COLLATION_CONNECTION = detail.COLLATION_CONNECTION;
            string DATABASE_COLLATION = detail.DATABASE_COLLATION;
            string EXTERNAL_NAME = detail.EXTERNAL_NAME;
            string EXTERNAL_LANGUAGE = detail.EXTERNAL_LANGUAGE;
            string SQL_PATH = detail.SQL_PATH;
            string SPECIFIC_SCHEMA = detail.SPECIFIC_SCHEMA;
            string PARAMETER_NAME = detail.PARAMETER_NAME;
            string DATA_TYPE = detail.DATA_TYPE;
            string PARAMETER_MODE = detail.PARAMETER_MODE;
            string ORDINAL_POSITION = detail.ORDINAL_POSITION;
            string CHARACTER_MAXIMUM_LENGTH = detail.CHARACTER_MAXIMUM_LENGTH;
            string CHARACTER_OCTET_LENGTH = detail.CHARACTER_OCTET_LENGTH;
            string NUMEERIS_PRECISION = detail.NUMEERIS_PRECISION;
            string NUMERIC_SCALE = detail.NUMERIC_SCALE;
            string DATETIME_PRECISION = detail.DATETIME_PRECISION;
            string CHARACTER_SET_NAME = detail.CHARACTER_SET_NAME;
            string COLLATION_NAME = detail.COLLATION_NAME;
            string DTD_IDENTIFIER = detail.DTD_IDENTIFIER;
            string NEWS_AVE_POINT_LEVEL = detail.NEWS_AVE_POINT_LEVEL;
            string PARALLEL = detail.PARALLEL;
            string DETERMINISTIC = detail.DETERMINISTIC;
            string PARAM_SIGNATURE = detail.PARAM_SIGNATURE;
            string RETURN_TYPE = detail.RETURN_TYPE;
            string ORIGIN = detail.ORIGIN;
            string FUNCTION_TYPE = detail.FUNCTION_TYPE;
            string PARAM_COUNT = detail.PARAM_COUNT;
            string EXTERNAL_ACTION = detail.EXTERNAL_ACTION;
            string FENCED = detail.FENCED;
            string NULL_CALL = detail.NULL_CALL;
            string CAST_FUNCTION = detail.CAST_FUNCTION;
            string ASSIGN_FUNCTION = detail.ASSIGN_FUNCTION;
            string SCRATCHPAD = detail.SCRATCHPAD;
            string FINAL_CALL = detail.FINAL_CALL;
            string LANGUAGE = detail.LANGUAGE;
            string IMPLEMENTATION = detail.IMPLEMENTATION;
            string SOURCESPECIFIC = detail.SOURCESPECIFIC;
            string SOURCESCHEMA = detail.SOURCESCHEMA;
            string IOS_PER_INVOC = detail.IOS_PER_INVOC;
            string INSTS_PER_INVOC = detail.INSTS_PER_INVOC;
            string IOS_PER_ARGBYTE = detail.IOS_PER_ARGBYTE;
            string INSTS_PER_ARGBYTE = detail.INSTS_PER_ARGBYTE;
            string PERCENT_ARGBYTES = detail.PERCENT_ARGBYTES;
            string INITIAL_IOS = detail.INITIAL_IOS;
            string INITIAL_INSTS = detail.INITIAL_INSTS;
            string INTERNAL_PREC1 = detail.INTERNAL_PREC1;
            string INTERNAL_PREC2 = detail.INTERNAL_PREC2;
            string REMARKS = detail.REMARKS;
            string INTERNAL_DESC = detail.INTERNAL_DESC;
            string DB_INFO = detail.DB_INFO;
            string RESULT_COLS = detail.RESULT_COLS;
            string TEXT = detail.TEXT;
            string CARDINALITY = detail.CARDINALITY;
            string METHODIMPLEMENTED = detail.METHODIMPLEMENTED;
            string METHOD_DEFFECT = detail.METHOD_DEFFECT;
            string FUNC_PATH = detail.FUNC_PATH;
            string TYPE_PRESERVING = detail.TYPE_PRESERVING;
            string WITH_FUNC_ACCESS = detail.WITH_FUNC_ACCESS;
            string SELECTIVITY = detail.SELECTIVITY;
            string OVERRIDDEN_METHODID = detail.OVERRIDDEN_METHODID;
            string SUBJECT_TYPE_SCHEMA = detail.SUBJECT_TYPE_SCHEMA;
            string SUBJECT_TYPE_NAME = detail.SUBJECT_TYPE_NAME;
            string QUALIFIER = detail.QUALIFIER;
            string SCRATCHPAD_LENGTH = detail.SCRATCHPAD_LENGTH;
            string LIB_ID = detail.LIB_ID;
            string SPEC_REG = detail.SPEC_REG;
            string FEDERATED = detail.FEDERATED;
            string ALTEREDTS = detail.ALTEREDTS;
            string SOURCEROUTINEID = detail.SOURCEROUTINEID;
            string SUBJECT_TYPE_ID = detail.SUBJECT_TYPE_ID;
            string THREADSAFE = detail.THREADSAFE;
            string RESULY_SETS = detail.RESULY_SETS;
            string PROGRAM_TYPE = detail.PROGRAM_TYPE;
            string VALID = detail.VALID;
            string TEXT_BODY_OFFSET = detail.TEXT_BODY_OFFSET;
            string COMMIT_ON_RETURN = detail.COMMIT_ON_RETURN;
            string NAMESPACE = detail.NAMESPACE;
            string METHODPROPERTY = detail.METHODPROPERTY;
            string EXECUTION_CONTROL = detail.EXECUTION_CONTROL;
            string DEBUG_MODE = detail.DEBUG_MODE;
            string CODEPAGE = detail.CODEPAGE;
            string ENCODING_SCHEME = detail.ENCODING_SCHEME;
            string LAST_REGEN_TIME = detail.LAST_REGEN_TIME;
            string INHERITLOCKREQUEST = detail.INHERITLOCKREQUEST;
            string DEFINERTYPE = detail.DEFINERTYPE;
            string COLLATIONID = detail.COLLATIONID;
            string COLLATIONID_ORDER_BY = detail.COLLATIONID_ORDER_BY;
            string ROUTINEMODULEID = detail.ROUTINEMODULEID;
            string PUBLISHED = detail.PUBLISHED;
            string AUTONOMUS = detail.AUTONOMUS;
            string DIALECT = detail.DIALECT;
            string SECURE = detail.SECURE;
            string STRING_UNITS = detail.STRING_UNITS;
            string ENV_ID = detail.ENV_ID;
            string PARMNAME = detail.PARMNAME;
            string TYPENAME = detail.TYPENAME;
            string ORDINAL = detail.ORDINAL;
            string LENGTH = detail.LENGTH;
            string ROW_TYPE = detail.ROW_TYPE;
            string CODE_PAGE = detail.CODE_PAGE;
            string CAST_FUNCTION_ID = detail.CAST_FUNCTION_ID;
            string LOCATOR = detail.LOCATOR;
            string TARGET_TYPE_SCHEMA = detail.TARGET_TYPE_SCHEMA;
            string TARGET_TYPE_NAME = detail.TARGET_TYPE_NAME;
            string SCOPE_TAB_SCHEMA = detail.SCOPE_TAB_SCHEMA;
            string TRANSFORM_GROUP_NAME = detail.TRANSFORM_GROUP_NAME;
            string TYPE_MODULE_ID = detail.TYPE_MODULE_ID;
            string TARGET_TYPE_MODULE_ID = detail.TARGET_TYPE_MODULE_ID;
            string IS_NULL_CALL = detail.IS_NULL_CALL;
            string SCHEMA_LEVEL_ROUTINE = detail.SCHEMA_LEVEL_ROUTINE;
            string MAX_DYNAMIC_RESULT_SETS = detail.MAX_DYNAMIC_RESULT_SETS;
            string IS_USER_DEFINED_CAST = detail.IS_USER_DEFINED_CAST;
            string IS_IMPLICITLY_INVOCABLE = detail.IS_IMPLICITLY_INVOCABLE;
            string MODULE_CATALOG = detail.MODULE_CATALOG;
            string MODULE_SCHEMA = detail.MODULE_SCHEMA;
            string MODULE_NAME = detail.MODULE_NAME;
            string UDT_CATALOG = detail.UDT_CATALOG;
            string UDT_SCHEMA = detail.UDT_SCHEMA;
            string UDT_NAME = detail.UDT_NAME;
            string NUMERIC_PRECISION = detail.NUMERIC_PRECISION;
            string COLLATION_CATALOG = detail.COLLATION_CATALOG;
            string COLLATION_SCHEMA = detail.COLLATION_SCHEMA;
            string CHARACTER_SET_SCHEMA = detail.CHARACTER_SET_SCHEMA;
            string INTERVAL_TYPE = detail.INTERVAL_TYPE;
            string INTERVAL_PRECISION = detail.INTERVAL_PRECISION;
            string USER_DEFINED_TYPE_CATALOG = detail.USER_DEFINED_TYPE_CATALOG;
            string USER_DEFINED_TYPE_SCHEMA = detail.USER_DEFINED_TYPE_SCHEMA;
            string USER_DEFINED_TYPE_NAME = detail.USER_DEFINED_TYPE_NAME;
            string ORIGIN_CON_ID = detail.ORIGIN_CON_ID;
            string OBJECT_TYPE = detail.OBJECT_TYPE;
            string AGGREGATE = detail.AGGREGATE;
            string PIPELINED = detail.PIPELINED;
            string IMPL_TYPE_OWNER = detail.IMPL_TYPE_OWNER;
            string IMPL_TYPE_NAME = detail.IMPL_TYPE_NAME;
            string INTERFACE = detail.INTERFACE;
            string AUTH_ID = detail.AUTH_ID;
            string POLYMORPHIC = detail.POLYMORPHIC;
            string SQL_MACRO = detail.SQL_MACRO;
            string BLOCKCHAIN = detail.BLOCKCHAIN;
            string IS_RESULT = detail.IS_RESULT;
            string AS_LOCATOR = detail.AS_LOCATOR;
            string MAXIMUM_CARDINALITY = detail.MAXIMUM_CARDINALITY;
            string PARAMETER_DEFAULT = detail.PARAMETER_DEFAULT;
            string TYPE_UDT_CATALOG = detail.TYPE_UDT_CATALOG;
            string TYPE_UDT_SCHEMA = detail.TYPE_UDT_SCHEMA;
            string TYPE_UDT_Name = detail.TYPE_UDT_Name;
            string SCOPE_CATALOG = detail.SCOPE_CATALOG;
            string SCOPE_SCHEMA = detail.SCOPE_SCHEMA;
            string SCOPE_NAME = detail.SCOPE_NAME;
            string TO_SQL_SPECIFIC_CATALOG = detail.TO_SQL_SPECIFIC_CATALOG;
            string TO_SQL_SPECIFIC_SCHEMA = detail.TO_SQL_SPECIFIC_SCHEMA;
            string TO_SQL_SPECIFIC_Name = detail.TO_SQL_SPECIFIC_Name;
            string NEWSAVEPOINTLEVEL = detail.NEWSAVEPOINTLEVEL;
            string IS_UDT_DEPENDENT = detail.IS_UDT_DEPENDENT;
            string RESULT_CAST_FROM_DATA_TYPE = detail.RESULT_CAST_FROM_DATA_TYPE;
            string RESULT_CAST_AS_LOCATOR = detail.RESULT_CAST_AS_LOCATOR;
            // IsSelected is carried as a string like the other fields and goes through the same
            // empty-to-null rule.
            string IsSelected = detail.IsSelected;
            // Holds the error text if the build or insert fails. It is written to the console
            // before the exception is rethrown.
            string respons = string.Empty;
            // The try covers both the object build and the Insert, so a failure in either reaches
            // the catch below.
            try
            {
                // Example: ROUTINE_TYPE "PROCEDURE" is stored as "PROCEDURE", ROUTINE_COMMENT ""
                // is stored as null, and a DEFINER that arrived as null stays null. Some pairings
                // cross names, such as ResultSets from RESULY_SETS and ParameterIsResult from
                // IS_RESULT.
                data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaroutineentitydetail
                {
                    RoutineCatalog = ROUTINE_CATALOG == "" ? null : ROUTINE_CATALOG,
                    RoutineType = ROUTINE_TYPE == "" ? null : ROUTINE_TYPE,
                    RoutineBody = ROUTINE_BODY == "" ? null : ROUTINE_BODY,
                    RoutineDefination = ROUTINE_DEFINITION == "" ? null : ROUTINE_DEFINITION,
                    ExternalName = EXTERNAL_NAME == "" ? null : EXTERNAL_NAME,
                    ExternalLanguage = EXTERNAL_LANGUAGE == "" ? null : EXTERNAL_LANGUAGE,
                    ParameterStyle = PARAMETER_STYLE == "" ? null : PARAMETER_STYLE,
                    IsDeterministic = IS_DETERMINISTIC == "" ? null : IS_DETERMINISTIC,
                    SqlDataAccess = SQL_DATA_ACCESS == "" ? null : SQL_DATA_ACCESS,
                    SqlPath = SQL_PATH == "" ? null : SQL_PATH,
                    SecurityType = SECURITY_TYPE == "" ? null : SECURITY_TYPE,
                    SqlMode = SQL_MODE == "" ? null : SQL_MODE,
                    RoutineComment = ROUTINE_COMMENT == "" ? null : ROUTINE_COMMENT,
                    Definer = DEFINER == "" ? null : DEFINER,
                    CharacterSetClient = CHARACTER_SET_CLIENT == "" ? null : CHARACTER_SET_CLIENT,
                    CollationConnection = COLLATION_CONNECTION == "" ? null : COLLATION_CONNECTION,
                    DatabaseCollation = DATABASE_COLLATION == "" ? null : DATABASE_COLLATION,
                    IsNullCall = IS_NULL_CALL == "" ? null : IS_NULL_CALL,
                    SchemaLevelRoutine = SCHEMA_LEVEL_ROUTINE == "" ? null : SCHEMA_LEVEL_ROUTINE,
                    MaxDynamicResultSets = MAX_DYNAMIC_RESULT_SETS == "" ? null : MAX_DYNAMIC_RESULT_SETS,
                    IsUserDefinedCast = IS_USER_DEFINED_CAST == "" ? null : IS_USER_DEFINED_CAST,
                    IsImplicitlyInvocable = IS_IMPLICITLY_INVOCABLE == "" ? null : IS_IMPLICITLY_INVOCABLE,
                    ModuleCatalog = MODULE_CATALOG == "" ? null : MODULE_CATALOG,
                    ModuleSchema = MODULE_SCHEMA == "" ? null : MODULE_SCHEMA,
                    ModuleName = MODULE_NAME == "" ? null : MODULE_NAME,
                    UdtCatalog = UDT_CATALOG == "" ? null : UDT_CATALOG,
                    UdtSchema = UDT_SCHEMA == "" ? null : UDT_SCHEMA,
                    UdtName = UDT_NAME == "" ? null : UDT_NAME,
                    TypeUdtCatalog = TYPE_UDT_CATALOG == "" ? null : TYPE_UDT_CATALOG,
                    TypeUdtSchema = TYPE_UDT_SCHEMA == "" ? null : TYPE_UDT_SCHEMA,
                    TypeUdtName = TYPE_UDT_Name == "" ? null : TYPE_UDT_Name,
                    ScopeCatalog = SCOPE_CATALOG == "" ? null : SCOPE_CATALOG,
                    ScopeSchema = SCOPE_SCHEMA == "" ? null : SCOPE_SCHEMA,
                    ScopeName = SCOPE_NAME == "" ? null : SCOPE_NAME,
                    MaximumCardinality = MAXIMUM_CARDINALITY == "" ? null : MAXIMUM_CARDINALITY,
                    ToSqlSpecificCatalog = TO_SQL_SPECIFIC_CATALOG == "" ? null : TO_SQL_SPECIFIC_CATALOG,
                    ToSqlSpecificSchema = TO_SQL_SPECIFIC_SCHEMA == "" ? null : TO_SQL_SPECIFIC_SCHEMA,
                    AsLocator = AS_LOCATOR == "" ? null : AS_LOCATOR,
                    NewSavePointLevel = NEWSAVEPOINTLEVEL == "" ? null : NEWSAVEPOINTLEVEL,
                    IsUdtDependent = IS_UDT_DEPENDENT == "" ? null : IS_UDT_DEPENDENT,
                    ResultCastFromDataType = RESULT_CAST_FROM_DATA_TYPE == "" ? null : RESULT_CAST_FROM_DATA_TYPE,
                    ResultCastAsLocator = RESULT_CAST_AS_LOCATOR == "" ? null : RESULT_CAST_AS_LOCATOR,
                    ObjectType = OBJECT_TYPE == "" ? null : OBJECT_TYPE,
                    Aggregate = AGGREGATE == "" ? null : AGGREGATE,
                    Pipelined = PIPELINED == "" ? null : PIPELINED,
                    ImplTypeOwner = IMPL_TYPE_OWNER == "" ? null : IMPL_TYPE_OWNER,
                    ImplTypeName = IMPL_TYPE_NAME == "" ? null : IMPL_TYPE_NAME,
                    Parallel = PARALLEL == "" ? null : PARALLEL,
                    Deterministic = DETERMINISTIC == "" ? null : DETERMINISTIC,
                    AuthId = AUTH_ID == "" ? null : AUTH_ID,
                    OriginConId = ORIGIN_CON_ID == "" ? null : ORIGIN_CON_ID,
                    Polymorphic = POLYMORPHIC == "" ? null : POLYMORPHIC,
                    SqlMacro = SQL_MACRO == "" ? null : SQL_MACRO,
                    Blockchain = BLOCKCHAIN == "" ? null : BLOCKCHAIN,
                    ParmSignature = PARAM_SIGNATURE == "" ? null : PARAM_SIGNATURE,
                    ReturnType = RETURN_TYPE == "" ? null : RETURN_TYPE,
                    Origin = ORIGIN == "" ? null : ORIGIN,
                    FunctionType = FUNCTION_TYPE == "" ? null : FUNCTION_TYPE,
                    ParmCount = PARAM_COUNT == "" ? null : PARAM_COUNT,
                    ExternalAction = EXTERNAL_ACTION == "" ? null : EXTERNAL_ACTION,
                    Fenced = FENCED == "" ? null : FENCED,
                    NullCall = NULL_CALL == "" ? null : NULL_CALL,
                    CastFunction = CAST_FUNCTION == "" ? null : CAST_FUNCTION,
                    AssignFunction = ASSIGN_FUNCTION == "" ? null : ASSIGN_FUNCTION,
                    Scratchpad = SCRATCHPAD == "" ? null : SCRATCHPAD,
                    FinalCall = FINAL_CALL == "" ? null : FINAL_CALL,
                    Language = LANGUAGE == "" ? null : LANGUAGE,
                    Implementation = IMPLEMENTATION == "" ? null : IMPLEMENTATION,
                    SourceSpecific = SOURCESPECIFIC == "" ? null : SOURCESPECIFIC,
                    SourceSchema = SOURCESCHEMA == "" ? null : SOURCESCHEMA,
                    IosPerInvoc = IOS_PER_INVOC == "" ? null : IOS_PER_INVOC,
                    InstsPerInvoc = INSTS_PER_INVOC == "" ? null : INSTS_PER_INVOC,
                    IosPerArgbyte = IOS_PER_ARGBYTE == "" ? null : IOS_PER_ARGBYTE,
                    InstsPerArgbyte = INSTS_PER_ARGBYTE == "" ? null : INSTS_PER_ARGBYTE,
                    PercentArgbytes = PERCENT_ARGBYTES == "" ? null : PERCENT_ARGBYTES,
                    InitialIos = INITIAL_IOS == "" ? null : INITIAL_IOS,
                    InitialInsts = INITIAL_INSTS == "" ? null : INITIAL_INSTS,
                    InternalPrec1 = INTERNAL_PREC1 == "" ? null : INTERNAL_PREC1,
                    InternalPrec2 = INTERNAL_PREC2 == "" ? null : INTERNAL_PREC2,
                    Remarks = REMARKS == "" ? null : REMARKS,
                    InternalDesc = INTERNAL_DESC == "" ? null : INTERNAL_DESC,
                    DBInfo = DB_INFO == "" ? null : DB_INFO,
                    Resultcols = RESULT_COLS == "" ? null : RESULT_COLS,
                    Text = TEXT == "" ? null : TEXT,
                    Cardinality = CARDINALITY == "" ? null : CARDINALITY,
                    MethodImplemented = METHODIMPLEMENTED == "" ? null : METHODIMPLEMENTED,
                    MethoDeffect = METHOD_DEFFECT == "" ? null : METHOD_DEFFECT,
                    FuncPath = FUNC_PATH == "" ? null : FUNC_PATH,
                    TypePreserving = TYPE_PRESERVING == "" ? null : TYPE_PRESERVING,
                    WithFuncAccess = WITH_FUNC_ACCESS == "" ? null : WITH_FUNC_ACCESS,
                    Selectivity = SELECTIVITY == "" ? null : SELECTIVITY,
                    OverriddenMethodId = OVERRIDDEN_METHODID == "" ? null : OVERRIDDEN_METHODID,
                    SubjectTypeSchema = SUBJECT_TYPE_SCHEMA == "" ? null : SUBJECT_TYPE_SCHEMA,
                    SubjectTypeName = SUBJECT_TYPE_NAME == "" ? null : SUBJECT_TYPE_NAME,
                    Qualifier = QUALIFIER == "" ? null : QUALIFIER,
                    ScratchpadLength = SCRATCHPAD_LENGTH == "" ? null : SCRATCHPAD_LENGTH,
                    LibId = LIB_ID == "" ? null : LIB_ID,
                    SpecReg = SPEC_REG == "" ? null : SPEC_REG,
                    Federated = FEDERATED == "" ? null : FEDERATED,
                    AlteredTs = ALTEREDTS == "" ? null : ALTEREDTS,
                    SourceRoutineId = SOURCEROUTINEID == "" ? null : SOURCEROUTINEID,
                    SubjectTypeId = SUBJECT_TYPE_ID == "" ? null : SUBJECT_TYPE_ID,
                    ThreadSafe = THREADSAFE == "" ? null : THREADSAFE,
                    ResultSets = RESULY_SETS == "" ? null : RESULY_SETS,
                    ProgramType = PROGRAM_TYPE == "" ? null : PROGRAM_TYPE,
                    Valid = VALID == "" ? null : VALID,
                    TextBodyOffset = TEXT_BODY_OFFSET == "" ? null : TEXT_BODY_OFFSET,
                    CommitOnReturn = COMMIT_ON_RETURN == "" ? null : COMMIT_ON_RETURN,
                    NameSpace = NAMESPACE == "" ? null : NAMESPACE,
                    MethodProperty = METHODPROPERTY == "" ? null : METHODPROPERTY,
                    ExecutionControl = EXECUTION_CONTROL == "" ? null : EXECUTION_CONTROL,
                    DebugMode = DEBUG_MODE == "" ? null : DEBUG_MODE,
                    CodePage = CODEPAGE == "" ? null : CODEPAGE,
                    Encoding_Scheme = ENCODING_SCHEME == "" ? null : ENCODING_SCHEME,
                    LastRegenTime = LAST_REGEN_TIME == "" ? null : LAST_REGEN_TIME,
                    InheritLockRequest = INHERITLOCKREQUEST == "" ? null : INHERITLOCKREQUEST,
                    DefinerType = DEFINERTYPE == "" ? null : DEFINERTYPE,
                    CollationId = COLLATIONID == "" ? null : COLLATIONID,
                    CollationId_OrderBy = COLLATIONID_ORDER_BY == "" ? null : COLLATIONID_ORDER_BY,
                    RoutineModuleId = ROUTINEMODULEID == "" ? null : ROUTINEMODULEID,
                    Published = PUBLISHED == "" ? null : PUBLISHED,
                    Autonomous = AUTONOMUS == "" ? null : AUTONOMUS,
                    Dialect = DIALECT == "" ? null : DIALECT,
                    Secure = SECURE == "" ? null : SECURE,
                    StringUnits = STRING_UNITS == "" ? null : STRING_UNITS,
                    EnvId = ENV_ID == "" ? null : ENV_ID,
                    ParameterName = PARAMETER_NAME == "" ? null : PARAMETER_NAME,
                    ParameterMode = PARAMETER_MODE == "" ? null : PARAMETER_MODE,
                    CharacterMaximumLength = CHARACTER_MAXIMUM_LENGTH == "" ? null : CHARACTER_MAXIMUM_LENGTH,
                    CharacterOctetLength = CHARACTER_OCTET_LENGTH == "" ? null : CHARACTER_OCTET_LENGTH,
                    NumericPrecision = NUMERIC_PRECISION == "" ? null : NUMERIC_PRECISION,
                    NumericScale = NUMERIC_SCALE == "" ? null : NUMERIC_SCALE,
                    DatetimePrecision = DATETIME_PRECISION == "" ? null : DATETIME_PRECISION,
                    CollationName = COLLATION_NAME == "" ? null : COLLATION_NAME,
                    CollationCatalog = COLLATION_CATALOG == "" ? null : COLLATION_CATALOG,
                    CollationSchema = COLLATION_SCHEMA == "" ? null : COLLATION_SCHEMA,
                    CharacterSetSchema = CHARACTER_SET_SCHEMA == "" ? null : CHARACTER_SET_SCHEMA,
                    IntervalType = INTERVAL_TYPE == "" ? null : INTERVAL_TYPE,
                    IntervalPrecision = INTERVAL_PRECISION == "" ? null : INTERVAL_PRECISION,
                    UserDefinedTypeCatalog = USER_DEFINED_TYPE_CATALOG == "" ? null : USER_DEFINED_TYPE_CATALOG,
                    UserDefinedTypeSchema = USER_DEFINED_TYPE_SCHEMA == "" ? null : USER_DEFINED_TYPE_SCHEMA,
                    UserDefiniedTypeName = USER_DEFINED_TYPE_NAME == "" ? null : USER_DEFINED_TYPE_NAME,
                    DtdIdentifier = DTD_IDENTIFIER == "" ? null : DTD_IDENTIFIER,
                    ParameterIsResult = IS_RESULT == "" ? null : IS_RESULT,
                    ParameterDefault = PARAMETER_DEFAULT == "" ? null : PARAMETER_DEFAULT,
                    RowType = ROW_TYPE == "" ? null : ROW_TYPE,
                    CastFunctionId = CAST_FUNCTION_ID == "" ? null : CAST_FUNCTION_ID,
                    Locator = LOCATOR == "" ? null : LOCATOR,
                    TargetTypeSchema = TARGET_TYPE_SCHEMA == "" ? null : TARGET_TYPE_SCHEMA,
                    TargetTypeName = TARGET_TYPE_NAME == "" ? null : TARGET_TYPE_NAME,
                    ScopeTabSchema = SCOPE_TAB_SCHEMA == "" ? null : SCOPE_TAB_SCHEMA,
                    TransformGrpName = TRANSFORM_GROUP_NAME == "" ? null : TRANSFORM_GROUP_NAME,
                    TypeModuleId = TYPE_MODULE_ID == "" ? null : TYPE_MODULE_ID,
                    TargetTypeModuleId = TARGET_TYPE_MODULE_ID == "" ? null : TARGET_TYPE_MODULE_ID,
                    IsSelected = IsSelected == "" ? null : IsSelected,
                    RoutineSchema = ROUTINE_SCHEMA == "" ? null : ROUTINE_SCHEMA,
                    SpecificSchema = SPECIFIC_SCHEMA == "" ? null : SPECIFIC_SCHEMA,
                    DataType = DATA_TYPE == "" ? null : DATA_TYPE,
                    OrdinalPosition = ORDINAL_POSITION == "" ? null : ORDINAL_POSITION,
                    CharacterSetName = CHARACTER_SET_NAME == "" ? null : CHARACTER_SET_NAME,
                };
                // The repository comes from _unitOfWork, the same object the caller later saves
                // and commits.
                data = this._unitOfWork.GetRepository<TalsaTix.ETL.Abstractions.Entities.ETL_schemaroutineentitydetail>().Insert(data);
            }
            catch (Exception e)
            {
                // Failures here are written to the console and rethrown. The logger is not
                // used, and the caller does not reach Save and Commit.
                respons = e.Message;
                Console.WriteLine(respons);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
            this._logger.Debug("AppDataService.SaveUpdateSchemaEntity method called.");



            return data;


        }


        /// <summary>
        /// Builds the general schema entity for a routine and adds it to the unit of work.
        /// SchemaDetailsId links it to the record identified by request.id, and EntityType is taken
        /// from request.Entity through Convert.ToString. No empty-to-null mapping is applied here.
        /// With no try block, an insert failure propagates straight to CreateRoutineEntityData
        /// before the detail row is built.
        /// </summary>
        private TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity SaveUpdateSchemaEntity(SchemaRoutineEntity request)
        {

            this._logger.Debug("AppDataService.SaveUpdateSchemaEntity method calling.");

            TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity();

            // EntityName and EntityType are stored as strings. For a routine, the
            // entity name comes from ROUTINE_NAME.
            data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity
            {

                SchemaDetailsId = request.id,
                EntityName = Convert.ToString(request.ROUTINE_NAME),
                EntityType = Convert.ToString(request.Entity),
            };
            // The instance returned by Insert replaces data and is the value this method returns.
            data = this._unitOfWork.GetRepository<TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity>().Insert(data);

            this._logger.Debug("AppDataService.SaveUpdateSchemaEntity method called.");

            return data;

        }

        /// <summary>
        /// Stores one captured privilege in the same way routines are stored: a general entity,
        /// then a detail row, then a single Save and Commit on _unitOfWork. If either insert
        /// throws, neither Save nor Commit runs and the exception reaches the caller. If Save or
        /// Commit throws, IsValid is never set. On success only IsValid is set to true.
        /// </summary>
        public MessageInfo CreatePreEntityData(SchemaPriviledgeEntity detail)
        {
            this._logger.Debug("AppDataService.CreatePreEntityData method calling.");
            MessageInfo obj = new MessageInfo();
            // The general entity takes its name from GRANTEE, the account that receives the
            // privilege, and runs before the detail row is built.
            var _entity = this.SaveNewSchemaPreEntity(detail);

            var _updatedentity = this.SaveNewSchemaPreEntityDetail(detail);

            // Called once for both pending inserts, Save before Commit, as in the routine path.
            this._unitOfWork.Save();
            this._unitOfWork.Commit();

            obj.IsValid = true;

            this._logger.Debug("AppDataService.CreatePreEntityData method called.");

            return obj;

        }

        /// <summary>
        /// Copies the privilege columns from request into locals and builds one detail row, turning
        /// "" into null for each mapped field while leaving null and other text unchanged. GRANTEE
        /// fills two properties, UserPriviledgeType and Grantee, so the same value appears in both.
        /// With no try block here, an insert failure reaches CreatePreEntityData before Save runs.
        /// </summary>
        private TalsaTix.ETL.Abstractions.Entities.Etl_schemapriviledgeentitydetail SaveNewSchemaPreEntityDetail(SchemaPriviledgeEntity request)
        {

            TalsaTix.ETL.Abstractions.Entities.Etl_schemapriviledgeentitydetail data = new TalsaTix.ETL.Abstractions.Entities.Etl_schemapriviledgeentitydetail();

            this._logger.Debug("AppDataService.SaveNewSchemaPreEntityDetail method calling.");
            string GRANTOR = request.GRANTOR;
            string GRANTEE = request.GRANTEE;
            string TABLE_CATALOG = request.TABLE_CATALOG;
            string TABLE_SCHEMA = request.TABLE_SCHEMA;
            string TABLE_NAME = request.TABLE_NAME;
            string PRIVILEGE_TYPE = request.PRIVILEGE_TYPE;
            string IS_GRANTABLE = request.IS_GRANTABLE;
            string SELECT_PRIV = request.SELECT_PRIV;
            string INSERT_PRIV = request.INSERT_PRIV;
            string DELETE_PRIV = request.DELETE_PRIV;
            string UPDATE_PRIV = request.UPDATE_PRIV;
            string REFERENCES_PRIV = request.REFERENCES_PRIV;
            string ALTER_PRIV = request.ALTER_PRIV;
            string INDEX_PRIV = request.INDEX_PRIV;
            string OWNER = request.OWNER;
            string COLUMN_NAME = request.COLUMN_NAME;
            string IsSelected = request.IsSelected;

            // Example: TABLE_NAME "orders", PRIVILEGE_TYPE "SELECT" and IS_GRANTABLE "" give
            // TableName "orders", TablePriviledgeType "SELECT" and IsGrantable null.
            data = new TalsaTix.ETL.Abstractions.Entities.Etl_schemapriviledgeentitydetail
            {
                TableName = TABLE_NAME == "" ? null : TABLE_NAME,
                TablePriviledgeType = PRIVILEGE_TYPE == "" ? null : PRIVILEGE_TYPE,
                UserPriviledgeType = GRANTEE == "" ? null : GRANTEE,
                ColumnName = COLUMN_NAME == "" ? null : COLUMN_NAME,
                ColumnPriviledgeType = GRANTOR == "" ? null : GRANTOR,
                IsGrantable = IS_GRANTABLE == "" ? null : IS_GRANTABLE,
                IsSelected = IsSelected == "" ? null : IsSelected,
                Grantee = GRANTEE == "" ? null : GRANTEE,
                TableCatalog = TABLE_CATALOG == "" ? null : TABLE_CATALOG,
                TableSchema = TABLE_SCHEMA == "" ? null : TABLE_SCHEMA,
            };
            // Inserted through the repository that _unitOfWork provides. The returned instance
            // replaces data and is returned.
            data = this._unitOfWork.GetRepository<TalsaTix.ETL.Abstractions.Entities.Etl_schemapriviledgeentitydetail>().Insert(data);

            this._logger.Debug("AppDataService.SaveNewSchemaPreEntityDetail method called.");

            return data;


        }
        /// <summary>
        /// Builds the general schema entity for a privilege: SchemaDetailsId comes from request.id,
        /// EntityName from GRANTEE and EntityType from request.Entity. Convert.ToString returns a
        /// string argument unchanged, so an empty GRANTEE is stored as an empty name and a null one
        /// as null, with no empty-to-null mapping.
        /// </summary>
        private TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity SaveNewSchemaPreEntity(SchemaPriviledgeEntity request)
        {

            this._logger.Debug("AppDataService.SaveNewSchemaPreEntity method calling.");
            TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity();
            data = new TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity()
            {

                SchemaDetailsId = request.id,
                EntityName = Convert.ToString(request.GRANTEE),
                EntityType = Convert.ToString(request.Entity),
            };
            // Any exception from Insert propagates to CreatePreEntityData, which then skips the
            // detail insert, Save and Commit.
            data = this._unitOfWork.GetRepository<TalsaTix.ETL.Abstractions.Entities.ETL_schemaentity>().Insert(data);
            this._logger.Debug("AppDataService.SaveNewSchemaPreEntity method called.");
            return data;

        }



        /// <summary>
        /// Follows the same sequence for domain metadata: SaveNewSchemaDomainEntity, then
        /// SaveNewSchemaDomainEntityDetail, then one Save and one Commit on _unitOfWork. None of
        /// these four calls is wrapped in a try here, so IsValid true is returned only when all
        /// four complete.
        /// </summary>
        public MessageInfo CreateDomainEntityData(SchemaDomainEntity detail)
        {
            this._logger.Debug("AppDataService.CreateDomainEntityData method calling.");
            MessageInfo obj = new MessageInfo();
            var _entity = this.SaveNewSchemaDomainEntity(detail);

            var _updatedentity = this.SaveNewSchemaDomainEntityDetail(detail);

            // Save precedes Commit, as in the other two Create methods. This single pair of calls
            // covers both pending inserts.
            this._unitOfWork.Save();
            this._unitOfWork.Commit();

            // Message is left unset on success, the same as in the routine and privilege paths.
            obj.IsValid = true;

            this._logger.Debug("AppDataService.CreateDomainEntityData method called.");

            return obj;

        }


    }
}
