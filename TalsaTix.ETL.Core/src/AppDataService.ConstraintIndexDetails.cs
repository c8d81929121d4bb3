/*
 * Reads constraint and index metadata for one table from MySQL, Oracle, SQL Server, PostgreSQL,
 * IBM DB2 or Snowflake, and returns it as JSON text for a grid, alongside private helpers that
 * insert schema entity and view detail rows through the unit of work. GetTableGridDataColumn and
 * GetTableGridDataIndex pick a provider method by the exact DataBaseType string, and each provider
 * method opens its own connection, runs one parameterised catalog query and hands the open reader
 * to GetRowNameInJsonString. That shared helper loads the reader into a DataTable, can upper-case
 * the column names, appends constant TABLE_NAME and Database columns, and serialises the table
 * with Json.NET. Provider methods return "Error" when anything inside their try block throws,
 * while the helper returns an empty string when loading or serialising fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Npgsql;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using Snowflake.Data.Client;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        #region Save New Schema data Reauest
        /// <summary>
        /// Save New Schema Entity
        /// </summary>
        /// <param name="request">SchemaViewEntity</param>
        /// <returns>ETL_schemaentity</returns>
        private ETL_schemaentity SaveNewSchemaEntity(SchemaViewEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaEntity method calling.");
            var data = new ETL_schemaentity();
            // The request's id becomes SchemaDetailsId, which ties the new entity row to a schema
            // detail record; ViewName and Entity become the entity's name and type.
            data = new ETL_schemaentity
            {
                SchemaDetailsId = request.id,
                EntityName = request.ViewName,
                EntityType = request.Entity
            };
            // Callers get the object that the repository Insert returns, not the local one.
            // Nothing is caught here, so a failing insert throws straight to the caller.
            data = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(data);
            _logger.Debug("AppDataService.SaveNewSchemaEntity method called.");
            return data;
        }
        /// <summary>
        /// Save New Schema Column Entity Detail
        /// </summary>
        /// <param name="data">SchemaViewEntity</param>
        /// <returns>ETL_schemaviewentitydetail</returns>
        private ETL_schemaviewentitydetail SaveNewSchemaColumnEntityDetail(SchemaViewEntity data)
        {
            _logger.Debug("AppDataService.SaveNewSchemaColumnEntityDetail method calling.");
            var request = new ETL_schemaviewentitydetail();

            // Only the exact lowercase text "undefined" in COLUMN_NAME is turned into null. An
            // empty string or "Undefined" is stored as given, and TableName and IsSelected are
            // copied unchanged.
            request = new ETL_schemaviewentitydetail
            {
                SchemaEntityId = data.Id,
                TableName = data.TABLE_NAME,
                ColumnName = data.COLUMN_NAME == "undefined" ? null : data.COLUMN_NAME,
                IsSelected = data.IsSelected
            };
            // The result of Insert replaces the local object, so the caller sees whatever the
            // repository returns for the saved row.
            request = _unitOfWork.GetRepository<ETL_schemaviewentitydetail>().Insert(request);
            _logger.Debug("AppDataService.SaveNewSchemaColumnEntityDetail method called.");
            return request;
        }
        /// <summary>
        /// Save New Schema View Entity Detail
        /// </summary>
        /// <param name="data">SchemaViewEntity</param>
        /// <returns>ETL_schemaviewentitydetail</returns>
        private ETL_schemaviewentitydetail SaveNewSchemaViewEntityDetailDetail(SchemaViewEntity data)
        {
            // The detail starts out as an empty object so that a non-null value is still returned
            // if the initializer below throws.
            var request = new ETL_schemaviewentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaViewEntityDetailDetail method calling.");
            string ViewDefinition = data.VIEW_DEFINITION;
            string TableCatalog = data.TABLE_CATALOG;
            string SecurityType = data.SECURITY_TYPE;
            string IsUpdatable = data.IS_UPDATABLE;
            string Definer = data.DEFINER;
            string CollationConnection = data.COLLATION_CONNECTION;
            string CheckOption = data.CHECK_OPTION;
            string CharacterSetClient = data.CHARACTER_SET_CLIENT;
            string IsInsertableInto = data.Is_Insertable_Into;
            string IsTriggerUpdatable = data.Is_Trigger_Updatable;
            string IsTriggerDeletable = data.Is_Trigger_Deletable;
            string IsTriggerInsertableInto = data.Is_Trigger_Insertable_Into;
            string TextLength = data.TEXT_LENGTH;
            string TextVC = data.TEXT_VC;
            string EditioningView = data.EDITIONING_VIEW;
            string ContainerData = data.CONTAINER_DATA;
            string Bequeath = data.BEQUEATH;
            string OriginConId = data.ORIGIN_CON_ID;
            string DefaultCollation = data.DEFAULT_COLLATION;
            string ContainersDefault = data.CONTAINERS_DEFAULT;
            string ContainerMap = data.CONTAINER_MAP;
            string ExtendedDataLink = data.EXTENDED_DATA_LINK;
            string ExtendedDataLinkMap = data.EXTENDED_DATA_LINK_MAP;
            string HasSensitiveColumn = data.HAS_SENSITIVE_COLUMN;
            string AdmitNull = data.ADMIT_NULL;
            string PdbLocalOnly = data.PDB_LOCAL_ONLY;
            string TypeTextLength = data.TYPE_TEXT_LENGTH;
            string TypeText = data.TYPE_TEXT;
            string OidTextLength = data.OID_TEXT_LENGTH;
            string OidText = data.OID_TEXT;
            string ViewTypeOwner = data.VIEW_TYPE_OWNER;
            string ViewType = data.VIEW_TYPE;
            string SuperviewName = data.SUPERVIEW_NAME;
            string Text = data.TEXT;
            string ReadOnly = data.READ_ONLY;
            string FuncPath = data.FUNC_PATH;
            string Valid = data.VALID;
            string Qualifier = data.QUALIFIER;
            string DefinerType = data.DEFINERTYPE;
            string StringUnits = data.STRINGUNITS;
            string EnvId = data.ENVID;
            string TableName = data.TABLE_NAME;
            string ColumnName = data.COLUMN_NAME;
            string IsSelected = data.IsSelected;
            string ViewName = data.ViewName;
            try
            {
                // Every text field follows the same rule. An empty string becomes null, null stays
                // null because null == "" is false, and any other text passes through as is, so a
                // single space " " is stored as " ". Unlike SaveNewSchemaColumnEntityDetail, a
                // COLUMN_NAME of "undefined" is not mapped to null here.
                request = new ETL_schemaviewentitydetail
                {
                    SchemaEntityId = data.Id,
                    ViewDefinition = ViewDefinition == "" ? null : ViewDefinition,
                    TableCatalog = TableCatalog == "" ? null : TableCatalog,
                    SecurityType = SecurityType == "" ? null : SecurityType,
                    IsUpdatable = IsUpdatable == "" ? null : IsUpdatable,
                    Definer = Definer == "" ? null : Definer,
                    CollationConnection = CollationConnection == "" ? null : CollationConnection,
                    CheckOption = CheckOption == "" ? null : CheckOption,
                    CharacterSetClient = CharacterSetClient == "" ? null : CharacterSetClient,
                    IsInsertableInto = IsInsertableInto == "" ? null : IsInsertableInto,
                    IsTriggerUpdatable = IsTriggerUpdatable == "" ? null : IsTriggerUpdatable,
                    IsTriggerDeletable = IsTriggerDeletable == "" ? null : IsTriggerDeletable,
                    IsTriggerInsertableInto = IsTriggerInsertableInto == "" ? null : IsTriggerInsertableInto,
                    TextLength = TextLength == "" ? null : TextLength,
                    TextVC = TextVC == "" ? null : TextVC,
                    EditioningView = EditioningView == "" ? null : EditioningView,
                    ContainerData = ContainerData == "" ? null : ContainerData,
                    Bequeath = Bequeath == "" ? null : Bequeath,
                    OriginConId = OriginConId == "" ? null : OriginConId,
                    DefaultCollation = DefaultCollation == "" ? null : DefaultCollation,
                    ContainersDefault = ContainersDefault == "" ? null : ContainersDefault,
                    ContainerMap = ContainerMap == "" ? null : ContainerMap,
                    ExtendedDataLink = ExtendedDataLink == "" ? null : ExtendedDataLink,
                    ExtendedDataLinkMap = ExtendedDataLinkMap == "" ? null : ExtendedDataLinkMap,
                    HasSensitiveColumn = HasSensitiveColumn == "" ? null : HasSensitiveColumn,
                    AdmitNull = AdmitNull == "" ? null : AdmitNull,
                    PdbLocalOnly = PdbLocalOnly == "" ? null : PdbLocalOnly,
                    TypeTextLength = TypeTextLength == "" ? null : TypeTextLength,
                    TypeText = TypeText == "" ? null : TypeText,
                    OidTextLength = OidTextLength == "" ? null : OidTextLength,
                    OidText = OidText == "" ? null : OidText,
                    ViewTypeOwner = ViewTypeOwner == "" ? null : ViewTypeOwner,
                    ViewType = ViewType == "" ? null : ViewType,
                    SuperviewName = SuperviewName == "" ? null : SuperviewName,
                    Text = Text == "" ? null : Text,
                    ReadOnly = ReadOnly == "" ? null : ReadOnly,
                    FuncPath = FuncPath == "" ? null : FuncPath,
                    Valid = Valid == "" ? null : Valid,
                    Qualifier = Qualifier == "" ? null : Qualifier,
                    DefinerType = DefinerType == "" ? null : DefinerType,
                    StringUnits = StringUnits == "" ? null : StringUnits,
                    EnvId = EnvId == "" ? null : EnvId,
                    IsSelected = IsSelected == "" ? null : IsSelected,
                    TableName = TableName == "" ? null : TableName,
                    ColumnName = ColumnName == "" ? null : ColumnName,
                    ViewName = ViewName == "" ? null : ViewName

                };
                // The insert sits inside the try block, so a database failure does not escape this
                // method.
                request = _unitOfWork.GetRepository<ETL_schemaviewentitydetail>().Insert(request);
            }
            catch (Exception ex)
            {
                // A failure is reported by writing the exception message onto the input object
                // instead of throwing. The returned detail is then either the unsaved initialised
                // object or the empty one, so callers have to check data.Message to learn whether
                // the insert happened.
                data.Message = ex.Message;
            }

            _logger.Debug("AppDataService.SaveNewSchemaViewEntityDetailDetail method called.");
            return request;
        }
        #endregion
        #region Get Table Grid Data
        /// <summary>
        /// Get Table Grid Data Column
        /// </summary>
        /// <param name="request">ConnectionAllFormDataInformation</param>
        /// <returns>List<string></returns>
        public List<string> GetTableGridDataColumn(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetTableGridDataColumn method calling.");
            List<string> TargetTableColumnLif = new List<string>();
            string columnString = string.Empty;
            // This will add service id and name assign to respective db
            request = CheckServiceIdServiceName(request);
            // Matching is exact and case-sensitive. Because DataBaseType can equal at most one of
            // these literals, the list holds one string or, for any other value such as "mysql",
            // none.
            if (request.DataBaseType == "MySQL")
            {
                // On failure the provider method returns "Error", and that text goes through
                // AddNullToString and into the list just like a JSON result.
                columnString = GetMySQLTableConstraintProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "Oracle")
            {
                columnString = GetOracleConstraintPrp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }

            if (request.DataBaseType == "SQLServer")
            {
                columnString = GetSQLConstraintProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "Postgre")
            {
                columnString = GetPostGreConstraint(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                columnString = GetDB2ConstraintProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            _logger.Debug("AppDataService.GetTableGridDataColumn method called.");
            return TargetTableColumnLif;
        }


        /// <summary>
        /// Get DB2ConstraintProp
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetDB2ConstraintProp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                // The connection string is built from the same request object, so the provider
                // settings and the table being looked up come from one object.
                var connectionString = _commonService.GetConnectionString(dataValue);
                var con = new System.Data.OleDb.OleDbConnection(connectionString);
                con.Open();
                // This query returns a literal null COLUMN_NAME so the rows keep the
                // CONSTRAINT_NAME / COLUMN_NAME / CONSTRAINT_TYPE shape of the MySQL, Oracle and
                // SQL Server queries, even though this catalog query yields no column names.
                using (var cmd = new System.Data.OleDb.OleDbCommand(@"select name as CONSTRAINT_NAME, null as COLUMN_NAME, constraintyp as CONSTRAINT_TYPE from sysibm.SYSTABCONST where tbname = ?;", con))
                {
                    // OLE DB binds "?" markers by position, so the parameter name is not used. A
                    // null TableName is sent as DBNull, which makes the equality match no rows.
                    cmd.Parameters.AddWithValue("?", (object)dataValue.TableName ?? DBNull.Value);
                    var dataReader = cmd.ExecuteReader();
                    // TABLE_NAME and Database are appended to every row, holding the requested
                    // table name and the provider type.
                    responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetDB2ConstraintProp", "TABLE_NAME", "Database");
                }
                con.Close();
            }
            catch (Exception)
            {
                // Any failure, whether connecting, querying or elsewhere in the try block,
                // collapses to the "Error" text with no logging here.
                responseValue = errorStatus;
            }
            return responseValue;
        }

        /// <summary>
        /// Get Row Name In Json String
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <param name="dt">DataTable</param>
        /// <param name="dataReader">object</param>
        /// <param name="methodName">string</param>
        /// <param name="columnTypeToadd1">string</param>
        /// <param name="columnTypeToadd2">string</param>
        /// <param name="isLoop">bool</param>
        /// <param name="isDataBaseColumnOnly">bool</param>
        /// <returns>string</returns>
        private string GetRowNameInJsonString(ConnectionAllFormDataInformation dataValue, DataTable dt, dynamic dataReader, string methodName, string columnTypeToadd1, string columnTypeToadd2, bool isLoop = false, bool isDataBaseColumnOnly = false)
        {
            string responseValue = string.Empty;
            try
            {
                // Load runs only when there are rows. An empty result leaves the table with no
                // query columns, so the output is just "[]" after the constant columns are added.
                if (dataReader.HasRows)
                {
                    dt.Load(dataReader);
                }
                // The reader is closed here, not by the caller, whether or not any rows were
                // loaded.
                dataReader.Close();
                // With isLoop set, each column name is upper-cased. PostgreSQL's lower-case names
                // such as constraint_name become CONSTRAINT_NAME, which keeps the JSON keys in
                // step with the other providers.
                if (isLoop)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dt.Columns[i].ColumnName = dt.Columns[i].ColumnName.ToString().ToUpper();
                    }
                }
                // The default path adds two columns: columnTypeToadd1 holding dataValue.TableName
                // and columnTypeToadd2 holding dataValue.DataBaseType. Rows already loaded take
                // the column's DefaultValue, so two loaded constraint rows for table "orders" on
                // "MySQL" each gain TABLE_NAME = "orders" and Database = "MySQL".
                if (isDataBaseColumnOnly == false)
                {
                    DataColumn TableColumnAdd = new DataColumn(columnTypeToadd1 ?? "");
                    TableColumnAdd.DefaultValue = dataValue.TableName;
                    dt.Columns.Add(TableColumnAdd);
                    DataColumn DataBaseAdd = new DataColumn(columnTypeToadd2 ?? "");
                    DataBaseAdd.DefaultValue = dataValue.DataBaseType;
                    dt.Columns.Add(DataBaseAdd);
                }
                else
                {
                    // This path appends only the database column. Callers choose it when their
                    // query already returns a table-name column or when no table name is wanted.
                    DataColumn DataBaseAdd = new DataColumn(columnTypeToadd2 ?? "");
                    DataBaseAdd.DefaultValue = dataValue.DataBaseType;
                    dt.Columns.Add(DataBaseAdd);
                }
                string dataBaseResult = string.Empty;
                // Json.NET writes a DataTable as an array of objects, one per row, keyed by column
                // name, for example
                // [{"CONSTRAINT_NAME":"PK_X","COLUMN_NAME":"ID","CONSTRAINT_TYPE":"PRIMARY
                // KEY","TABLE_NAME":"X","Database":"SQLServer"}].
                dataBaseResult = JsonConvert.SerializeObject(dt);
                responseValue = dataBaseResult;
            }
            catch (Exception ex)
            {
                // Failures here are logged and turned into an empty string rather than "Error", so
                // callers can get either value depending on where the failure happened.
                _logger.Debug("AppDataService." + methodName + " method calling. But exception occured " + ex.Message);
            }
            return responseValue;
        }

        /// <summary>
        /// Get PostGre Constraint
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetPostGreConstraint(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreConstraint method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                var conn = new Npgsql.NpgsqlConnection(connectionString);
                conn.Open();
                // The connection is opened before the using block and disposed when it ends. The
                // query joins constraint_column_usage to pg_constraint on the constraint name to
                // pick up contype; because it is a left join, a usage row with no matching
                // pg_constraint entry gets a null contype.
                using (conn)
                using (var cmd = new Npgsql.NpgsqlCommand(@"select table_name, constraint_name,Column_name,contype from information_schema.constraint_column_usage cu left join pg_constraint c on cu.constraint_name = c.conname where cu.table_name = @tableName;", conn))
                {
                    // The Npgsql parameter name matches the @tableName placeholder, and a null
                    // TableName becomes DBNull so no rows match.
                    cmd.Parameters.AddWithValue("@tableName", (object)dataValue.TableName ?? DBNull.Value);
                    var dataReader = cmd.ExecuteReader();
                    // isLoop upper-cases the lower-case PostgreSQL column names. Only the Database
                    // column is added, because the query already returns table_name.
                    responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetPostGreConstraint", "", "Database", true, true);
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }
        /// <summary>
        /// Get Oracle Constraint Prp
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetOracleConstraintPrp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var conn = new OracleConnection(connectionString))
                {
                    // ALL_CONSTRAINTS is joined to ALL_CONS_COLUMNS by constraint name only, and
                    // the left join keeps constraints without column rows, whose COLUMN_NAME is
                    // then null. Oracle's = is an exact, case-sensitive comparison, so the name
                    // must match the case stored in the dictionary.
                    using (var cmd = new OracleCommand(@"select ac.constraint_name as CONSTRAINT_NAME,acc.Column_name as COLUMN_NAME ,ac.constraint_type as CONSTRAINT_TYPE from ALL_CONSTRAINTS ac left join ALL_CONS_COLUMNS acc on ac.constraint_name = acc.constraint_name where ac.table_name = :tableName", conn))
                    {
                        // The table filter is bound from ViewName, not TableName. The parameter
                        // named "tableName" fills the :tableName placeholder.
                        cmd.Parameters.Add("tableName", (object)dataValue.ViewName ?? DBNull.Value);
                        conn.Open();
                        var dataReader = cmd.ExecuteReader();
                        // The open reader is consumed and closed by the helper before conn.Close
                        // runs, and TABLE_NAME and Database are appended to each row.
                        responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetDB2ConstraintProp", "TABLE_NAME", "Database");
                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }


        /// <summary>
        /// Get SQLConstraintProp
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetSQLConstraintProp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                var tempDataTable = new DataTable();
                _logger.Debug("AppDataService.GetSQLConstraintProp method calling.");
                using (var conn = new System.Data.SqlClient.SqlConnection())
                {
                    // The connection string is set before Open. The database name is not part of
                    // it here; the USE prefix below switches to that database instead.
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();
                    // The command first switches database with USE and then queries
                    // INFORMATION_SCHEMA in that database. Each "]" is doubled so that a name such
                    // as a]b stays one bracketed identifier, [a]]b]. A null DatabaseName becomes
                    // "use [];", which fails and ends in "Error".
                    using (var cmd = new System.Data.SqlClient.SqlCommand("use [" + (dataValue.DatabaseName ?? string.Empty).Replace("]", "]]") + "];" + @"select col.CONSTRAINT_NAME, col.COLUMN_NAME, con.CONSTRAINT_TYPE from INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE col inner join INFORMATION_SCHEMA.TABLE_CONSTRAINTS con on col.CONSTRAINT_NAME = con.CONSTRAINT_NAME where con.table_name  = @tableName;", conn))
                    {
                        // As with Oracle, the table filter comes from ViewName. The inner join
                        // keeps only constraints that have column usage rows.
                        cmd.Parameters.AddWithValue("@tableName", (object)dataValue.ViewName ?? DBNull.Value);
                        var dataReader = cmd.ExecuteReader();
                        responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetOracleConstraintPrp", "TABLE_NAME", "Database");
                    }
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }
        /// <summary>
        /// Get MySQL Table Constraint Prop
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetMySQLTableConstraintProp(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySQLTableConstraintProp method calling.");
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var conn = new MySqlConnection(connectionString))
                {
                    // TABLE_CONSTRAINTS and KEY_COLUMN_USAGE are each filtered by both table name
                    // and schema, so a table with the same name in another schema on the same
                    // server is left out.
                    using (var cmd = new MySqlCommand(@"select tc.constraint_name as CONSTRAINT_NAME, kcu.column_name as COLUMN_NAME, tc.constraint_type as CONSTRAINT_TYPE from INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc left join INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu on tc.constraint_name = kcu.constraint_name where tc.table_name = @tableName and tc.constraint_schema = @databaseName and kcu.table_name = @tableName and kcu.constraint_schema = @databaseName;", conn))
                    {
                        // MySqlCommand accepts the same @tableName parameter in both places it
                        // appears, and both filters use the one value.
                        cmd.Parameters.AddWithValue("@tableName", (object)dataValue.TableName ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@databaseName", (object)dataValue.DatabaseName ?? DBNull.Value);
                        conn.Open();
                        var dataReader = cmd.ExecuteReader();
                        responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetMySQLTableConstraintProp", "TABLE_NAME", "Database");
                    }
                    conn.Dispose();
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            _logger.Debug("AppDataService.GetMySQLTableConstraintProp method called.");
            return responseValue;
        }

        /// <summary>
        /// Returns the same CONSTRAINT_NAME / COLUMN_NAME / CONSTRAINT_TYPE JSON as the SQL Server
        /// method, for a Snowflake connection, with "Error" on any failure. It is not one of the
        /// branches in GetTableGridDataColumn.
        /// </summary>
        public string GetSnowFlakeConstraintProp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            DataTable tempDataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSnowFlakeConstraintProp method calling.");
                using (var conn = new SnowflakeDbConnection())
                {
                    var connectionString = _commonService.GetConnectionString(dataValue);
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // The warehouse must be selected on this session before the metadata query
                        // runs. The identifier is built by FormatSnowflakeIdentifier rather than
                        // bound as a parameter, because USE WAREHOUSE takes an identifier, not a
                        // value.
                        command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // The same command object is reused: its text is replaced and a positional
                        // parameter is added only for this second statement.
                        command.CommandText = "select col.CONSTRAINT_NAME, col.COLUMN_NAME, con.CONSTRAINT_TYPE FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE col inner join INFORMATION_SCHEMA.TABLE_CONSTRAINTS con ON col.CONSTRAINT_NAME = con.CONSTRAINT_NAME where con.table_name=?;";
                        var tableNameParameter = command.CreateParameter();
                        // The Snowflake driver binds "?" placeholders by position, and the name
                        // "1" refers to the first one. The value comes from ViewName, with null
                        // sent as DBNull.
                        tableNameParameter.ParameterName = "1";
                        tableNameParameter.DbType = DbType.String;
                        tableNameParameter.Value = (object)dataValue.ViewName ?? DBNull.Value;
                        command.Parameters.Add(tableNameParameter);
                        var dataReader = command.ExecuteReader();
                        responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetSnowFlakeConstraintProp", "TABLE_NAME", "Database");
                    }
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }

        #endregion
        #region Get Table Grid Data Index

        /// <summary>
        /// Get Table Grid Data Index
        /// </summary>
        /// <param name="request">ConnectionAllFormDataInformation</param>
        /// <returns>List<string></returns>
        public List<string> GetTableGridDataIndex(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetTableGridDataIndex method calling.");
            List<string> TargetTableColumnLif = new List<string>();
            string columnString = string.Empty;
            // This will add service id and name assign to respective db 
            request = CheckServiceIdServiceName(request);
            // The dispatch follows the same rule as GetTableGridDataColumn: an exact match on one
            // of five names, so the result is a list of one string or an empty list.
            if (request.DataBaseType == "MySQL")
            {
                columnString = GetMySQLTableIndexProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "Oracle")
            {
                columnString = GetOracleIndexPrp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }

            if (request.DataBaseType == "SQLServer")
            {
                columnString = GetSQLIndexProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "Postgre")
            {
                columnString = GetPostGreIndex(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                columnString = GetDB2IndexProp(request);
                string replacenullValue = AddNullToString(columnString);
                TargetTableColumnLif.Add(replacenullValue);
            }
            _logger.Debug("AppDataService.GetTableGridDataIndex method called.");
            return TargetTableColumnLif;
        }
        /// <summary>
        /// Get DB2IndexProp
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetDB2IndexProp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                var con = new System.Data.OleDb.OleDbConnection(connectionString);
                con.Open();


                // Each row is one index on the table from DB2's SYSINDEXES catalog, with its
                // statistics and settings columns returned as DB2 names them.
                using (var cmd = new System.Data.OleDb.OleDbCommand(@"select Name, colNames, made_unique, uniquerule, indextype,Compression,PctFree,Iid,Nleaf,Nlevels,FirstKeyCard,FullKeyCard,ClusterRatio,ClusterFactor,User_Defined,System_Required,Stats_Time,Page_Fetch_Pairs,Remarks,Definer,Made_Unique,Sequential_Pages,Density,First2KeyCard,First3KeyCard,First4KeyCard,Unique_Colcount,EntryType,MinPctUsed,Reverse_Scans,IeSchema,IeName,IeArguments,Index_Desc,Internal_Format,Index_ObjectId,TbSpaceId,Average_Sequence_Gap,Average_Sequence_Fetch_Gap,Average_Sequence_Pages,Average_Sequence_Fetch_Pages,Average_Random_Pages,Average_Random_Fetch_Pages,Numrids,Numrids_Deleted,Num_Empty_Leafs,Os_Ptr_Size,Level2PctFree,PageSplit,AvgPartition_ClusterRatio,AvgPartition_ClusterFactor,AvgPartition_Page_Fetch_Pairs,DataPartition_ClusterFactor,IndCard,DefinerType,CollectStatistics,PctPagesSaved,AvgLeafKeySize,AvgNLeafKeySize,LastUsed,PeriodName,PeriodPolicy,Made_WithoutOverlaps,NullKeys,Func_Path,StringUnits,EnvId from sysibm.SYSINDEXES where TBNAME = ?;", con))
                {
                    cmd.Parameters.AddWithValue("?", (object)dataValue.TableName ?? DBNull.Value);
                    var dataReader = cmd.ExecuteReader();
                    // No upper-casing and no TABLE_NAME column are applied here; only the Database
                    // column is appended to each row.
                    responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetDB2IndexProp", "", "Database", false, true);
                }
                con.Close();
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }
        /// <summary>
        /// Get PostGre Index
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetPostGreIndex(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreIndex method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                var conn = new Npgsql.NpgsqlConnection(connectionString);
                conn.Open();
                // The connection is opened first and then handed to using for disposal. The query
                // joins each table to its indexes and their key columns, so a two-column index
                // yields two rows. relkind 'r' limits the match to ordinary tables, and indextype
                // is the access method name from pg_am, for example btree.
                using (conn)
                using (var cmd = new Npgsql.NpgsqlCommand(
                    @"select i.relname AS index_name, a.attname AS column_name,
ix.indisunique AS index_uniqueness, null AS uniquevalues,
null AS sortorder, (select amname from pg_am where oid = i.relam) AS indextype
from pg_class t, pg_class i, pg_index ix, pg_attribute a
where t.oid = ix.indrelid
 and i.oid = ix.indexrelid
 and a.attrelid = t.oid
 and a.attnum = ANY(ix.indkey)
 and t.relkind = 'r'
 and t.relname = @tableName order by t.relname, i.relname; ", conn))
                {
                    // The table name is bound from ViewName, and rows come back ordered by table
                    // name and then index name.
                    cmd.Parameters.AddWithValue("@tableName", (object)dataValue.ViewName ?? DBNull.Value);
                    var dataReader = cmd.ExecuteReader();
                    // The null uniquevalues and sortorder placeholders come back as columns named
                    // UNIQUEVALUES and SORTORDER after upper-casing, and only the Database column
                    // is added.
                    responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetPostGreIndex", "", "Database", true, true);
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }
        /// <summary>
        /// Get Oracle Index Prp
        /// </summary>
        /// <param name="dataValue">ConnectionAllFormDataInformation</param>
        /// <returns>string</returns>
        public string GetOracleIndexPrp(ConnectionAllFormDataInformation dataValue)
        {
            string responseValue = string.Empty;
            string errorStatus = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var conn = new OracleConnection(connectionString))
                {
                    // ALL_INDEXES is left-joined to ALL_IND_COLUMNS on index name, giving one row
                    // per indexed column. NumberOfUniqueValues and IndexSortOrder are null
                    // placeholders that stand in for columns this query does not read.
                    using (var cmd = new OracleCommand(@"select ai.table_name,ai.index_name,aic.Column_name,ai.uniqueness,null as NumberOfUniqueValues,null as IndexSortOrder,ai.index_type, ai.COMPRESSION, ai.PREFIX_LENGTH, ai.TABLESPACE_NAME,ai.INI_TRANS, ai.MAX_TRANS,ai.INITIAL_EXTENT, ai.NEXT_EXTENT, ai.MIN_EXTENTS, ai.MAX_EXTENTS, ai.PCT_INCREASE,ai.PCT_THRESHOLD, ai.INCLUDE_COLUMN, ai.FREELISTS, ai.FREELIST_GROUPS, ai.PCT_FREE, ai.LOGGING, ai.BLEVEL, ai.LEAF_BLOCKS,ai.DISTINCT_KEYS, ai.AVG_LEAF_BLOCKS_PER_KEY, ai.AVG_DATA_BLOCKS_PER_KEY, ai.CLUSTERING_FACTOR, ai.STATUS, ai.NUM_ROWS,ai.SAMPLE_SIZE, ai.LAST_ANALYZED, ai.DEGREE, ai.INSTANCES, ai.PARTITIONED, ai.TEMPORARY, ai.GENERATED, ai.SECONDARY, ai.BUFFER_POOL,ai.FLASH_CACHE, ai.CELL_FLASH_CACHE, ai.USER_STATS, ai.DURATION, ai.PCT_DIRECT_ACCESS, ai.ITYP_OWNER, ai.ITYP_NAME, ai.PARAMETERS,ai.GLOBAL_STATS, ai.DOMIDX_STATUS, ai.DOMIDX_OPSTATUS, ai.FUNCIDX_STATUS, ai.JOIN_INDEX, ai.IOT_REDUNDANT_PKEY_ELIM, ai.DROPPED, ai.VISIBILITY, ai.DOMIDX_MANAGEMENT, ai.SEGMENT_CREATED, ai.ORPHANED_ENTRIES, ai.INDEXING, ai.Auto, ai.CONSTRAINT_INDEX from ALL_INDEXES ai left join ALL_IND_COLUMNS aic on ai.index_name = aic.index_name where ai.table_name = :tableName", conn))
                    {
                        // The table filter is bound from ViewName into :tableName, as in the
                        // Oracle constraint query.
                        cmd.Parameters.Add("tableName", (object)dataValue.ViewName ?? DBNull.Value);
                        conn.Open();
                        var dataReader = cmd.ExecuteReader();
                        // The query already returns table_name, so only the Database column is
                        // appended. isLoop upper-cases every column name so the JSON keys have a
                        // uniform case.
                        responseValue = GetRowNameInJsonString(dataValue, dt, dataReader, "GetOracleIndexPrp", "", "Database", true, true);
                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                responseValue = errorStatus;
            }
            return responseValue;
        }
        #endregion
    }
}
