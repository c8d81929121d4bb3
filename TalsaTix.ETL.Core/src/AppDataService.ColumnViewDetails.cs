/*
 * Reads column and view metadata from the catalog views of PostgreSQL, Oracle, SQL Server,
 * Snowflake, MySQL and DB2, and hands it back as JSON strings. Each per-backend method opens a
 * connection from _commonService.GetConnectionString, runs one parameterised catalog query and
 * passes the open reader to GetRowNameWithViewName. That helper loads the rows into a DataTable,
 * adds constant columns for the view name and database type, and serialises the table. The
 * GetViewGrid methods choose a backend method by the exact DataBaseType string and collect the
 * results. GetViewGridData also merges the live view records with stored SchemaViewEntity records.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Npgsql;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using Snowflake.Data.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Wraps a SQL Server name in square brackets and doubles any closing bracket inside it, so
        /// "a]b" becomes "[a]]b]" and stays a single identifier in the "use" statement. A null name
        /// throws NullReferenceException; the callers catch it and return their error text.
        /// </summary>
        private static string QuoteSqlServerDatabaseName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Turns an open reader into a JSON array of row objects, one object per row, and adds the
        /// extra columns every caller expects. The reader is typed dynamic so readers from any
        /// provider can be passed, with member calls bound at run time. Returns an empty string if
        /// anything inside fails, so callers see "" rather than their own "Error" text when only
        /// this step fails.
        /// </summary>
        private string GetRowNameWithViewName(ConnectionAllFormDataInformation dataValue, DataTable dt, dynamic dataReader, string MethodName, string viewcolumnName, string databaseColumnName, string tableCatalogColumnNmae, bool IsTableCatalog = false, bool isLoop = false)
        {
            var jsonString = string.Empty;
            try
            {
                // With no rows the table is never loaded and has no query columns. It still gets
                // the added columns, so an empty result serialises as "[]".
                if (dataReader.HasRows)
                {
                    dt.Load(dataReader);
                }
                // The reader is closed here, not by the caller, so callers must not read from it
                // after this call.
                dataReader.Close();
                // Only the PostgreSQL callers set isLoop. PostgreSQL folds unquoted aliases such
                // as "AS TABLE_NAME" to lower case, so the column names are upper-cased here to
                // match the names the other backends return.
                if (isLoop)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dt.Columns[i].ColumnName = dt.Columns[i].ColumnName.ToString().ToUpper();
                    }
                }
                // A column added with a DefaultValue is filled with that value in every row
                // already loaded. Every row therefore carries the same VIEW_NAME, taken from the
                // request and not from the query. Adding a name the query already returned throws,
                // and the catch below then returns "".
                var viewColumn = new DataColumn(viewcolumnName ?? "", typeof(System.String));
                viewColumn.DefaultValue = dataValue.ViewName;
                dt.Columns.Add(viewColumn);
                var databaseColumn = new DataColumn(databaseColumnName ?? "", typeof(System.String));
                databaseColumn.DefaultValue = dataValue.DataBaseType;
                dt.Columns.Add(databaseColumn);
                // Only the Oracle caller asks for this column, because its ALL_TAB_COLUMNS query
                // returns no TABLE_CATALOG. The request's DatabaseName fills that gap so its rows
                // have the same fields as the other backends.
                if (IsTableCatalog)
                {
                    var tableCatalog = new DataColumn(tableCatalogColumnNmae ?? "", typeof(System.String));
                    tableCatalog.DefaultValue = dataValue.DatabaseName;
                    dt.Columns.Add(tableCatalog);
                }
                string dtValue = string.Empty;
                // Newtonsoft serialises a DataTable as an array of objects keyed by column name,
                // for example [{"TABLE_NAME":"T","VIEW_NAME":"V","Database":"MySQL"}].
                dtValue = JsonConvert.SerializeObject(dt);
                jsonString = dtValue;
            }
            catch (Exception ex)
            {
                // The exception is logged at debug level and swallowed, leaving jsonString as the
                // empty string it started as.
                _logger.Debug("AppDataService." + MethodName + " method calling. But exceptionOccured " + ex.Message);
            }
            return jsonString;
        }
        /// <summary>
        /// Lists every column of the named relation from PostgreSQL's information_schema.columns.
        /// The filter is on table_name only, so a name that exists in several schemas returns the
        /// columns of each. The connection is closed at the end of the try block, and any exception
        /// is reported as the fixed text "Error".
        /// </summary>
        public string GetPostGreColumnProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreColumnProp method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                NpgsqlConnection conn = new NpgsqlConnection(connectionString);
                conn.Open();
                using (var cmd = new NpgsqlCommand("SELECT table_name AS TABLE_NAME," +
                    "table_catalog AS TABLE_CATALOG," +
                    "column_name AS COLUMN_NAME," +
                    "ordinal_position AS ORDINAL_POSITION," +
                    "column_default AS COLUMN_DEFAULT," +
                    "is_nullable AS IS_NULLABLE," +
                    "data_type AS DATA_TYPE," +
                    "character_maximum_length AS CHARACTER_MAXIMUM_LENGTH," +
                    "character_octet_length AS CHARACTER_OCTET_LENGTH," +
                    "numeric_precision AS NUMERIC_PRECISION," +
                    "numeric_precision_radix AS NUMERIC_PRECISION_RADIX," +
                    "numeric_scale AS NUMERIC_SCALE," +
                    "datetime_precision AS DATETIME_PRECISION," +
                    "character_set_catalog AS CHARACTER_SET_CATALOG," +
                    "character_set_schema AS CHARACTER_SET_SCHEMA," +
                    "character_set_name AS CHARACTER_SET_NAME," +
                    "collation_catalog AS COLLATION_CATALOG," +
                    "collation_schema AS COLLATION_SCHEMA," +
                    "collation_name AS COLLATION_NAME," +
                    "domain_catalog AS DOMAIN_CATALOG," +
                    "domain_schema AS DOMAIN_SCHEMA," +
                    "domain_name AS DOMAIN_NAME," +
                    "generation_expression AS GENERATION_EXPRESSION," +
                    "interval_type AS INTERVAL_TYPE," +
                    "interval_precision AS INTERVAL_PRECISION," +
                    "udt_catalog AS UDT_CATALOG," +
                    "udt_schema AS UDT_SCHEMA," +
                    "udt_name AS UDT_NAME," +
                    "scope_catalog AS SCOPE_CATALOG," +
                    "scope_schema AS SCOPE_SCHEMA," +
                    "scope_name AS SCOPE_NAME," +
                    "maximum_cardinality AS MAXIMUM_CARDINALITY," +
                    "dtd_identifier AS DTD_IDENTIFIER," +
                    "is_self_referencing AS IS_SELF_REFERENCING," +
                    "is_identity AS IS_IDENTITY," +
                    "identity_generation AS IDENTITY_GENERATION," +
                    "identity_start AS IDENTITY_START," +
                    "identity_increment AS IDENTITY_INCREMENT," +
                    "identity_maximum AS IDENTITY_MAXIMUM," +
                    "identity_minimum AS IDENTITY_MINIMUM," +
                    "identity_cycle AS IDENTITY_CYCLE," +
                    "is_generated AS IS_GENERATED," +
                    "is_updatable AS IS_UPDATABLE" +
                    " FROM INFORMATION_SCHEMA.COLUMNS where table_name = @viewName;", conn))
                {
                    // A null ViewName is sent as an empty string, which matches no table, so the
                    // result is "[]" rather than an exception.
                    cmd.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                    var reader = cmd.ExecuteReader();
                    // isLoop is true to upper-case the lower-case column names PostgreSQL returns.
                    // No catalog column is added because the query already selects table_catalog.
                    json = GetRowNameWithViewName(dataValue, dt, reader, "GetPostGreColumnProp", "VIEW_NAME", "Database", "", false, true);
                }
                conn.Close();
            }
            catch (Exception)
            {
                // Callers tell failure from success by comparing against the literal "Error"
                // instead of parsing JSON.
                json = errordata;
            }
            return json;

        }

        /// <summary>
        /// Lists the columns of the named table or view from Oracle's ALL_TAB_COLUMNS, which covers
        /// every object the connected user can see. No owner filter is applied, so same-named
        /// objects of different owners are all returned. The connection is opened only after the
        /// command and its parameter are built, and the using blocks dispose both on every path.
        /// </summary>
        public string GetOracleColumnProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (OracleConnection conn = new OracleConnection(connectionString))
                {
                    
                    using (var cmd = new OracleCommand("select " +
                        "TABLE_NAME," +
                        "COLUMN_NAME," +
                        "DATA_DEFAULT," +
                        "NULLABLE," +
                        "DATA_TYPE," +
                        "DATA_LENGTH," +
                        "CHARACTER_SET_NAME," +
                        "DATA_TYPE_MOD," +
                        "DATA_TYPE_OWNER," +
                        "DATA_PRECISION," +
                        "DATA_SCALE," +
                        "COLUMN_ID," +
                        "DEFAULT_LENGTH," +
                        "DATA_DEFAULT," +
                        "NUM_DISTINCT," +
                        "LOW_VALUE," +
                        "HIGH_VALUE," +
                        "DENSITY," +
                        "NUM_NULLS," +
                        "NUM_BUCKETS," +
                        "SAMPLE_SIZE," +
                        "CHAR_COL_DECL_LENGTH," +
                        "GLOBAL_STATS," +
                        "USER_STATS," +
                        "AVG_COL_LEN," +
                        "CHAR_LENGTH," +
                        "CHAR_USED," +
                        "V80_FMT_IMAGE," +
                        "DATA_UPGRADED," +
                        "HISTOGRAM," +
                        "DEFAULT_ON_NULL," +
                        "IDENTITY_COLUMN," +
                        "EVALUATION_EDITION," +
                        "UNUSABLE_BEFORE," +
                        "UNUSABLE_BEGINNING," +
                        "COLLATION" +
                        " from ALL_TAB_COLUMNS where TABLE_NAME =:viewName", conn))
                    {
                        // The ":viewName" placeholder is bound by the parameter named "viewName",
                        // without the colon. A null ViewName becomes an empty string.
                        cmd.Parameters.Add(new OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        conn.Open();
                        OracleDataReader reader = cmd.ExecuteReader();
                        // IsTableCatalog is true, so a TABLE_CATALOG column holding the request's
                        // DatabaseName is appended to each row.
                        json = GetRowNameWithViewName(dataValue, dt, reader, "GetOracleColumnProp", "VIEW_NAME", "Database", "TABLE_CATALOG", true, false);
                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                json = errordata;
            }
            return json;
        }
        /// <summary>
        /// Lists the columns of the named table or view from SQL Server's
        /// INFORMATION_SCHEMA.COLUMNS inside the database the request names. A null DatabaseName
        /// fails during quoting, and that exception also turns into "Error".
        /// </summary>
        public string GetSQLTableColumnProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var dtData = new DataTable();
                _logger.Debug("AppDataService.GetSQLTableColumnProp method calling.");
                using (var cn = new SqlConnection())
                {
                    cn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    cn.Open();
                    // The "use" statement runs in the same batch, so INFORMATION_SCHEMA in the
                    // SELECT resolves against the requested database and not the login's default
                    // one.
                    using (SqlCommand sqlCommand = new SqlCommand("use " + QuoteSqlServerDatabaseName(dataValue.DatabaseName) + "; SELECT " +
                                "TABLE_NAME," +
                                "TABLE_CATALOG," +
                                "COLUMN_NAME," +
                                "ORDINAL_POSITION," +
                                "COLUMN_DEFAULT," +
                                "IS_NULLABLE," +
                                "DATA_TYPE," +
                                "CHARACTER_MAXIMUM_LENGTH," +
                                "CHARACTER_OCTET_LENGTH," +
                                "NUMERIC_PRECISION," +
                                "NUMERIC_PRECISION_RADIX," +
                                "NUMERIC_SCALE," +
                                "DATETIME_PRECISION," +
                                "CHARACTER_SET_CATALOG," +
                                "CHARACTER_SET_SCHEMA," +
                                "CHARACTER_SET_NAME," +
                                "COLLATION_CATALOG," +
                                "COLLATION_SCHEMA," +
                                "COLLATION_NAME," +
                                "DOMAIN_CATALOG," +
                                "DOMAIN_SCHEMA," +
                                "DOMAIN_NAME " +
                                "FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME =@viewName;", cn))
                    {
                        // Only the name is filtered, not the schema, so same-named objects in
                        // different schemas of that database are all returned.
                        sqlCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        var reader = sqlCommand.ExecuteReader();
                        json = GetRowNameWithViewName(dataValue, dt, reader, "GetOracleColumnProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    cn.Close();
                }
            }
            catch (Exception)
            {

                json = errordata;
            }
            return json;
        }

        /// <summary>
        /// Lists the columns of one Snowflake table from the requested database's
        /// INFORMATION_SCHEMA, filtered by table and schema. Unlike the other column methods it
        /// filters by TableName and DBSchema, not ViewName. The ViewName still fills the added
        /// VIEW_NAME column.
        /// </summary>
        public string GetSnowFlakTableColumnProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var dtData = new DataTable();
                _logger.Debug("AppDataService.GetSQLTableColumnProp method calling.");
                using (var cn = new SnowflakeDbConnection())
                {
                    var connstringValue = _commonService.GetConnectionString(dataValue);
                    cn.ConnectionString = connstringValue;
                    cn.Open();
                    using (var cmd = cn.CreateCommand())
                    {
                        // A warehouse must be selected before the metadata query can run, so this
                        // statement is executed first on the same open connection.
                        cmd.CommandText = "USE WAREHOUSE " + QuoteSnowflakeIdentifier(dataValue.Warehouse);
                        cmd.ExecuteNonQuery();
                        // The same command object is reused. Replacing CommandText after the USE
                        // has run leaves the session's warehouse set for the SELECT.
                        cmd.CommandText = "SELECT TABLE_NAME, " +
                                " TABLE_CATALOG," +
                                "COLUMN_NAME," +
                                "ORDINAL_POSITION," +
                                "COLUMN_DEFAULT," +
                                "IS_NULLABLE," +
                                "DATA_TYPE," +
                                "CHARACTER_MAXIMUM_LENGTH," +
                                "CHARACTER_OCTET_LENGTH," +
                                "NUMERIC_PRECISION," +
                                "NUMERIC_PRECISION_RADIX," +
                                "NUMERIC_SCALE," +
                                "DATETIME_PRECISION," +
                                "CHARACTER_SET_CATALOG," +
                                "CHARACTER_SET_SCHEMA," +
                                "CHARACTER_SET_NAME," +
                                "COLLATION_CATALOG," +
                                "COLLATION_SCHEMA," +
                                "COLLATION_NAME," +
                                "DOMAIN_CATALOG," +
                                "DOMAIN_SCHEMA," +
                                "DOMAIN_NAME " +
                                "FROM " + QuoteSnowflakeIdentifier(dataValue.DatabaseName) + ".INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = ? AND " +
                                "TABLE_SCHEMA=?; ";
                        // The Snowflake connector binds "?" placeholders by position, with
                        // parameters named "1" and "2". This one fills TABLE_NAME and the next
                        // fills TABLE_SCHEMA, so their order must match the placeholders.
                        var tableNameParameter = cmd.CreateParameter();
                        tableNameParameter.ParameterName = "1";
                        tableNameParameter.DbType = DbType.String;
                        tableNameParameter.Value = dataValue.TableName ?? string.Empty;
                        cmd.Parameters.Add(tableNameParameter);
                        var schemaParameter = cmd.CreateParameter();
                        schemaParameter.ParameterName = "2";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        cmd.Parameters.Add(schemaParameter);
                        var reader = cmd.ExecuteReader();
                        // No catalog column is requested because the query already selects
                        // TABLE_CATALOG.
                        json = GetRowNameWithViewName(dataValue, dt, reader, "GetOracleColumnProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    cn.Close();
                }
            }
            catch (Exception)
            {

                json = errordata;
            }
            return json;
        }

        /// <summary>
        /// Lists the columns of one MySQL table, taking the table from TableName and its schema
        /// from DatabaseName. It logs on entry and on exit, and reports any exception as "Error".
        /// </summary>
        public string GetMySQLTableColumnProp(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySQLTableColumnProp method calling.");
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    using (var cmd = new MySqlCommand("select " +
                    "TABLE_NAME," +
                    "COLUMN_NAME," +
                   "IS_NULLABLE," +
                    "DATA_TYPE," +
                    "COLUMN_TYPE," +
                    "PRIVILEGES," +
                    "CHARACTER_MAXIMUM_LENGTH," +
                    "TABLE_CATALOG," +
                    "COLUMN_DEFAULT," +
                    "NUMERIC_PRECISION," +
                    "ORDINAL_POSITION," +
                    "NUMERIC_SCALE," +
                    "COLUMN_KEY," +
                    "DATETIME_PRECISION," +
                    "CHARACTER_SET_NAME," +
                    "COLLATION_NAME," +
                    "EXTRA," +
                    "CHARACTER_OCTET_LENGTH," +
                    "COLUMN_COMMENT," +
                    "GENERATION_EXPRESSION" +
                    " from INFORMATION_SCHEMA.COLUMNS where table_name=@tableName and " +
                    "table_schema =@databaseName;", conn))
                    {
                        cmd.Parameters.AddWithValue("@tableName", dataValue.TableName ?? string.Empty);
                        // In MySQL a database and a schema are the same thing, so the database
                        // name filters table_schema.
                        cmd.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        conn.Open();
                        MySqlDataReader reader = cmd.ExecuteReader();
                        json = GetRowNameWithViewName(dataValue, dt, reader, "GetOracleColumnProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    conn.Dispose();
                }
            }
            catch (Exception)
            {
                json = errordata;
            }
            _logger.Debug("AppDataService.GetMySQLTableColumnProp method called.");

            return json;
        }

        /// <summary>
        /// Builds the view grid as a list of JSON strings, one per view record. When the request
        /// lists tables and carries SchemaEntity records, the live metadata of each listed view is
        /// fetched and every live record is replaced by a matching stored record if one exists.
        /// Otherwise the whole work is passed to GetViewGridDataDatabase.
        /// </summary>
        public List<string> GetViewGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetViewGridData method calling.");
            List<string> viewData = new List<string>();
            List<string> viewQuery = new List<string>();
            string viewQueryAllDatabase = string.Empty;
            IEnumerable<SchemaViewEntity> viewqueryenumerable = Enumerable.Empty<SchemaViewEntity>();
            IEnumerable<SchemaViewEntity> viewallenumerable = Enumerable.Empty<SchemaViewEntity>();           
            string tempname = string.Empty;
            // Both Table_Name and SchemaEntity must be present to take the merge path. If either
            // is null, the single-request path below is used instead.
            if (request.Table_Name != null && request.SchemaEntity !=null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    Console.WriteLine(request.SchemaEntity);
                    // With an empty SchemaEntity array this is skipped, viewqueryenumerable stays
                    // empty, and every live record is kept unchanged.
                    viewqueryenumerable = GetSelectedViewData(request.SchemaEntity);
                    viewQueryAllDatabase = JsonConvert.SerializeObject(viewqueryenumerable);
                }
                // The same request object is reused for every entry: its TableName and ViewName
                // are overwritten on each pass, so after the loop it holds the values of the last
                // entry.
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    request = CheckServiceIdServiceName(request);
                    // DataBaseType must match one of these exact, case-sensitive strings. An
                    // unknown type adds nothing for that entry. The DB2 method is not filtered by
                    // view name, so each DB2 entry fetches every view of the user.
                    if (request.DataBaseType == "MySQL")
                    {
                        tempname = GetMySQLViewProp(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                    if (request.DataBaseType == "Oracle")
                    {
                        tempname = GetOracleViewPrp(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                    if (request.DataBaseType == "SQLServer")
                    {
                        tempname = GetSQLViewProp(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                    if (request.DataBaseType == "Postgre")
                    {
                        tempname = GetPostGreView(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                    if (request.DataBaseType == "IBMDB2")
                    {
                        tempname = GetDB2ViewProp(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                    // Equals is called on DataBaseType, so a null type throws
                    // NullReferenceException here; the == tests above simply return false for
                    // null.
                    if (request.DataBaseType.Equals("SnowflakeDB"))
                    {
                        tempname = GetSnowFlakeViewProp(request);
                        viewData.Add(GetTempRowName(tempname));
                    }
                }
                // The per-entry results are joined into one JSON text and read back as a single
                // sequence of SchemaViewEntity, so the matching below runs over the views of all
                // entries together.
                var temtQuery = JoinString(viewData);
                viewallenumerable = JsonConvert.DeserializeObject<IEnumerable<SchemaViewEntity>>(temtQuery);
                // Produces exactly one output string per live record. A stored record wins only
                // when it matches, and the first match found is used.
                foreach (var viewRec in viewallenumerable)
                {
                    var temp = string.Empty;
                    int isFlag = 0;
                    foreach (var viewsRecord in viewqueryenumerable)
                    {
                        if (viewsRecord.VIEW_DEFINITION != null)
                        {
                            // A stored record matches when its VIEW_DEFINITION is non-null and
                            // equal to the live one, and its EntityName equals the live VIEW_NAME.
                            // Both comparisons are exact string comparisons.
                            if (viewRec.VIEW_DEFINITION == viewsRecord.VIEW_DEFINITION && viewRec.VIEW_NAME == viewsRecord.EntityName)
                            {
                                isFlag = 1;
                                temp = JsonConvert.SerializeObject(viewsRecord);
                                break;
                            }
                        }
                    }
                    if(isFlag == 1)
                    {
                        viewQuery.Add(temp);
                    }
                    else
                    {
                        viewQuery.Add(JsonConvert.SerializeObject(viewRec));
                    }
                }
            }
            else
            {
                // This path uses the request's own TableName and ViewName without looping and
                // without merging stored records.
                viewQuery = GetViewGridDataDatabase(request);
            }
            _logger.Debug("AppDataService.GetViewGridData method called.");
            return viewQuery;
        }
        /// <summary>
        /// Fetches the full view metadata for the single object the request describes and returns
        /// it as a list. DataBaseType is compared with distinct exact strings, so the list holds
        /// one string for a known type and none otherwise. Each result passes through
        /// AddNullToString before it is added.
        /// </summary>
        public List<string> GetViewGridDataDatabase(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetViewGridData method calling.");
            List<string> viewData = new List<string>();
            string tempname = string.Empty;
            // The adjusted request returned here is the one passed to every backend method below.
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "MySQL")
            {
                tempname = GetMySQLViewProp(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "Oracle")
            {
                tempname = GetOracleViewPrp(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "SQLServer")
            {
                tempname = GetSQLViewProp(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "Postgre")
            {
                tempname = GetPostGreView(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                tempname = GetDB2ViewProp(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType.Equals("SnowflakeDB"))
            {
                tempname = GetSnowFlakeViewProp(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            _logger.Debug("AppDataService.GetViewGridData method called.");
            return viewData;
        }
        /// <summary>
        /// Works like GetViewGridDataDatabase but calls the Table variants of each backend method.
        /// The DB2 and PostgreSQL variants shown here select only the name column, plus the added
        /// VIEW_NAME and Database columns. As above, the list holds at most one string.
        /// </summary>
        public List<string> GetViewGridDataTable(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetViewGridData method calling.");
            List<string> viewData = new List<string>();
            string tempname = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "MySQL")
            {
                tempname = GetMySQLViewPropTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "Oracle")
            {
                tempname = GetOracleViewPrpTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "SQLServer")
            {
                tempname = GetSQLViewPropTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "Postgre")
            {
                tempname = GetPostGreViewTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                tempname = GetDB2ViewPropTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            if (request.DataBaseType.Equals("SnowflakeDB"))
            {
                tempname = GetSnowFlakeViewPropTable(request);
                var actual = AddNullToString(tempname);
                viewData.Add(actual);
            }
            _logger.Debug("AppDataService.GetViewGridData method called.");
            return viewData;
        }
        
        /// <summary>
        /// Lists the views owned by the connected user from DB2's SYSIBM.SYSVIEWS, with their check
        /// option, definer, validity and related settings. The filter is on CREATOR only, so every
        /// view of that user is returned whatever ViewName the request holds.
        /// </summary>
        public string GetDB2ViewProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                var conn = new OleDbConnection(connectionString);
                conn.Open();
                using (var cmd = new OleDbCommand("SELECT " +
                                "Name as TABLE_NAME," +
                                "READONLY," +
                                "TEXT," +
                                "Check as CHECK ," +
                                "Definer as DEFINER," +
                                "Func_Path as FUNC_PATH," +
                                "Valid as VALID," +
                                "Qualifier as QUALIFIER," +
                                "DefinerType as DEFINERTYPE," +
                                "StringUnits as STRINGUNITS," +
                                "EnvId as ENVID" +
                                " FROM SYSIBM.SYSVIEWS " +
                                "where CREATOR=?;", conn))
                {
                    // OLE DB binds "?" placeholders by position, so the parameter name has no
                    // effect. The username is upper-cased before the comparison, and a null
                    // Username throws here, so the method returns "Error".
                    cmd.Parameters.AddWithValue("?", dataValue.Username.ToUpper());
                    var reader = cmd.ExecuteReader();
                    json = GetRowNameWithViewName(dataValue, dt, reader, "GetDB2ViewProp", "VIEW_NAME", "Database", "", false, false);
                }
                conn.Close();
            }
            catch (Exception)
            {
                json = errordata;
            }
            return json;
        }
        /// <summary>
        /// Returns only the names of the views the connected user owns in DB2, with the same
        /// creator filter and upper-cased username as GetDB2ViewProp.
        /// </summary>
        public string GetDB2ViewPropTable(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                var conn = new OleDbConnection(connectionString);
                conn.Open();
                using (var cmd = new OleDbCommand("SELECT " +
                                "Name as TABLE_NAME" +
                                " FROM SYSIBM.SYSVIEWS " +
                                "where CREATOR=?;", conn))
                {
                    cmd.Parameters.AddWithValue("?", dataValue.Username.ToUpper());
                    var reader = cmd.ExecuteReader();
                    json = GetRowNameWithViewName(dataValue, dt, reader, "GetDB2ViewPropTable", "VIEW_NAME", "Database", "", false, false);
                }
                conn.Close();
            }
            catch (Exception)
            {
                json = errordata;
            }
            return json;
        }
        /// <summary>
        /// Reads the definition and updatability flags of the named view from PostgreSQL's
        /// INFORMATION_SCHEMA.VIEWS. As with the column query, the name is matched in every schema.
        /// </summary>
        public string GetPostGreView(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                NpgsqlConnection conn = new NpgsqlConnection(connectionString);
                conn.Open();
                using (var cmd = new NpgsqlCommand("select table_name AS TABLE_NAME, table_catalog AS TABLE_CATALOG,view_definition AS VIEW_DEFINITION,check_option AS CHECK_OPTION,is_Updatable AS IS_UPDATABLE,is_insertable_into AS Is_Insertable_Into," +
                    "is_trigger_updatable AS Is_Trigger_Updatable,is_trigger_deletable AS Is_Trigger_Deletable,is_trigger_insertable_into AS Is_Trigger_Insertable_Into " +
                    "from INFORMATION_SCHEMA.VIEWS where table_name =@viewName;", conn))
                {
                    cmd.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                   var reader = cmd.ExecuteReader();
                    // PostgreSQL returns the mixed-case aliases folded to lower case, so "AS
                    // Is_Insertable_Into" arrives as is_insertable_into. The isLoop step turns it
                    // into IS_INSERTABLE_INTO.
                    json = GetRowNameWithViewName(dataValue, dt, reader, "GetPostGreView", "VIEW_NAME", "Database", "", false, true);
                }
                conn.Close();
            }
            catch (Exception)
            {
                json = errordata;
            }
            return json;
        }
        /// <summary>
        /// Checks the named view in PostgreSQL and returns only its name, so the result is "[]"
        /// with no row objects when the view is absent.
        /// </summary>
        public string GetPostGreViewTable(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                NpgsqlConnection conn = new NpgsqlConnection(connectionString);
                conn.Open();
                using (var cmd = new NpgsqlCommand("select table_name AS TABLE_NAME from INFORMATION_SCHEMA.VIEWS where table_name =@viewName;", conn))
                {
                    cmd.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                    var reader = cmd.ExecuteReader();
                    json = GetRowNameWithViewName(dataValue, dt, reader, "GetPostGreViewTable", "VIEW_NAME", "Database", "", false, true);
                }
                conn.Close();
            }
            catch (Exception)
            {
                json = errordata;
            }
            return json;
        }

        /// <summary>
        /// Reads the definition, check option and updatability of the named SQL Server view. It
        /// joins VIEW_COLUMN_USAGE, so TABLE_NAME in the result is a base table the view reads, not
        /// the view itself. A view over two tables gives two rows that share one definition. A view
        /// with no column-usage rows gives none, because the join is an inner join.
        /// </summary>
        public string GetSQLViewProp(ConnectionAllFormDataInformation dataValue)
        {
            var json = string.Empty;
            var errordata = "Error";
            DataTable dt = new DataTable();
            try
            {
                var dtData = new DataTable();
                _logger.Debug("AppDataService.GetSQLViewProp method calling.");
                using (var cn = new SqlConnection())
                {
                    cn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    cn.Open();
                    // DISTINCT collapses the rows that the join repeats, one per used column, for
                    // the same table and view fields.
                    using (SqlCommand sqlCommand = new SqlCommand("use " + QuoteSqlServerDatabaseName(dataValue.DatabaseName) + ";SELECT distinct " +
                        "j.TABLE_NAME," +
                        "i.TABLE_CATALOG," +
                        "i.VIEW_DEFINITION," +
                        "i.CHECK_OPTION," +
                        "i.IS_UPDATABLE " +
                        "FROM INFORMATION_SCHEMA.VIEWS as i INNER JOIN INFORMATION_SCHEMA.VIEW_COLUMN_USAGE as j ON i.TABLE_SCHEMA = j.VIEW_SCHEMA AND i.TABLE_NAME = j.VIEW_NAME " +
                        "where i.TABLE_NAME=@viewName;", cn))
                    {
                        sqlCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        var reader = sqlCommand.ExecuteReader();
                        // No catalog column is added because i.TABLE_CATALOG is already selected.
                        json = GetRowNameWithViewName(dataValue, dt, reader, "GetSQLViewProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    cn.Close();
                }

            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one returns the exception's message instead of
                // the fixed "Error" text, so callers get that message as the result.
                json = ex.Message;
            }
            return json;
        }
    }
}
