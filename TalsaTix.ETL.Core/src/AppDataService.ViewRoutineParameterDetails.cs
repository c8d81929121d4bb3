/*
 * Reads catalog metadata for one named view, domain or routine from SQL Server, Snowflake, Oracle,
 * MySQL, PostgreSQL or IBM DB2, and hands each open reader to a shared row helper whose string
 * becomes the result. Every reader builds its connection string from the request through
 * _commonService and binds the object name as a query parameter. On failure the SQL Server and
 * Snowflake view readers return the exception message, and the other readers return the fixed text
 * "Error". The domain and routine grid methods dispatch on DataBaseType. With a Table_Name array
 * they copy each entry's names into the request, call the matching reader, join the per-entry
 * strings and round-trip them through JSON; without it they make a single call. Two identifier
 * helpers quote the database and warehouse names that cannot be bound as parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Snowflake.Data.Client;
using Npgsql;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        #region View Prop
        /// <summary>
        /// GetSQLViewPropTable
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetSQLViewPropTable(ConnectionAllFormDataInformation dataValue)
        {
            // Lists the distinct tables a SQL Server view reads from, in the database named by the
            // request. Any exception, including a failed open or a bad USE target, is caught and
            // its message returned in place of data, so callers receive either the helper's output
            // or an error text in the same string.
            string data = string.Empty;
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSQLViewProp method calling.");
                using (SqlConnection connection = new SqlConnection())
                {
                    connection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    connection.Open();
                    // The database name cannot be passed as a parameter, so it is bracket-quoted
                    // and put into the USE statement. The view name is bound as @viewName. The
                    // join matches on the view's schema and name, so only the tables used by
                    // this view are returned.
                    using (SqlCommand command = new SqlCommand("use " + QuoteSqlServerIdentifier(dataValue.DatabaseName) + ";SELECT distinct j.TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS as i INNER JOIN INFORMATION_SCHEMA.VIEW_COLUMN_USAGE as j ON i.TABLE_SCHEMA = j.VIEW_SCHEMA AND i.TABLE_NAME = j.VIEW_NAME where i.TABLE_NAME=@viewName;", connection))
                    {
                        // A missing view name is sent as an empty string, which matches no view,
                        // so the helper then sees an empty result set.
                        command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        var dataReader = command.ExecuteReader();
                        // The open reader is consumed by GetRowNameWithViewName, which is passed
                        // this method's name and fixed arguments; the string it builds is what
                        // this method returns.
                        data = GetRowNameWithViewName(dataValue, dataTable, dataReader, "GetSQLViewPropTable", "VIEW_NAME", "Database", "", false, false);
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                data = ex.Message;
            }

            return data;
        }

        /// <summary>
        /// GetSnowFlakeViewProp
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetSnowFlakeViewProp(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the catalog, definition, check option and updatability of one Snowflake view
            // in one schema. A warehouse is selected for the session before the metadata query
            // runs, using the same command object. As with the SQL Server reader, an exception's
            // message is returned instead of data.
            string data = string.Empty;
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSQLViewProp method calling.");
                using (var connection = new SnowflakeDbConnection())
                {
                    var connectionString = _commonService.GetConnectionString(dataValue);
                    connection.ConnectionString = connectionString;
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // The warehouse name is spliced into the text because it cannot be bound.
                        // FormatSnowflakeIdentifier leaves it as written only when it is already a
                        // plain or a correctly quoted identifier.
                        command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // The command text is replaced only after the USE statement has run, and
                        // the parameters are added only after that. As a result the USE WAREHOUSE
                        // statement executes with no parameters attached.
                        command.CommandText = "select table_catalog,view_definition,check_option,is_Updatable from INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME=? AND TABLE_SCHEMA=?";
                        var viewNameParameter = command.CreateParameter();
                        // The parameter names are the 1-based positions of the ? placeholders in
                        // the query text: "1" fills TABLE_NAME and "2" fills TABLE_SCHEMA.
                        // Reordering the placeholders means renaming these.
                        viewNameParameter.ParameterName = "1";
                        viewNameParameter.DbType = DbType.String;
                        viewNameParameter.Value = dataValue.ViewName ?? string.Empty;
                        command.Parameters.Add(viewNameParameter);
                        var schemaParameter = command.CreateParameter();
                        schemaParameter.ParameterName = "2";
                        schemaParameter.DbType = DbType.String;
                        // A null schema becomes an empty string, which matches no schema, so no
                        // row comes back rather than every schema's view of that name.
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        command.Parameters.Add(schemaParameter);
                        var reader = command.ExecuteReader();
                        data = GetRowNameWithViewName(dataValue, dataTable, reader, "GetSnowFlakeViewProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                data = ex.Message;
            }

            return data;
        }

        /// <summary>
        /// GetSnowFlakeViewPropTable
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetSnowFlakeViewPropTable(ConnectionAllFormDataInformation dataValue)
        {
            // Returns only the TABLE_NAME of a Snowflake view, which makes it a presence check.
            // Unlike GetSnowFlakeViewProp it does not filter by schema, so a view name that
            // appears in several schemas of the visible INFORMATION_SCHEMA yields one row per
            // schema.
            string data = string.Empty;
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSQLViewProp method calling.");
                using (var connection = new SnowflakeDbConnection())
                {
                    var connectionString = _commonService.GetConnectionString(dataValue);
                    connection.ConnectionString = connectionString;
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // The query has a single ? placeholder, so only the parameter named "1" is
                        // added.
                        command.CommandText = "select TABLE_NAME from INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME=? ";
                        var viewNameParameter = command.CreateParameter();
                        viewNameParameter.ParameterName = "1";
                        viewNameParameter.DbType = DbType.String;
                        viewNameParameter.Value = dataValue.ViewName ?? string.Empty;
                        command.Parameters.Add(viewNameParameter);
                        var reader = command.ExecuteReader();
                        data = GetRowNameWithViewName(dataValue, dataTable, reader, "GetSnowFlakeViewPropTable", "VIEW_NAME", "Database", "", false, false);
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                data = ex.Message;
            }

            return data;
        }

        /// <summary>
        /// GetOracleViewPrp
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetOracleViewPrp(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the full ALL_VIEWS row for one view. view_name is reported as TABLE_NAME and
            // the other columns under uppercase aliases. If the server's ALL_VIEWS lacks any
            // listed column, the statement fails and the method returns "Error"; the exception
            // detail is discarded in that case.
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new OracleConnection(connectionString))
                {
                    using (OracleCommand command = new OracleCommand("select view_name as TABLE_NAME,Text_Length as TEXT_LENGTH,Text_VC as TEXT_VC,Editioning_View as EDITIONING_VIEW,Read_Only as READ_ONLY,Container_Data as CONTAINER_DATA,Bequeath as BEQUEATH,Origin_Con_Id as ORIGIN_CON_ID,Default_Collation as DEFAULT_COLLATION,Containers_Default as CONTAINERS_DEFAULT,Container_Map as CONTAINER_MAP,Extended_Data_Link as EXTENDED_DATA_LINK,Extended_Data_Link_Map as EXTENDED_DATA_LINK_MAP,Has_Sensitive_Column as HAS_SENSITIVE_COLUMN,Admit_Null as ADMIT_NULL,Pdb_Local_Only as PDB_LOCAL_ONLY,Type_Text_Length as TYPE_TEXT_LENGTH,Type_Text as TYPE_TEXT,Oid_Text_Length as OID_TEXT_LENGTH,Oid_Text as OID_TEXT,View_Type_Owner as VIEW_TYPE_OWNER,View_Type as VIEW_TYPE,Superview_Name as SUPERVIEW_NAME,Text as TEXT from ALL_VIEWS where view_name = :viewName", connection))
                    {
                        // ODP.NET binds parameters by position unless BindByName is set, so the
                        // name here does not drive the binding. That is harmless with a single
                        // :viewName placeholder, but any added parameter must be appended in
                        // placeholder order.
                        command.Parameters.Add(new OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        connection.Open();
                        OracleDataReader dataReader = command.ExecuteReader();
                        // ALL_VIEWS holds names as stored, which is uppercase for views created
                        // without quotes, and the = comparison is case-sensitive. The request's
                        // ViewName must therefore match the stored case exactly.
                        data = GetRowNameWithViewName(dataValue, dataTable, dataReader, "GetOracleViewPrp", "VIEW_NAME", "Database", "", false, false);
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Every exception, from connection or query, collapses to "Error".
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetOracleViewPrpTable
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetOracleViewPrpTable(ConnectionAllFormDataInformation dataValue)
        {
            // Same lookup as GetOracleViewPrp but returning only the view name. A row comes back
            // only when ALL_VIEWS lists a view with exactly this name that the connected user can
            // see.
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new OracleConnection(connectionString))
                {
                    using (OracleCommand command = new OracleCommand("select view_name as TABLE_NAME from ALL_VIEWS where view_name = :viewName", connection))
                    {
                        command.Parameters.Add(new OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        connection.Open();
                        OracleDataReader dataReader = command.ExecuteReader();
                        data = GetRowNameWithViewName(dataValue, dataTable, dataReader, "GetOracleViewPrpTable", "VIEW_NAME", "Database", "", false, false);
                    }
                }
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetMySQLViewProp
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetMySQLViewProp(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the INFORMATION_SCHEMA.VIEWS row of one MySQL view. The view is identified by
            // the request's TableName, not its ViewName, and DatabaseName serves as the schema
            // filter.
            _logger.Debug("AppDataService.GetMySQLView method calling.");
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new MySqlConnection(connectionString))
                {
                    using (MySqlCommand command = new MySqlCommand("select TABLE_NAME,VIEW_DEFINITION,TABLE_CATALOG,CHECK_OPTION,IS_UPDATABLE,DEFINER,SECURITY_TYPE,CHARACTER_SET_CLIENT,COLLATION_CONNECTION from INFORMATION_SCHEMA.VIEWS where table_name=@tableName and table_schema =@databaseName;", connection))
                    {
                        command.Parameters.AddWithValue("@tableName", dataValue.TableName ?? string.Empty);
                        // Null names become empty strings, which match no schema or view, so the
                        // helper receives an empty result set.
                        command.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        connection.Open();
                        MySqlDataReader reader = command.ExecuteReader();
                        data = GetRowNameWithViewName(dataValue, dataTable, reader, "GetMySQLViewProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    connection.Dispose();
                }
            }
            catch
            {
                // The bare catch turns any exception into the fixed text "Error".
                data = Status;
            }
            _logger.Debug("AppDataService.GetMySQLView method called.");
            return data;
        }

        /// <summary>
        /// GetMySQLViewPropTable
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetMySQLViewPropTable(ConnectionAllFormDataInformation dataValue)
        {
            // Same match as GetMySQLViewProp, using TableName and DatabaseName, but selecting only
            // TABLE_NAME. A row therefore appears only when that view exists in that schema.
            _logger.Debug("AppDataService.GetMySQLView method calling.");
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new MySqlConnection(connectionString))
                {
                    using (MySqlCommand command = new MySqlCommand("select TABLE_NAME from INFORMATION_SCHEMA.VIEWS where table_name=@tableName and table_schema =@databaseName;", connection))
                    {
                        command.Parameters.AddWithValue("@tableName", dataValue.TableName ?? string.Empty);
                        command.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        connection.Open();
                        MySqlDataReader reader = command.ExecuteReader();
                        data = GetRowNameWithViewName(dataValue, dataTable, reader, "GetMySQLViewProp", "VIEW_NAME", "Database", "", false, false);
                    }
                    connection.Dispose();
                }
            }
            catch
            {
                data = Status;
            }
            _logger.Debug("AppDataService.GetMySQLView method called.");
            return data;
        }
        #endregion

        #region Domaintc_Usage
        /// <summary>
        /// GetDomaintcGridData
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<string> GetDomaintcGridData(ConnectionAllFormDataInformation request)
        {
            // Builds the domain-usage grid as a list of JSON strings, one per SchemaDomainEntity.
            // For example, a Table_Name array of two entries against SQLServer makes two
            // GetSQLServerDomainTC calls. Their two strings are joined and parsed into entities,
            // and each entity is serialized back into its own list element.
            _logger.Debug("AppDataService.GetDomaintcGridData method calling.");
            List<string> vs = new List<string>();
            List<string> lisSchemaDeple = new List<string>();
            IEnumerable<SchemaDomainEntity> selectedTable = Enumerable.Empty<SchemaDomainEntity>();
            IEnumerable<SchemaDomainEntity> res2 = Enumerable.Empty<SchemaDomainEntity>();
            string FiData = string.Empty;
            // Both arrays must be non-null to take the per-entry path. Otherwise the request is
            // handled once, as a whole, by GetDomaintcGridDataDatabase.
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    selectedTable = GetSelectedDomainData(request.SchemaEntity);
                }

                // Each pass overwrites TableName and ViewName on the request, so the reader called
                // next sees only the current entry. ViewName is what the domain readers filter on,
                // so it carries the domain name.
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    // The object returned by CheckServiceIdServiceName replaces request, and later
                    // passes start from it.
                    request = CheckServiceIdServiceName(request);
                    // Only SQLServer and Postgre are handled here. For any other DataBaseType
                    // nothing is added to vs.
                    if (request.DataBaseType == "SQLServer")
                    {
                        FiData = GetSQLServerDomainTC(request);
                        // Each reader string, including the "Error" text of a failed call, goes
                        // through GetTempRowName before it is collected.
                        vs.Add(GetTempRowName(FiData));
                    }
                    if (request.DataBaseType == "Postgre")
                    {
                        FiData = GetPostGreDomainTC(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                }
                // The joined text must parse as a JSON array of SchemaDomainEntity. If it does
                // not, DeserializeObject throws, and nothing in this method catches it.
                var vsstring = JoinString(vs);
                res2 = JsonConvert.DeserializeObject<IEnumerable<SchemaDomainEntity>>(vsstring);
                // Re-serializing each parsed entity gives one JSON object per list element, shaped
                // by SchemaDomainEntity's properties. By Json.NET's default, fields from the
                // reader output that the type lacks are dropped.
                foreach (var item in res2)
                {
                    lisSchemaDeple.Add(JsonConvert.SerializeObject(item));
                }
            }
            else
            {
                lisSchemaDeple = GetDomaintcGridDataDatabase(request);
            }
            _logger.Debug("AppDataService.GetDomaintcGridData method called.");
            return lisSchemaDeple;
        }

        /// <summary>
        /// GetDomaintcGridDataDatabase
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<string> GetDomaintcGridDataDatabase(ConnectionAllFormDataInformation request)
        {
            // Single-request path. DataBaseType can equal at most one of the two literals, so the
            // returned list holds one AddNullToString result, or is empty for other database
            // types.
            _logger.Debug("AppDataService.GetDomaintcGridData method calling.");
            List<string> vs = new List<string>();
            string data = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "SQLServer")
            {
                data = GetSQLServerDomainTC(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            if (request.DataBaseType == "Postgre")
            {
                data = GetPostGreDomainTC(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            _logger.Debug("AppDataService.GetDomaintcGridData method called.");
            return vs;
        }

        /// <summary>
        /// GetPostGreDomainTC
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetPostGreDomainTC(ConnectionAllFormDataInformation dataValue)
        {
            // Lists the distinct table and column pairs in PostgreSQL whose columns are declared
            // with the domain named by ViewName. PostgreSQL's column_domain_usage shows only
            // columns of tables owned by a currently enabled role, so the result depends on the
            // connecting user. Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreDomainTC method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                NpgsqlConnection connection = new NpgsqlConnection(connectionString);
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand("select distinct table_name,column_name from information_schema.column_domain_usage where domain_name =@viewName;", connection))
                {
                    // A null domain name becomes an empty string, which matches no domain.
                    command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                    NpgsqlDataReader reader = command.ExecuteReader();
                    data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, reader, "GetPostGreDomainTC", "", "DOMAIN_NAME", true, false);
                }
                connection.Close();
            }
            catch (Exception)
            {
                data = Status;
            }
            return data;
        }

        /// <summary>
        /// GetSQLServerDomainTC
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetSQLServerDomainTC(ConnectionAllFormDataInformation dataValue)
        {
            // Lists the distinct SQL Server tables and columns that use the alias type named by
            // ViewName, together with the type's catalog and schema and the table's catalog and
            // schema. Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSQLDomainTC method calling.");
                using (SqlConnection connection = new SqlConnection())
                {
                    connection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    connection.Open();
                    // USE and SELECT run as one batch on this connection, so the SELECT reads the
                    // catalog of the bracket-quoted request database rather than the connection's
                    // default one.
                    using (SqlCommand command = new SqlCommand("use " + QuoteSqlServerIdentifier(dataValue.DatabaseName) + ";select distinct TABLE_NAME,COLUMN_NAME,DOMAIN_CATALOG,DOMAIN_SCHEMA,TABLE_CATALOG,TABLE_SCHEMA from INFORMATION_SCHEMA.COLUMN_DOMAIN_USAGE where DOMAIN_NAME =@viewName;", connection))
                    {
                        command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        var dataReader = command.ExecuteReader();
                        data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, dataReader, "GetSQLServerDomainTC", "", "DOMAIN_NAME", true, false);
                    }
                    connection.Close();
                }
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }
        #endregion

        #region Routine parameter.
        /// <summary>
        /// GetRoutineParaGridData
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<string> GetRoutineParaGridData(ConnectionAllFormDataInformation request)
        {
            // Builds the routine-parameter grid the same way as GetDomaintcGridData, but it
            // handles five database types and parses the joined text as SchemaRoutineEntity items.
            _logger.Debug("AppDataService.GetRoutineParaGridData method calling.");
            List<string> vs = new List<string>();
            List<string> lisSchemaDeple = new List<string>();
            IEnumerable<SchemaRoutineEntity> selectedTable = Enumerable.Empty<SchemaRoutineEntity>();
            IEnumerable<SchemaRoutineEntity> res2 = Enumerable.Empty<SchemaRoutineEntity>();
            string FiData = string.Empty;
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    selectedTable = GetSelectedRoutineData(request.SchemaEntity);
                }

                // Each entry's ViewName is copied into the request because the routine readers
                // filter on it as the routine name.
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    request = CheckServiceIdServiceName(request);
                    // These are separate if checks, but DataBaseType can equal only one literal,
                    // so at most one reader runs for each entry.
                    if (request.DataBaseType == "MySQL")
                    {
                        FiData = GetMySQLRoutinePar(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                    if (request.DataBaseType == "Oracle")
                    {
                        FiData = GetOracleRoutinePar(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                    if (request.DataBaseType == "SQLServer")
                    {
                        FiData = GetSQLRoutinePar(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                    if (request.DataBaseType == "Postgre")
                    {
                        FiData = GetPostGreRoutinePar(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                    if (request.DataBaseType == "IBMDB2")
                    {
                        FiData = GetDB2RoutinePar(request);
                        vs.Add(GetTempRowName(FiData));
                    }
                }
                // As in the domain grid, text that is not a JSON array of SchemaRoutineEntity
                // makes DeserializeObject throw out of this method.
                var vsstring = JoinString(vs);
                res2 = JsonConvert.DeserializeObject<IEnumerable<SchemaRoutineEntity>>(vsstring);
                foreach (var item in res2)
                {
                    lisSchemaDeple.Add(JsonConvert.SerializeObject(item));
                }
            }
            else
            {
                lisSchemaDeple = GetRoutineParaGridDataDatabase(request);
            }
            _logger.Debug("AppDataService.GetRoutineParaGridData method called.");
            return lisSchemaDeple;
        }

        /// <summary>
        /// GetRoutineParaGridDataDatabase
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public List<string> GetRoutineParaGridDataDatabase(ConnectionAllFormDataInformation request)
        {
            // Single-request path. The returned list holds at most one AddNullToString result, and
            // is empty when DataBaseType matches none of the five literals.
            _logger.Debug("AppDataService.GetRoutineParaGridData method calling.");
            List<string> vs = new List<string>();
            string data = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "MySQL")
            {
                data = GetMySQLRoutinePar(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            if (request.DataBaseType == "Oracle")
            {
                data = GetOracleRoutinePar(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            if (request.DataBaseType == "SQLServer")
            {
                data = GetSQLRoutinePar(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            if (request.DataBaseType == "Postgre")
            {
                data = GetPostGreRoutinePar(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                data = GetDB2RoutinePar(request);
                var fstr = AddNullToString(data);
                vs.Add(fstr);
            }
            _logger.Debug("AppDataService.GetRoutineParaGridData method called.");
            return vs;
        }

        /// <summary>
        /// GetDB2RoutinePar
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetDB2RoutinePar(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the parameter rows of a DB2 routine from SYSIBM.SYSROUTINEPARMS. The filter is
            // on the routine name alone, so routines of the same name in different schemas, and
            // overloads, all contribute rows. Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                OleDbConnection connection = new OleDbConnection(connectionString);
                connection.Open();
                // OLE DB fills ? placeholders in the order parameters are added. The "?" name
                // given below plays no part in the binding.
                using (OleDbCommand command = new OleDbCommand("select PARMNAME,TYPENAME,ORDINAL,LENGTH,SCALE,RowType,CodePage,Cast_Function_Id,Locator,Target_TypeSchema,Target_TypeName,Scope_TabSchema,Scope_TabName,Transform_GrpName,Default,TypeModuleId,Target_TypeModuleId from SYSIBM.SYSROUTINEPARMS where routinename =?;", connection))
                {
                    // This filters by the uppercased routine name, passed in ViewName.
                    command.Parameters.AddWithValue("?", (dataValue.ViewName ?? string.Empty).ToUpper());
                    OleDbDataReader reader = command.ExecuteReader();
                    data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, reader, "GetDB2RoutinePar", "", "ROUTINE_NAME", true, false);
                }
                connection.Close();
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetPostGreRoutinePar
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetPostGreRoutinePar(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the parameter rows of a PostgreSQL routine found by name, in every schema
            // where it exists. Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreColumnUsage method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                NpgsqlConnection connection = new NpgsqlConnection(connectionString);
                connection.Open();
                // Reads the parameters of the routine from INFORMATION_SCHEMA.PARAMETERS, joined to
                // INFORMATION_SCHEMA.ROUTINES on the specific name to filter by routine name.
                using (NpgsqlCommand command = new NpgsqlCommand("select p.parameter_name,p.data_type,p.parameter_mode,p.ordinal_position,p.character_maximum_length,p.character_octet_length,p.numeric_precision,p.numeric_scale,p.datetime_precision,p.character_set_name,p.collation_name,p.collation_catalog,p.collation_schema,p.character_set_catalog,p.character_set_schema,p.interval_type,p.interval_precision,p.udt_catalog as user_defined_type_catalog,p.udt_schema as user_defined_type_schema,p.udt_name as user_defined_type_name from INFORMATION_SCHEMA.PARAMETERS as p inner join INFORMATION_SCHEMA.ROUTINES as r on p.specific_schema = r.specific_schema and p.specific_name = r.specific_name where r.routine_name =@viewName order by p.specific_name, p.ordinal_position;", connection))
                {
                    command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                    // Ordering by specific_name and then ordinal_position keeps each overload's
                    // parameters together in their declared order. Overloads share a routine_name
                    // but each has its own specific name.
                    NpgsqlDataReader reader = command.ExecuteReader();
                    data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, reader, "GetPostGreRoutinePar", "", "ROUTINE_NAME", true, false);
                }
                connection.Close();
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetSQLRoutinePar
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetSQLRoutinePar(ConnectionAllFormDataInformation dataValue)
        {
            // Reads SQL Server parameter rows whose SPECIFIC_NAME equals ViewName in the database
            // selected by USE. No schema filter is applied, so same-named routines in different
            // schemas all match. For a function, SQL Server also lists the return value as a row
            // with ordinal position 0. Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetSQLRoutinePar method calling.");
                using (SqlConnection connection = new SqlConnection())
                {
                    connection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    connection.Open();
                    // The database name cannot be bound, so it is bracket-quoted into the USE that
                    // precedes the query in the same batch.
                    using (SqlCommand command = new SqlCommand("use " + QuoteSqlServerIdentifier(dataValue.DatabaseName) + "; select parameter_name,data_type,parameter_mode,ordinal_position,character_maximum_length,character_octet_length,numeric_precision,numeric_scale,datetime_precision,character_set_name,collation_name,collation_catalog,collation_schema,character_set_catalog,character_set_schema,interval_type,interval_precision,user_defined_type_catalog,user_defined_type_schema,user_defined_type_name from INFORMATION_SCHEMA.PARAMETERS where SPECIFIC_NAME = @viewName;", connection))
                    {
                        command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        var dataReader = command.ExecuteReader();
                        data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, dataReader, "GetSQLRoutinePar", "", "ROUTINE_NAME", true, false);
                    }
                    connection.Close();
                }
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetOracleRoutinePar
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetOracleRoutinePar(ConnectionAllFormDataInformation dataValue)
        {
            // Reads the Param_Name and Param_Value pairs that SYS.ALL_STORED_SETTINGS holds for
            // the PL/SQL unit named by ViewName. These are the unit's stored compiler settings.
            // Any exception yields "Error".
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new OracleConnection(connectionString))
                {
                    using (OracleCommand command = new OracleCommand("select Param_Name,Param_Value,Origin_Con_Id from SYS.ALL_STORED_SETTINGS where object_name =:viewName", connection))
                    {
                        // As in the Oracle view readers, binding is by position, and there is a
                        // single placeholder here.
                        command.Parameters.Add(new OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        connection.Open();
                        OracleDataReader dataReader = command.ExecuteReader();
                        data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, dataReader, "GetOracleRoutinePar", "", "ROUTINE_NAME", true, false);
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                data = Status;
            }

            return data;
        }

        /// <summary>
        /// GetMySQLRoutinePar
        /// </summary>
        /// <param name="dataValue"></param>
        /// <returns></returns>
        public string GetMySQLRoutinePar(ConnectionAllFormDataInformation dataValue)
        {
            // Reads MySQL parameter rows for the routine named by ViewName within the schema named
            // by DatabaseName. For a stored function MySQL adds a return-value row with ordinal
            // position 0. Any exception yields "Error".
            _logger.Debug("AppDataService.GetMySQLRoutinePar method calling.");
            string data = string.Empty;
            string Status = "Error";
            DataTable dataTable = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (var connection = new MySqlConnection(connectionString))
                {
                    using (MySqlCommand command = new MySqlCommand("select parameter_name,Data_type,Parameter_mode,ordinal_position,Character_maximum_length,character_octet_length,numeric_precision,numeric_scale,datetime_precision,character_set_name,collation_name,dtd_identifier from INFORMATION_SCHEMA.PARAMETERS where specific_Schema = @databaseName and specific_name = @viewName;", connection))
                    {
                        command.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        command.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        connection.Open();
                        MySqlDataReader reader = command.ExecuteReader();
                        // This is the only routine reader that passes "SPECIFIC_SCHEMA" and a
                        // second true to GetRownameWithviewRoutineDomainName; the other readers
                        // pass an empty string and false.
                        data = GetRownameWithviewRoutineDomainName(dataValue, dataTable, reader, "GetMySQLRoutinePar", "SPECIFIC_SCHEMA", "ROUTINE_NAME", true, true);
                    }
                    connection.Dispose();
                }
            }
            catch
            {
                data = Status;
            }
            _logger.Debug("AppDataService.GetMySQLRoutinePar method called.");
            return data;
        }
        #endregion

        /// <summary>
        /// Wraps a name in square brackets for splicing into SQL Server text, doubling any closing
        /// bracket inside it. For example, sales]db becomes [sales]]db], so the name cannot end the
        /// quoted identifier early. Null is treated as an empty name.
        /// </summary>
        private static string QuoteSqlServerIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns a Snowflake identifier that is safe to splice into USE WAREHOUSE. Names already
        /// in a valid form pass through unchanged; everything else is wrapped in double quotes.
        /// </summary>
        private static string FormatSnowflakeIdentifier(string name)
        {
            string value = name ?? string.Empty;
            // The pattern accepts either a plain identifier (a letter or underscore followed by
            // letters, digits, underscores or $) or an already quoted identifier whose inner
            // quotes are doubled. The \z anchor, unlike $, rejects a trailing newline. For
            // example, COMPUTE_WH is returned as is and stays case-insensitive, as unquoted
            // Snowflake names are.
            if (Regex.IsMatch(value, "^(?:[A-Za-z_][A-Za-z0-9_$]*|\"(?:[^\"]|\"\")+\")\\z"))
            {
                return value;
            }
            // Any other text is quoted with its inner double quotes doubled. For example, my wh
            // becomes "my wh", and a"b becomes "a""b", which Snowflake reads back as the literal
            // name a"b.
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
