/*
 * Reads catalog metadata from several database engines and returns it as JSON text for grids:
 * index definitions, routine properties, and column and table privileges. Each fetcher builds a
 * connection string with _commonService.GetConnectionString, runs one parameterized catalog query,
 * hands the open reader to GetRowNameInJsonString, and turns any exception into a returned string
 * instead of throwing. The *GridData methods choose a fetcher by matching the DataBaseType string
 * exactly. When Table_Name and SchemaEntity are both set, they loop over the Table_Name entries,
 * writing each name into the one shared request object. They then strip the brackets from each
 * array, join and deserialize the results, and return one JSON string per row. Otherwise the
 * *GridDataDatabase variant returns the fetched array as a single string, with JSON nulls
 * rewritten to "NULL" on both paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using DomainModelObj = TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using Newtonsoft.Json;
using Npgsql;
using Snowflake.Data.Client;
using System.Data.SqlClient;
using System.Data.Common;
using TalsaTix.Tool.Abstractions;
using System.Threading.Tasks;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        #region IAppDataService
        /// <summary>
        /// Lists the indexes on one SQL Server user table, with one result row for each column of
        /// each index. The table name is taken from ViewName, not TableName. The result is the
        /// string from GetRowNameInJsonString, or "Error" if anything fails.
        /// </summary>
        public string GetSQLIndexProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                DataTable dataTable = new DataTable();
                _logger.Debug("AppDataService.GetSQLIndexProp method calling.");
                using (SqlConnection conn = new SqlConnection())
                {
                    // The connection is opened before the command is built, because the batch
                    // starts with USE and must run on a live connection to the server named in the
                    // connection string.
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();
                    // A database name cannot be passed as a parameter in USE, so it is spliced in
                    // after QuoteSqlServerName brackets it. Filtering on is_ms_shipped = 0 leaves
                    // out system-shipped tables, and the joins produce one row for each column of
                    // each index.
                    using (SqlCommand sqlCommand = new SqlCommand("use " + QuoteSqlServerName(dataValue.DatabaseName) + ";SELECT INDEX_NAME= i.name, IndexType = i.type_desc, INDEX_UNIQUENESS  = i.is_unique,COLUMN_NAME = col.name FROM sys.indexes i INNER JOIN sys.index_columns ic" +
                    " ON  i.object_id = ic.object_id and i.index_id = ic.index_id INNER JOIN sys.columns col" +
                    " ON ic.object_id = col.object_id" +
                    " and ic.column_id = col.column_id INNER JOIN sys.tables t ON i.object_id = t.object_id WHERE t.is_ms_shipped = 0" +
                    " AND t.name = @viewName;", conn))
                    {
                        // A null ViewName is replaced with an empty string, so a missing name is
                        // still a supplied parameter and simply matches no table.
                        sqlCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        SqlDataReader myReader = sqlCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetSQLIndexProp", "TABLE_NAME", "Database", false,false);
                    }
                }
            }
            catch (Exception exp)
            {
                // Every exception, including connection and login failures, collapses to the
                // literal "Error". GetRoutineSchemaGridData looks for this exact value among its
                // fragments.
                response = errorResponse;
            }
            return response;

        }

        /// <summary>
        /// Lists MySQL index entries for one table in one schema from
        /// INFORMATION_SCHEMA.STATISTICS. There is one row per indexed column; SEQ_IN_INDEX gives
        /// its position in the index, and NON_UNIQUE is 0 for unique indexes. Failures return
        /// "Error".
        /// </summary>
        public string GetMySQLTableIndexProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySQLTableIndexProp method calling.");
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    using (MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("select TABLE_NAME,COLUMN_NAME, INDEX_NAME,NON_UNIQUE, INDEX_TYPE,SEQ_IN_INDEX,COLLATION,CARDINALITY,SUB_PART,PACKED,NULLABLE,COMMENT,INDEX_COMMENT from INFORMATION_SCHEMA.STATISTICS where table_name=@tableName and index_schema =@databaseName;", con))
                    {
                        // Both filters must match, so the same table name in another schema is
                        // excluded. A null TableName or DatabaseName becomes an empty string and
                        // yields no rows.
                        myCommand.Parameters.AddWithValue("@tableName", dataValue.TableName ?? string.Empty);
                        myCommand.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        con.Open();
                        MySql.Data.MySqlClient.MySqlDataReader myReader = myCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetMySQLTableIndexProp", "", "Database", false, true);
                    }
                    con.Dispose();
                }
            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            // This runs after success and after failure alike, because the catch does not rethrow.
            _logger.Debug("AppDataService.GetMySQLTableIndexProp method called.");
            return response;
        }
        #region Data Redaction
        /// <summary>
        /// Rewrites JSON null values as the string "NULL" so the grid shows them as text. For
        /// example, {"COMMENT":null} becomes {"COMMENT":"NULL"}. Only the exact sequence ":null"
        /// with no space after the colon is replaced, and a null argument throws.
        /// </summary>
        public string AddNullToString(string rowname)
        {
            rowname = rowname.Replace(":null",":\"NULL\"");
            return rowname;
        }
        #endregion
        #region RoutineSchema

        /// <summary>
        /// Builds routine-property grid rows. With Table_Name and SchemaEntity set, every listed
        /// entry is fetched, and each result row comes back as its own JSON string. Otherwise the
        /// single routine named on the request is fetched and returned as one JSON array string.
        /// </summary>
        public List<string> GetRoutineSchemaGridData(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetRoutineSchemaGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
            List<string> tableSchemaGridDataList1 = new List<string>();
 
            string x = string.Empty;

            IEnumerable<DomainModelObj.SchemaRoutineEntity> IndexValueData = Enumerable.Empty<DomainModelObj.SchemaRoutineEntity>();
            IEnumerable<DomainModelObj.SchemaRoutineEntity> JSValue = Enumerable.Empty<DomainModelObj.SchemaRoutineEntity>();
            string GetRowName = string.Empty;
            // Both arrays must be non-null to take the multi-entry path. An empty SchemaEntity
            // still takes this path; it only skips GetSelectedRoutineData.
            if (request.Table_Name != null && request.SchemaEntity != null)
            {

                if (request.SchemaEntity.Length > 0)
                {
                    IndexValueData = GetSelectedRoutineData(request.SchemaEntity);
                    x = JsonConvert.SerializeObject(IndexValueData);
                }
                string GetMySQLRoutineSchPropValue = string.Empty;

                // The loop overwrites TableName and ViewName on the request it was given, so the
                // caller's object is left holding the last entry's names.
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    // The request is replaced by the result of CheckServiceIdServiceName before
                    // DataBaseType is read, so the dispatch below sees the value that call
                    // returns.
                    request = CheckServiceIdServiceName(request);

                    // Matches are exact and case-sensitive, such as "MySQL", "Postgre" and
                    // "IBMDB2". An entry whose type matches none of the branches adds no fragment.
                    if (request.DataBaseType == "MySQL")
                    {
                        GetMySQLRoutineSchPropValue = GetMySQLRoutineSchProp(request);
                        // GetTempRowName turns the fetched array into bare comma-separated
                        // objects, so fragments from several entries can be joined into one array.
                        // A failed fetch stays "Error" because it has no brackets and no ":null".
                        tableSchemaGridDataList.Add(GetTempRowName(GetMySQLRoutineSchPropValue));

                    }

                    if (request.DataBaseType == "Oracle")
                    {
                        GetMySQLRoutineSchPropValue = GetOracleRoutineSchProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetMySQLRoutineSchPropValue));
                    }
                   
                    if (request.DataBaseType == "SQLServer")
                    {
                        GetMySQLRoutineSchPropValue = GetSQLRoutineSchProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetMySQLRoutineSchPropValue));
                    }

                    if (request.DataBaseType == "Postgre")
                    {
                        GetMySQLRoutineSchPropValue = GetPostGreRputineSchProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetMySQLRoutineSchPropValue));
                    }

                    if (request.DataBaseType == "IBMDB2")
                    {
                        GetMySQLRoutineSchPropValue = GetDB2RoutineSchProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetMySQLRoutineSchPropValue));
                    }
                }

                // The per-routine fragments are joined back into one JSON array and deserialized.
                // An "Error" fragment from a failed query is not JSON, so the answer is then
                // "Error", as for a single routine.
                if (tableSchemaGridDataList.Contains("Error"))
                {
                    return new List<string> { "Error" };
                }
                string JoinStringValue = JoinString(tableSchemaGridDataList);
                JSValue = JsonConvert.DeserializeObject<IEnumerable<DomainModelObj.SchemaRoutineEntity>>(JoinStringValue);

                // Each deserialized routine row is serialized again on its own. For example, two
                // entries that return one row and two rows give three strings in the result, in
                // fetch order.
                foreach (DomainModelObj.SchemaRoutineEntity valueString in JSValue)
                {
                    string rowData = String.Empty;
                    int duplicateData = 0;

                    foreach (DomainModelObj.SchemaRoutineEntity row in IndexValueData)
                    {
                    }

                    
                    if (duplicateData == 1)
                    {
                        tableSchemaGridDataList1.Add(rowData);
                    }
                    else
                    {
                        tableSchemaGridDataList1.Add(JsonConvert.SerializeObject(valueString));
                    }
                }
            }
            else
            {
                // This path returns the Database variant's list, which has at most one element:
                // the full JSON array for the request's own ViewName, not one string per row.
                tableSchemaGridDataList1 = GetRoutineSchemaGridDataDatabase(request);

            }

            _logger.Debug("AppDataService.GetRoutineSchemaGridData method called.");
            return tableSchemaGridDataList1;
        }


        /// <summary>
        /// Fetches routine properties for the routine already named on the request. The result is a
        /// list with at most one element, because DataBaseType can equal only one of the tested
        /// strings. An unknown type gives an empty list.
        /// </summary>
        public List<string> GetRoutineSchemaGridDataDatabase(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetRoutineSchemaGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
          
            string GetMySQLRoutineSchPropValue = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "MySQL")
            {
                GetMySQLRoutineSchPropValue = GetMySQLRoutineSchProp(request);
                // Nulls are rewritten but the outer brackets are kept, so the element is a
                // complete JSON array or the fetcher's failure string.
                string response = AddNullToString(GetMySQLRoutineSchPropValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "Oracle")
            {
                GetMySQLRoutineSchPropValue = GetOracleRoutineSchProp(request);
                string response = AddNullToString(GetMySQLRoutineSchPropValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "SQLServer")
            {
                GetMySQLRoutineSchPropValue = GetSQLRoutineSchProp(request);
                string response = AddNullToString(GetMySQLRoutineSchPropValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "Postgre")
            {
                GetMySQLRoutineSchPropValue = GetPostGreRputineSchProp(request);
                string response = AddNullToString(GetMySQLRoutineSchPropValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "IBMDB2")
            {
                GetMySQLRoutineSchPropValue = GetDB2RoutineSchProp(request);
                string response = AddNullToString(GetMySQLRoutineSchPropValue);
                tableSchemaGridDataList.Add(response);
            }

            _logger.Debug("AppDataService.GetRoutineSchemaGridData method called.");
            return tableSchemaGridDataList;
        }
        /// <summary>
        /// Reads the DB2 catalog row for a routine from SYSIBM.SYSROUTINES through OLE DB, matching
        /// ROUTINENAME to ViewName. Failures return "Error".
        /// </summary>
        public string GetDB2RoutineSchProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";

            DataTable dt = new DataTable();
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using OleDbConnection conn = new OleDbConnection(connectionString);
                conn.Open();

                using (OleDbCommand myCommand = new OleDbCommand("select RoutineType,Parameter_Style,Sql_Data_Access,NewSavePointLevel,Parallel,Deterministic,Parm_Signature,Return_Type,Origin,Function_Type,Parm_Count,External_Action,Fenced,Null_Call,Cast_Function,Assign_Function,Scratchpad,Final_Call,Language,Implementation,SourceSpecific,SourceSchema,Ios_Per_Invoc,Insts_Per_Invoc,Ios_Per_Argbyte,Insts_Per_Argbyte,Percent_Argbytes,Initial_Ios,Initial_Insts,Internal_Prec1,Internal_Prec2,Remarks,Internal_Desc,DBInfo,Result_cols,Text,Cardinality,MethodImplemented,MethoDeffect,Func_Path,Type_Preserving,With_Func_Access, Selectivity,Overridden_MethodId,Subject_TypeSchema,Subject_TypeName,Qualifier,Scratchpad_Length,Lib_Id,Spec_Reg,Federated,AlteredTs,SourceRoutineId,Subject_TypeId,ThreadSafe,Result_Sets,Program_Type,Valid,Text_Body_Offset,Commit_On_Return,NameSpace,MethodProperty,Execution_Control,Debug_Mode,CodePage,Encoding_Scheme,Last_Regen_Time,InheritLockRequest,DefinerType,CollationId,CollationId_OrderBy,RoutineModuleId,Published,Autonomous,Dialect,Secure,StringUnits,EnvId from " +
    " SYSIBM.SYSROUTINES where routinename = ?;", conn))
                {
                    // OLE DB binds parameters by position, so the "?" name is only a label and
                    // this single value fills the one placeholder. DB2 stores ordinary unquoted
                    // names in upper case, so the match is exact.
                    myCommand.Parameters.AddWithValue("?", dataValue.ViewName ?? string.Empty);
                    OleDbDataReader myReader = myCommand.ExecuteReader();
                    // Postgres and Oracle pass the same "ROUTINE_NAME" and true, false arguments,
                    // while the MySQL and SQL Server fetchers pass an empty string with false,
                    // true.
                    response = GetRowNameInJsonString(dataValue, dt, myReader, "GetDB2RoutineSchProp", "ROUTINE_NAME", "Database", true, false);
                }
                conn.Close();
            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            return response;
        }
        /// <summary>
        /// Returns the parameter list of a PostgreSQL routine, not the routine row itself, so a
        /// routine without parameters yields no rows. Failures return "Error".
        /// </summary>
        public string GetPostGreRputineSchProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreRputineSchProp method calling.");
                string connectionString = _commonService.GetConnectionString(dataValue);
                using NpgsqlConnection conn = new NpgsqlConnection(connectionString);
                conn.Open();
                // The inner select is a scalar subquery. If the name matches more than one
                // routine, for example overloads or routines in several schemas, PostgreSQL raises
                // an error that the catch turns into "Error". If it matches none, the outer query
                // returns no rows.
                using (NpgsqlCommand myCommand = new NpgsqlCommand("select parameter_name,data_type,parameter_mode,ordinal_position,character_maximum_length,character_octet_length,numeric_precision,numeric_scale,datetime_precision,character_set_name,collation_name,collation_catalog,collation_schema,character_set_catalog,character_set_schema,interval_type,interval_precision,udt_catalog,udt_schema,udt_name,dtd_identifier,Is_Result,As_Locator,Numeric_Precision_Radix,Scope_Catalog,Scope_Schema,Scope_Name,Maximum_Cardinality,Parameter_Default from information_schema.parameters where specific_name = (select specific_name from information_schema.routines where routine_name = @viewName);", conn))
                {
                    myCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                    NpgsqlDataReader myReader = myCommand.ExecuteReader();
                    response = GetRowNameInJsonString(dataValue, dt, myReader, "GetPostGreRputineSchProp", "ROUTINE_NAME", "Database", true, false);
                }
                conn.Close();
            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            return response;
        }
        /// <summary>
        /// Reads procedure and function attributes from SYS.ALL_PROCEDURES for objects whose
        /// OBJECT_NAME equals ViewName. Only objects the connected user can see are listed. A
        /// package can add several rows, one per subprogram or overload.
        /// </summary>
        public string GetOracleRoutineSchProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(connectionString))
                {
                    using (Oracle.ManagedDataAccess.Client.OracleCommand myCommand = new Oracle.ManagedDataAccess.Client.OracleCommand("select Owner,OverLoad,Object_Type,Aggregate,Pipelined,ImplTypeOwner,ImplTypeName,Parallel,Interface,Deterministic,AuthId,Result_Cache,Origin_Con_Id,Polymorphic,Sql_Macro,Blockchain,Blockchain_Mandatory_Votes from SYS.ALL_PROCEDURES where object_name = :viewName", con))
                    {
                        // The parameter is named without the colon used in the SQL text. With a
                        // single bind variable, the order and name of binding give the same
                        // result.
                        myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        con.Open();
                        Oracle.ManagedDataAccess.Client.OracleDataReader myReader = myCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetOracleRoutineSchProp", "ROUTINE_NAME", "Database", true, false);
                        con.Close();
                    }
                }

            }
            catch (Exception exp)
            {
                // Here the caught exception's message text becomes the response.
                response = exp.Message;
            }
            return response;
        }
        /// <summary>
        /// Reads one routine's row from INFORMATION_SCHEMA.ROUTINES in the named SQL Server
        /// database, matching SPECIFIC_NAME to ViewName. Failures return "Error".
        /// </summary>
        public string GetSQLRoutineSchProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                DataTable dataTable = new DataTable();
                _logger.Debug("AppDataService.GetSQLRoutineSchProp method calling.");
                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();
                    // The database is switched with a bracket-quoted USE, as in GetSQLIndexProp.
                    // ROUTINE_DEFINITION in this view holds at most the first 4000 characters of
                    // the body.
                    using (SqlCommand sqlCommand = new SqlCommand("use " + QuoteSqlServerName(dataValue.DatabaseName) + "; select ROUTINE_NAME, ROUTINE_CATALOG, ROUTINE_TYPE, ROUTINE_BODY, ROUTINE_DEFINITION, EXTERNAL_NAME, EXTERNAL_LANGUAGE, PARAMETER_STYLE, IS_DETERMINISTIC, SQL_DATA_ACCESS, SQL_PATH, IS_NULL_CALL, SCHEMA_LEVEL_ROUTINE, MAX_DYNAMIC_RESULT_SETS, IS_USER_DEFINED_CAST, IS_IMPLICITLY_INVOCABLE, MODULE_CATALOG, MODULE_SCHEMA, MODULE_NAME, UDT_CATALOG, UDT_SCHEMA, UDT_NAME, DATA_TYPE, DTD_IDENTIFIER from INFORMATION_SCHEMA.ROUTINES where SPECIFIC_NAME = @viewName;", conn))
                    {
                        sqlCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        SqlDataReader myReader = sqlCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetSQLRoutineSchProp", "", "Database", false,true);
                    }
                }
            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            return response;

        }
        /// <summary>
        /// Reads one MySQL routine's row from INFORMATION_SCHEMA.ROUTINES, matching both the schema
        /// and the specific name. Failures return "Error".
        /// </summary>
        public string GetMySQLRoutineSchProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)

        {
            _logger.Debug("AppDataService.GetMySQLRoutineSchProp method calling.");
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
           
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    using (MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("SELECT ROUTINE_NAME," +
                        "ROUTINE_DEFINITION,ROUTINE_TYPE,ROUTINE_SCHEMA,ROUTINE_CATALOG, ROUTINE_BODY, PARAMETER_STYLE, IS_DETERMINISTIC, SQL_DATA_ACCESS, " +
                        "SECURITY_TYPE, SQL_MODE, ROUTINE_COMMENT, DEFINER, CHARACTER_SET_CLIENT, COLLATION_CONNECTION," +
                        "DATABASE_COLLATION, EXTERNAL_NAME, EXTERNAL_LANGUAGE, SQL_PATH FROM INFORMATION_SCHEMA.ROUTINES" +
                        " where routine_Schema = @databaseName and specific_name = @viewName ;", con))


                    {
                        // DatabaseName limits the search to one schema, because routines with the
                        // same name can exist in other schemas. Null values become empty strings
                        // and match nothing.
                        myCommand.Parameters.AddWithValue("@databaseName", dataValue.DatabaseName ?? string.Empty);
                        myCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        con.Open();
                        MySql.Data.MySqlClient.MySqlDataReader myReader = myCommand.ExecuteReader();
                        dt.Clear(); dt.Rows.Clear(); dt.Columns.Clear();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetMySQLRoutineSchProp", "", "Database", false, true);
                    }
                    con.Dispose();
                }

            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            _logger.Debug("AppDataService.GetMySQLRoutineSchProp method called.");
            return response;
        }

        #endregion
        #region PrivilegeSchema/Column
        /// <summary>
        /// Builds column-privilege grid rows for SQL Server, Oracle and MySQL. It follows the same
        /// two paths as GetRoutineSchemaGridData: one JSON string per privilege row across all
        /// Table_Name entries, or the Database variant's single-array list.
        /// </summary>
        public List<string> GetPreColGridData(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetPreColGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
            List<string> tableSchemaGridDataList1 = new List<string>();
            string x = string.Empty;
            IEnumerable<DomainModelObj.SchemaPriviledgeEntity> IndexValueData = Enumerable.Empty<DomainModelObj.SchemaPriviledgeEntity>();
            IEnumerable<DomainModelObj.SchemaPriviledgeEntity> JSValue = Enumerable.Empty<DomainModelObj.SchemaPriviledgeEntity>();
            string GetRowName = string.Empty;
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    IndexValueData = GetSelectedPreData(request.SchemaEntity);
                    x = JsonConvert.SerializeObject(IndexValueData);
                }

                string GetTablGridDataValue = string.Empty;

                // As in the routine path, each entry overwrites TableName and ViewName on the
                // shared request before CheckServiceIdServiceName is called.
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    request = CheckServiceIdServiceName(request);

                    // Only these three engine names produce fragments here. Any other DataBaseType
                    // contributes nothing for the entry.
                    if (request.DataBaseType == "SQLServer")
                    {
                        GetTablGridDataValue = GetSQLPreColProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }

                    if (request.DataBaseType == "Oracle")
                    {
                        GetTablGridDataValue = GetOraclePreCol(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }

                    if (request.DataBaseType == "MySQL")
                    {
                        GetTablGridDataValue = GetMySqlColTab(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }
                }

                // The fragments are joined into one array and read as SchemaPriviledgeEntity
                // items. Each item is then serialized back into its own string below.
                string JoinStringValue = JoinString(tableSchemaGridDataList);
                JSValue = JsonConvert.DeserializeObject<IEnumerable<DomainModelObj.SchemaPriviledgeEntity>>(JoinStringValue);

                foreach (DomainModelObj.SchemaPriviledgeEntity valueString in JSValue)
                {
                    string rowData = String.Empty;
                    int duplicateData = 0;

                    foreach (DomainModelObj.SchemaPriviledgeEntity row in IndexValueData)
                    {
                    }


                    if (duplicateData == 1)
                    {
                        tableSchemaGridDataList1.Add(rowData);
                    }
                    else
                    {
                        tableSchemaGridDataList1.Add(JsonConvert.SerializeObject(valueString));
                    }
                }

            }
            else
            {
                // Without Table_Name or SchemaEntity, the privileges for the request's own
                // ViewName are fetched once and returned as a single array string.
                tableSchemaGridDataList1 = GetPreColGridDataDatabase(request);
            }

            _logger.Debug("AppDataService.GetPreTabGridData method called.");
            return tableSchemaGridDataList1;
        }
        /// <summary>
        /// Fetches column privileges for the request's own names. It returns at most one string:
        /// the whole array with nulls rewritten to "NULL", or an empty list for an engine not
        /// listed here.
        /// </summary>
        public List<string> GetPreColGridDataDatabase(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetPreColGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
            string GetTablGridDataValue = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "SQLServer")
            {
                GetTablGridDataValue = GetSQLPreColProp(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "Oracle")
            {
                GetTablGridDataValue = GetOraclePreCol(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "MySQL")
            {
                GetTablGridDataValue = GetMySqlColTab(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }
 

            _logger.Debug("AppDataService.GetPreTabGridData method called.");
            return tableSchemaGridDataList;
        }
        /// <summary>
        /// Lists MySQL column-level grants held by the grantee named in ViewName. Failures return
        /// "Error".
        /// </summary>
        public string GetMySqlColTab(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySqlColTab method calling.");
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    // MySQL stores GRANTEE in the form 'user'@'host', including the quotes, so
                    // ViewName has to be given in that exact form to match.
                    using (MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("select * from INFORMATION_SCHEMA.COLUMN_PRIVILEGES where GRANTEE = @viewName;", con))
                    {
                        myCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        con.Open();
                        MySql.Data.MySqlClient.MySqlDataReader myReader = myCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetMySqlColTab", "", "Database", false, true);
                    }
                    con.Dispose();
                }

            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            _logger.Debug("AppDataService.GetMySqlPreTab method called.");
            return response;
        }

        /// <summary>
        /// Lists Oracle column privileges from SYS.COLUMN_PRIVILEGES where the owner equals
        /// ViewName. Failures return "Error".
        /// </summary>
        public string GetOraclePreCol(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(connectionString))
                {
                    using (Oracle.ManagedDataAccess.Client.OracleCommand myCommand = new Oracle.ManagedDataAccess.Client.OracleCommand("select * from SYS.COLUMN_PRIVILEGES where Owner =:viewName", con))
                    {
                        // The owner name is compared exactly. Oracle keeps unquoted names in upper
                        // case, so a lower-case value matches no rows.
                        myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("viewName", dataValue.ViewName ?? string.Empty));
                        con.Open();
                        Oracle.ManagedDataAccess.Client.OracleDataReader myReader = myCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetOraclePreCol", "", "Database", false, true);
                        con.Close();
                    }
                }

            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            return response;
        }

        /// <summary>
        /// Lists SQL Server column privileges in the named database for the grantee given in
        /// ViewName.
        /// </summary>
        public string GetSQLPreColProp(DomainModelObj.ConnectionAllFormDataInformation dataValue)

        {
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();

            try
            {
                DataTable dataTable = new DataTable();
                _logger.Debug("AppDataService.GetSQLPreTabProp method calling.");
                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();
                    // The USE prefix makes INFORMATION_SCHEMA refer to the chosen database rather
                    // than the login's default database.
                    using (SqlCommand sqlCommand = new SqlCommand("use " + QuoteSqlServerName(dataValue.DatabaseName) + "; select * from INFORMATION_SCHEMA.COLUMN_PRIVILEGES" +
                        " where GRANTEE = @viewName;", conn))
                    {
                        sqlCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        SqlDataReader myReader = sqlCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetSQLPreColProp", "", "Database", false, true);
                    }
                    conn.Close();
                }

            }
            catch (Exception exp)
            {
                // The exception's message is returned as the response text.
                response = exp.Message;
            }
            return response;
        }
        #endregion
        #region PrivilegeTable
        /// <summary>
        /// Builds table-privilege grid rows. It uses the same two paths as GetPreColGridData and
        /// adds SnowflakeDB through GetSnowflakePreTabProp; SQL Server, Oracle and MySQL use their
        /// table-privilege fetchers.
        /// </summary>
        public List<string> GetPreTabGridData(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetPreTabGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
            List<string> tableSchemaGridDataList1 = new List<string>();
            string x = string.Empty;
            IEnumerable<DomainModelObj.SchemaPriviledgeEntity> IndexValueData = Enumerable.Empty<DomainModelObj.SchemaPriviledgeEntity>();
            IEnumerable<DomainModelObj.SchemaPriviledgeEntity> JSValue = Enumerable.Empty<DomainModelObj.SchemaPriviledgeEntity>();
            string GetRowName = string.Empty;
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    IndexValueData = GetSelectedPreData(request.SchemaEntity);
                    x = JsonConvert.SerializeObject(IndexValueData);
                }

                string GetTablGridDataValue = string.Empty;

                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    request = CheckServiceIdServiceName(request);

                    if (request.DataBaseType == "SQLServer")
                    {
                        GetTablGridDataValue = GetSQLPreTabProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }

                    // SnowflakeDB is handled only in the table-privilege paths, not in the
                    // column-privilege or routine paths.
                    if (request.DataBaseType == "SnowflakeDB")
                    {
                        GetTablGridDataValue = GetSnowflakePreTabProp(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }

                    if (request.DataBaseType == "Oracle")
                    {
                        GetTablGridDataValue = GetOraclePreTab(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }

                    if (request.DataBaseType == "MySQL")
                    {
                        GetTablGridDataValue = GetMySqlPreTab(request);
                        tableSchemaGridDataList.Add(GetTempRowName(GetTablGridDataValue));
                    }
                }

                // The joined fragments from every entry are deserialized in one step, so every
                // fragment must be valid JSON objects for the call to succeed.
                string JoinStringValue = JoinString(tableSchemaGridDataList);
                JSValue = JsonConvert.DeserializeObject<IEnumerable<DomainModelObj.SchemaPriviledgeEntity>>(JoinStringValue);

                foreach (DomainModelObj.SchemaPriviledgeEntity valueString in JSValue)
                {
                    string rowData = String.Empty;
                    int duplicateData = 0;

                    foreach (DomainModelObj.SchemaPriviledgeEntity row in IndexValueData)
                    {
                    }


                    if (duplicateData == 1)
                    {
                        tableSchemaGridDataList1.Add(rowData);
                    }
                    else
                    {
                        tableSchemaGridDataList1.Add(JsonConvert.SerializeObject(valueString));
                    }
                }

            }
            else
            {
                // Without Table_Name or SchemaEntity, the single fetch for the request's own names
                // is returned as one array string.
                tableSchemaGridDataList1 = GetPreTabGridDataDatabase(request);

            }

            _logger.Debug("AppDataService.GetPreTabGridData method called.");
            return tableSchemaGridDataList1;
        }
        /// <summary>
        /// Prepares one fetched JSON array for joining. It rewrites nulls, then removes the
        /// surrounding brackets. For example, [{"A":null},{"A":1}] becomes {"A":"NULL"},{"A":1},
        /// and an empty array [] becomes an empty string.
        /// </summary>
        private String GetTempRowName(String rowName)
        {
            String Databasename = AddNullToString(rowName);
            // TrimStart and TrimEnd remove every leading '[' and every trailing ']', not just one
            // of each. Here the brackets are the array's own delimiters, because the objects
            // inside begin with '{' and end with '}'.
            Databasename = Databasename.TrimStart(new char[] { '[' });
            Databasename = Databasename.TrimEnd(new char[] {']'});
             return Databasename;
        }
        /// <summary>
        /// Fetches table privileges for the request's own names and returns at most one string.
        /// That string is the full array with nulls rewritten, or an empty list for an engine not
        /// listed.
        /// </summary>
        public List<string> GetPreTabGridDataDatabase(DomainModelObj.ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetPreTabGridData method calling.");
            List<string> tableSchemaGridDataList = new List<string>();
            string GetTablGridDataValue = string.Empty;
            request = CheckServiceIdServiceName(request);
            if (request.DataBaseType == "SQLServer")
            {
                GetTablGridDataValue = GetSQLPreTabProp(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "SnowflakeDB")
            {
                GetTablGridDataValue = GetSnowflakePreTabProp(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "Oracle")
            {
                GetTablGridDataValue = GetOraclePreTab(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            if (request.DataBaseType == "MySQL")
            {
                GetTablGridDataValue = GetMySqlPreTab(request);
                string response = AddNullToString(GetTablGridDataValue);
                tableSchemaGridDataList.Add(response);
            }

            _logger.Debug("AppDataService.GetPreTabGridData method called.");
            return tableSchemaGridDataList;
        }

        /// <summary>
        /// Lists MySQL table-level grants from INFORMATION_SCHEMA.TABLE_PRIVILEGES for the grantee
        /// given in ViewName. Failures return "Error".
        /// </summary>
        public string GetMySqlPreTab(DomainModelObj.ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySqlPreTab method calling.");
            string response = string.Empty;
            string errorResponse = "Error";
            DataTable dt = new DataTable();
            
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                using (MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection(connectionString))
                {
                    // As with column privileges, GRANTEE values look like 'user'@'host', so
                    // ViewName must use that quoted form to return any rows.
                    using (MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("select * from INFORMATION_SCHEMA.TABLE_PRIVILEGES where GRANTEE=@viewName;", con))
                    {
                        myCommand.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? string.Empty);
                        con.Open();
                        MySql.Data.MySqlClient.MySqlDataReader myReader = myCommand.ExecuteReader();
                        response = GetRowNameInJsonString(dataValue, dt, myReader, "GetMySqlPreTab", "", "Database", false, true);
                    }
                    con.Dispose();
                }

            }
            catch (Exception exp)
            {
                response = errorResponse;
            }
            _logger.Debug("AppDataService.GetMySqlPreTab method called.");
            return response;
        }
        #endregion
        #endregion

        /// <summary>
        /// Makes a database name usable inside a USE statement, where a parameter cannot be used.
        /// It wraps the name in square brackets and doubles any ']' inside it. For example, my]db
        /// becomes [my]]db], and null becomes [].
        /// </summary>
        private static string QuoteSqlServerName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
    }
}
