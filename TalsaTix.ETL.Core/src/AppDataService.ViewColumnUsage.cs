/*
 * Reads the base tables and columns behind database views on MySQL, Oracle, SQL Server, PostgreSQL
 * or IBM DB2, and returns them as JSON strings. GetViewGridDataColumn runs one query per requested
 * view and merges the results with saved schema rows; without schema input it falls back to
 * GetViewGridDataColumnDatabase. Each per-database method opens its own connection, runs a
 * parameterized query and passes the open reader to GetRownameWithviewRoutineDomainName. That
 * helper loads the rows into a DataTable, adds constant columns and serializes the table. The file
 * also inserts schema entities through the unit of work and turns schema text that contains
 * "properties" and "required" sections into column rows.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// The reader is dynamic, so HasRows, Load and Close are bound at run time, and any
        /// provider's reader can be passed in. It returns the serialized table, or an empty string
        /// if anything inside throws, because the exception is logged and swallowed here. A query
        /// with no rows skips Load, so the table has no columns from the query and holds only the
        /// added ones.
        /// </summary>
        private string GetRownameWithviewRoutineDomainName(ConnectionAllFormDataInformation dataValue, DataTable dt, dynamic dataReader, string methodName, string specialColumn, string ColumnName,bool isLoop = false, bool isSpecificSchema=false)
        {
            string json = string.Empty;
            try
            {
                if (dataReader.HasRows)
                {
                    dt.Load(dataReader);
                }
                // The reader is closed here rather than by the caller, which only disposes the
                // command and connection afterwards.
                dataReader.Close();
                // Callers pass isLoop as true only for PostgreSQL. Its information_schema returns
                // lowercase names such as table_name, and this loop turns them into TABLE_NAME and
                // COLUMN_NAME like the other queries produce.
                if (isLoop)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dt.Columns[i].ColumnName = dt.Columns[i].ColumnName.ToString().ToUpper();
                    }
                }
                if (isSpecificSchema)
                {
                    // A null name becomes an empty string. Every caller here passes
                    // isSpecificSchema as false, so this extra database-name column is never added
                    // on the paths shown.
                    DataColumn columnServiceName = new DataColumn(specialColumn??"", typeof(string));
                    columnServiceName.DefaultValue = dataValue.DatabaseName;
                    dt.Columns.Add(columnServiceName);
                }
                // When a column with a DefaultValue is added to a DataTable, rows that already
                // exist take that value. Every loaded row therefore carries the current view name,
                // for example VIEW_NAME = "V_ORDERS" on each column row of that view.
                DataColumn columnServiceId = new DataColumn(ColumnName??"", typeof(string));
                columnServiceId.DefaultValue = dataValue.ViewName;
                dt.Columns.Add(columnServiceId);
                string _json = string.Empty;
                _json = JsonConvert.SerializeObject(dt);
                json = _json;
            }
            catch (Exception ex)
            {
                // Exceptions go no further than this log line, so the per-database callers see an
                // empty string rather than their own "Error" text for failures that happen here.
                _logger.Debug("AppDataService." + methodName+ " method calling. but Exception Occured. "+ex.Message);
            }
            return json;
        }
        public List<string> GetViewGridDataColumn(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetViewGridData method calling.");//It will Debug if any method Start
            List<string> combinedValues = new List<string>();
            List<string> result = new List<string>(); string dataValue = string.Empty;
            IEnumerable<SchemaViewEntity> dataObject = Enumerable.Empty<SchemaViewEntity>();
            IEnumerable<SchemaViewEntity> combinedObject = Enumerable.Empty<SchemaViewEntity>();
            string _json = string.Empty;
            // The merge path needs both the saved schema rows and the list of views. If either is
            // null, all the work goes to the single-view database method below.
            if (request.SchemaEntity != null && request.Table_Name != null)
            {
                // An empty SchemaEntity leaves dataObject empty, so the merge below finds no
                // replacements and every live row is returned as queried.
                if (request.SchemaEntity.Length != 0)
                {
                    Console.WriteLine(request.SchemaEntity);
                    dataObject = GetSelectedViewData(request.SchemaEntity);
                    dataValue = JsonConvert.SerializeObject(dataObject);
                }
                
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    // The same request object is changed on each pass: TableName and ViewName are
                    // overwritten and the object returned by CheckServiceIdServiceName replaces
                    // it. After the loop, the caller's request holds the values of the last view.
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    request = CheckServiceIdServiceName(request);
                    // These checks are separate ifs on exact strings. A DataBaseType that matches
                    // none of them, such as "postgres", adds nothing for that view, and the result
                    // comes out empty.
                    if (request.DataBaseType == "MySQL")
                    {
                        _json = GetMySQLColumnUsage(request);
                        combinedValues.Add(GetTempRowName(_json));
                    }
                    if (request.DataBaseType == "Oracle")
                    {
                        _json = GetOracleColumnUsage(request);
                        combinedValues.Add(GetTempRowName(_json));
                    }
                    if (request.DataBaseType == "SQLServer")
                    {
                        _json = GetSQLColumnUsage(request);
                        combinedValues.Add(GetTempRowName(_json));
                    }
                    if (request.DataBaseType == "Postgre")
                    {
                        _json = GetPostGreColumnUsage(request);
                        combinedValues.Add(GetTempRowName(_json));
                    }
                    if (request.DataBaseType == "IBMDB2")
                    {
                        _json = GetDB2ColumnUsage(request);
                        combinedValues.Add(GetTempRowName(_json));
                    }
                }
                // The JSON from every view is combined into a single text and read back as
                // SchemaViewEntity objects, so the rows of all views can be merged in one pass.
                string viewData = JoinString(combinedValues);
                combinedObject = JsonConvert.DeserializeObject<IEnumerable<SchemaViewEntity>>(viewData);
                // The output keeps the order and count of the live rows. Each live row is replaced
                // by the first saved row that has the same COLUMN_NAME and whose EntityName equals
                // the live TABLE_NAME. For example, live {TABLE_NAME:"ORDERS", COLUMN_NAME:"ID"}
                // is replaced by saved {EntityName:"ORDERS", COLUMN_NAME:"ID"}. Saved rows that
                // match no live row are left out of the result.
                foreach (var data2 in combinedObject)
                {
                    string modifiedvalue = string.Empty;int value = 0;
                    foreach (var data1 in dataObject)
                    {
                        // Saved rows with a null COLUMN_NAME are never used as replacements, even
                        // when the live COLUMN_NAME is also null.
                        if (data1.COLUMN_NAME != null && data2.COLUMN_NAME == data1.COLUMN_NAME && data2.TABLE_NAME == data1.EntityName)
                        {
                            value = 1;
                            modifiedvalue = JsonConvert.SerializeObject(data1);
                            break;
                        }
                    }
                    if (value == 1)
                    {
                        result.Add(modifiedvalue);
                    }
                    else
                    {
                        result.Add(JsonConvert.SerializeObject(data2));
                    }
                }
            }
            else
            {
                result = GetViewGridDataColumnDatabase(request);
            }
            _logger.Debug("AppDataService.GetViewGridData method called.");//It will Debug if any method Exit
            return result;
        }
        /// <summary>
        /// This works on the request's own TableName and ViewName, with no loop. At most one of the
        /// exact string checks can match, so the returned list has zero or one element.
        /// </summary>
        public List<string> GetViewGridDataColumnDatabase(ConnectionAllFormDataInformation request)
        {
            _logger.Debug("AppDataService.GetViewGridData method calling.");//It will Debug if any method Start
            List<string> combinedValues = new List<string>();
            string _json = string.Empty;
            request= CheckServiceIdServiceName(request);
            if (request.DataBaseType== "MySQL")
            {
                _json = GetMySQLColumnUsage(request);
                string json = AddNullToString(_json);
                combinedValues.Add(json);
            }
            if (request.DataBaseType == "Oracle")
            {
                _json = GetOracleColumnUsage(request);
                string json = AddNullToString(_json);
                combinedValues.Add(json);
            }
            if (request.DataBaseType == "SQLServer")
            {
                _json = GetSQLColumnUsage(request);
                string json = AddNullToString(_json);
                combinedValues.Add(json);
            }
            if (request.DataBaseType == "Postgre")
            {
                _json = GetPostGreColumnUsage(request);
                string json = AddNullToString(_json);
                combinedValues.Add(json);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                _json = GetDB2ColumnUsage(request);
                string json = AddNullToString(_json);
                combinedValues.Add(json);
            }
            _logger.Debug("AppDataService.GetViewGridData method called.");//It will Debug if any method Exit
            return combinedValues;
        }
        /// <summary>
        /// For DB2, the rows are filtered by the view creator, the upper-cased login user name,
        /// rather than by ViewName. All views owned by that user are therefore returned in one
        /// table, each row tagged with the current ViewName.
        /// </summary>
        public string GetDB2ColumnUsage(ConnectionAllFormDataInformation dataValue)
        {
            string json = string.Empty;
            string error = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connString = _commonService.GetConnectionString(dataValue);
                using (OleDbConnection conn = new OleDbConnection(connString))
                {
                    conn.Open();
                    // OLE DB binds parameters by position to the "?" placeholder, so the name
                    // "@creator" plays no part in matching. Username must be non-null, or ToUpper
                    // throws and the method returns "Error".
                    using (OleDbCommand cmdd = new OleDbCommand("SELECT Name as TABLE_NAME,Column_NAME as COLUMN_NAME FROM SYSIBM.SYSVIEWS where CREATOR=?;", conn))
                    {
                        cmdd.Parameters.AddWithValue("@creator", dataValue.Username.ToUpper());
                        OleDbDataReader datareader12 = cmdd.ExecuteReader();
                        // Failures during the connection or the query turn into "Error" in the
                        // catch below. Failures inside the helper come back as an empty string
                        // instead.
                        json = GetRownameWithviewRoutineDomainName(dataValue, dt, datareader12, "GetDB2ColumnUsage", "", "VIEW_NAME",false,false);
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                json = error;
            }
            return json;
        }
        /// <summary>
        /// For PostgreSQL, information_schema.view_column_usage lists the base-table columns used
        /// by the named view. Its lowercase column names are why isLoop is true in the helper call.
        /// </summary>
        public string GetPostGreColumnUsage(ConnectionAllFormDataInformation dataValue)
        {
            string json = string.Empty;
            string error = "Error";
            DataTable dt = new DataTable();
            try
            {
                _logger.Debug("AppDataService.GetPostGreColumnUsage method calling.");//It will Debug if any method Start
                string connString = _commonService.GetConnectionString(dataValue);
                using (NpgsqlConnection conn = new NpgsqlConnection(connString))
                {
                    conn.Open();
                    using (NpgsqlCommand _cmd = new NpgsqlCommand("select table_name, column_name from information_schema.view_column_usage where view_name = @viewName;", conn))
                    {
                        // Npgsql matches the name "viewName" to the @viewName placeholder. A null
                        // ViewName is sent as an empty string, which matches no view, so the
                        // helper serializes a table with no query rows.
                        _cmd.Parameters.AddWithValue("viewName", dataValue.ViewName ?? "");
                        NpgsqlDataReader _rdr = _cmd.ExecuteReader();
                        json = GetRownameWithviewRoutineDomainName(dataValue, dt, _rdr, "GetPostGreColumnUsage", "", "VIEW_NAME",true,false);
                    }
                }
            }
            catch (Exception ex)
            {
                json=error;
            }
            return json;
        }
        /// <summary>
        /// For SQL Server, INFORMATION_SCHEMA.VIEW_COLUMN_USAGE is read in the database named by
        /// DatabaseName. DISTINCT leaves one row per table and column pair even when the view uses
        /// that column more than once.
        /// </summary>
        public string GetSQLColumnUsage(ConnectionAllFormDataInformation dataValue)
        {
            string json = string.Empty; string error = "Error";
            DataTable dt = new DataTable();
            try
            {
                DataTable dtTableSchema = new DataTable();
                _logger.Debug("AppDataService.GetSQLColumnUsage method calling.");//It will Debug if any method Start
                using (SqlConnection conn = new SqlConnection())
                {
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();
                    // INFORMATION_SCHEMA views cover only the current database, so the connection
                    // must be switched to DatabaseName before the query runs. An unknown name
                    // throws, and the method returns "Error".
                    conn.ChangeDatabase(dataValue.DatabaseName);
                    using (SqlCommand cmd = new SqlCommand("select distinct TABLE_NAME,Column_NAME as COLUMN_NAME from INFORMATION_SCHEMA.VIEW_COLUMN_USAGE where VIEW_NAME = @viewName;", conn))
                    {
                        cmd.Parameters.AddWithValue("@viewName", dataValue.ViewName ?? "");
                        SqlDataReader datareader = cmd.ExecuteReader();
                        json = GetRownameWithviewRoutineDomainName(dataValue, dt, datareader, "GetSQLColumnUsage", "", "VIEW_NAME",false,false);
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                json=error;
            }
            return json;
        }
        /// <summary>
        /// In Oracle, ALL_TAB_COLUMNS also describes view columns. Filtering table_name by the view
        /// name therefore lists the view's own columns, and TABLE_NAME holds the view name rather
        /// than a base table.
        /// </summary>
        public string GetOracleColumnUsage(ConnectionAllFormDataInformation dataValue)
        {
            string json = string.Empty; string error = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connString = _commonService.GetConnectionString(dataValue);
                using (OracleConnection conn1 = new OracleConnection(connString))
                {
                    using (OracleCommand cmd = new OracleCommand("select table_name as TABLE_NAME,column_name as COLUMN_NAME from ALL_TAB_COLUMNS where table_name = :viewName", conn1))
                    {
                        // The parameter is bound by name to :viewName. Oracle keeps unquoted names
                        // in upper case, so the comparison is exact and a lowercase view name
                        // finds no rows.
                        cmd.Parameters.Add(new OracleParameter("viewName", dataValue.ViewName ?? ""));
                        conn1.Open();
                        OracleDataReader datareader1 = cmd.ExecuteReader();
                        json = GetRownameWithviewRoutineDomainName(dataValue, dt, datareader1, "GetOracleColumnUsage", "", "VIEW_NAME",false,false);
                        conn1.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                json = error;
            }
            return json;
        }
        /// <summary>
        /// For MySQL, INFORMATION_SCHEMA.COLUMNS is filtered by TableName within the schema named
        /// DatabaseName, so the result lists that table's columns rather than base-table usage
        /// looked up by ViewName.
        /// </summary>
        public string GetMySQLColumnUsage(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetMySQLColumnUsage method calling.");//It will Debug if any method Start
            string json = string.Empty;string error = "Error";
            DataTable dt = new DataTable();
            try
            {
                string connString = _commonService.GetConnectionString(dataValue);
                using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(connString))
                {
                    using (MySql.Data.MySqlClient.MySqlCommand cmdd = new MySql.Data.MySqlClient.MySqlCommand("select TABLE_NAME,Column_NAME as COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where table_name=@tableName and table_schema =@schemaName;", conn))
                    {
                        cmdd.Parameters.AddWithValue("@tableName", dataValue.TableName ?? "");
                        cmdd.Parameters.AddWithValue("@schemaName", dataValue.DatabaseName ?? "");
                        conn.Open();
                        MySql.Data.MySqlClient.MySqlDataReader datareader12 = cmdd.ExecuteReader();
                        json = GetRownameWithviewRoutineDomainName(dataValue, dt, datareader12, "GetMySQLColumnUsage", "", "VIEW_NAME",false,false);
                    }
                    conn.Dispose();
                }
            }
            catch
            {
                json = error;
            }
            _logger.Debug("AppDataService.GetMySQLColumnUsage method called.");//It will Debug if any method Exit
            return json;
        }
        /// <summary>
        /// Maps the form's TableId to SchemaDetailsId and returns whatever entity the repository
        /// Insert returns.
        /// </summary>
        private ETL_schematable SaveNewSchemaDetail(schemaValidationFormDetails request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaDetail method calling.");//It will Debug if any method Start
            var schemaTable = new ETL_schematable()
            {
                SchemaDetailsId = request.TableId,
                TableName = request.TableName
            };
            schemaTable = _unitOfWork.GetRepository<ETL_schematable>().Insert(schemaTable);
            _logger.Debug("AppDataService.SaveNewSchemaDetail method called.");//It will Debug if any method Exit
            return schemaTable;
        }
        /// <summary>
        /// The form sends each column attribute as one delimited string, and the k-th entry of each
        /// belongs to the k-th column name. Constraints are split on '/' rather than ','. Every
        /// list must have at least as many entries as ColumnName, and none may be null once
        /// ColumnName is set. Otherwise indexing or Split throws, because there is no catch here.
        /// </summary>
        private ETL_schematabledetail SaveNewSchemaTableDetail(schemaValidationFormDetails request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaTableDetail method calling.");//It will Debug if any method Start
            var schemaTable = new ETL_schematabledetail();
            if (request.ColumnName != null)
            {
                 string[] arrColumnName = request.ColumnName.Split(',');
                 string[] arrOriginalColumnName = request.OriginalColumnName.Split(',');
                 string[] arrLength = request.Length.Split(',');
                 string[] arrIsNull = request.IsNull.Split(',');
                 string[] arrConstraints= request.Constraints.Split('/');
                 string[] arrDataType = request.DataType.Split(',');
                 string[] arrpropHie= request.PropHie.Split(',');
                // Each column becomes its own inserted ETL_schematabledetail. Only the last
                // inserted entity is returned, or an empty new entity when ColumnName is null.
                for (int k = 0; k < arrColumnName.Length; k++)
                {
                    if (arrColumnName[k] != null)
                    {
                        schemaTable = new ETL_schematabledetail()
                        {
                            ColumnName = arrColumnName[k],
                            OriginalColumnName = arrOriginalColumnName[k],
                            DataType = arrDataType[k],
                            Length = arrLength[k],
                            Nullable = arrIsNull[k],
                            Constraint = arrConstraints[k],
                            PropHie = arrpropHie[k]
                        };
                        schemaTable = _unitOfWork.GetRepository<ETL_schematabledetail>().Insert(schemaTable);
                    }
                }
            }
            _logger.Debug("AppDataService.SaveNewSchemaTableDetail method called.");//It will Debug if any method Exit
            return schemaTable;
        }
        /// <summary>
        /// Works on the schema text by splitting strings, with no full JSON parse. There is no try
        /// block, so text that does not have the expected layout throws to the caller.
        /// </summary>
        public List<string> validateMongoData(List<string> directories, string Table)
        {
            List<string> finalColumnValue = new List<string>(); List<string> mergeColumnValue = new List<string>(); List<string> finalRequiredValue = new List<string>();
            directories.ForEach(y =>
            {
                // Piece 0 is the text before the first "properties" and is where "required" is
                // looked for. Each later piece starts just after the word "properties".
                List<string> oldArray = new List<string>(y.Split(new string[] { "properties" }, StringSplitOptions.None));
                if (oldArray.Count > 1)
                {
                    for (int i = 1; i < oldArray.Count; i++)
                    {
                        // Drops the four characters after the word. For example, in "properties":
                        // {"name": ... those are the quote, the colon, the space and the opening
                        // brace, which leaves "name": ...
                        string result = oldArray[i].Remove(0, 4);
                        List<string> arrayValue = new List<string>(result.Split(new string[] { "status" }, StringSplitOptions.None));
                        if (arrayValue.Count > 0)
                        {
                            // Cuts at the last comma before "status". A piece with no comma gives
                            // -1, and Remove then throws.
                            int j = arrayValue[0].LastIndexOf(',');
                            string resultValue = arrayValue[0].Remove(j);
                            string resultValue1 = "";
                            string finalvalue = "";
                            // When "status" follows, the text is also cut at its last '}', and
                            // "}}" is added back unless "} }" is already there. Without "status",
                            // "}}" is always appended so that JObject.Parse gets a closed object.
                            if (arrayValue.Count > 1)
                            {
                                int n = resultValue.LastIndexOf('}');
                                finalvalue = resultValue.Remove(n);
                                bool isBoolean = finalvalue.Contains("} }");
                                if (!isBoolean)
                                {
                                    finalvalue = finalvalue + "}}";
                                }
                                resultValue1 = finalvalue;
                            }
                            else
                            {
                                resultValue1 = resultValue;
                                resultValue1 = resultValue1 + "}}";
                            }
                            JObject parameter = JObject.Parse(resultValue1);
                            // A JObject is an IList of its JProperty children, so indexing yields
                            // each top-level property. Only their names are kept as column names,
                            // and the same name can be added more than once.
                            IList<JToken> results = JObject.Parse(resultValue1);
                            for (int k = 0; k < results.Count; k++)
                            {
                                string values = ((JProperty)results[k]).Name;
                                finalColumnValue.Add(values);
                            }
                            // The required list is read from the text before "properties": after
                            // the first ':', it is cut at the last ',' and the last ']', then
                            // brackets and spaces are removed. For example, "required": ["id",
                            // "name"], becomes the entries "id" and "name" with their quote marks
                            // kept. A later directory that has "required" replaces this list.
                            List<string> requiredArray = new List<string>(oldArray[0].Split(new string[] { "required" }, StringSplitOptions.None));
                            if (requiredArray.Count > 1)
                            {
                                var splitString = requiredArray[1].Split(':');
                                int collen = splitString[1].LastIndexOf(',');
                                string conditionValue = splitString[1].Remove(collen);
                                int lastIndex = conditionValue.LastIndexOf(']');
                                string Lastvalue = conditionValue.Remove(lastIndex);
                                string firstStr = Lastvalue.Replace("[", "");
                                string lastStr = firstStr.Replace(" ", "");
                                finalRequiredValue = new List<string>(lastStr.Split(new string[] { "," }, StringSplitOptions.None));
                            }
                        }
                    }
                }
            });
            string nullData = "";
            finalColumnValue.ForEach(x =>
            {
                // One row is added per column. A required column is written with its own name in
                // CONSTRAINTS, and the others get an empty string.
                {
                    // The required entries keep their quote marks, so the column name must be
                    // quoted the same way before the lookup.
                    string value = "\"" + x + "\"";
                    if (finalRequiredValue.Contains(value))
                    {
                        // The rows are built by string concatenation with unquoted keys, in the
                        // same field order as the non-required row below. Only CONSTRAINTS
                        // differs, and TABLE_NAME comes from the Table argument.
                        string returnString = "{COLUMN_NAME: \"" + x + "\",IS_NULLABLE: \"" + nullData + "\",ORIGINAL_COLUMN_NAME: \"" + x + "\",CONSTRAINTS: \"" + x + "\",Property_hie: \"" + nullData + "\",LENGTH: \"" + nullData + "\",TABLE_NAME: \"" + Table + "\"";
                        mergeColumnValue.Add(returnString);
                    }
                    else
                    {
                        string returnString = "{COLUMN_NAME: \"" + x + "\",IS_NULLABLE: \"" + nullData + "\",ORIGINAL_COLUMN_NAME: \"" + x + "\",CONSTRAINTS: \"" + nullData + "\",Property_hie: \"" + nullData + "\",LENGTH: \"" + nullData + "\",TABLE_NAME: \"" + Table + "\"";
                        mergeColumnValue.Add(returnString);
                    }
                }
            });
            return mergeColumnValue;
        }
    }
}
