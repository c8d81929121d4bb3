/*
 * Collects metadata for a connection form from several database engines and returns it as text,
 * mostly JSON. The engines and what is read from them are table grants from Oracle, SQL Server and
 * Snowflake, domain definitions from SQL Server and PostgreSQL, event data from MySQL and IBM DB2
 * through GetMySQLEventProp and GetDB2EventProp, and role, user, current operation, collection,
 * index and database statistics from MongoDB. Each relational fetch builds its connection string
 * through _commonService, runs one parameterised catalog query and passes the reader to
 * GetRowNameInJsonString. Each MongoDB fetch runs a single database command and turns the reply
 * into a string. The grid methods choose a fetch method by DataBaseType and collect the strings
 * into a list, either one per Table_Name entry or one for the request alone. Every fetch method
 * catches its own exceptions and returns "Error" or the exception message, so callers get a string
 * back instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using MongoDB.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Npgsql;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using MongoDB.Driver;
using Snowflake.Data.Client;
using MySql.Data.MySqlClient;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {

        /// <summary>
        /// Gets the Preview Oracle properties response
        /// </summary>
        /// <param name="dataValue">The connection form properties</param>
        /// <returns>The preview of Oracle properties</returns>
        public string GetOraclePreTab(ConnectionAllFormDataInformation dataValue)
        {
            // getName ends up holding either the text built by GetRowNameInJsonString or the
            // "Error" marker, and the method returns it in both cases.
            string getName = string.Empty;
            string errorName = "Error";
            // An empty DataTable is passed to GetRowNameInJsonString together with the reader.
            // Nothing fills it in this method.
            DataTable table = new DataTable();
            try
            {
                string conString = _commonService.GetConnectionString(dataValue);
                using (OracleConnection con = new OracleConnection(conString))
                {

                    // Reads table grants from SYS.TABLE_PRIVILEGES for a single owner. The owner
                    // is bound as :owner instead of being written into the SQL text.
                    using (OracleCommand cmd = new OracleCommand("select GRANTOR,GRANTEE,TABLE_NAME, SELECT_PRIV, INSERT_PRIV,DELETE_PRIV, UPDATE_PRIV,REFERENCES_PRIV,ALTER_PRIV,INDEX_PRIV,OWNER from SYS.TABLE_PRIVILEGES where OWNER = :owner", con))
                    {
                        // A null ViewName is bound as DBNull. In SQL, OWNER = NULL matches no row,
                        // so the query returns an empty result instead of failing.
                        cmd.Parameters.Add(new OracleParameter("owner", (object)dataValue.ViewName ?? DBNull.Value));
                        // The connection is opened only after the command and its parameter are
                        // built. ExecuteReader needs an open connection.
                        con.Open();
                        OracleDataReader rdr = cmd.ExecuteReader();
                        // The reader, the empty table, this method's name and the flag values go
                        // to GetRowNameInJsonString, and its return value becomes this method's
                        // result.
                        getName = this.GetRowNameInJsonString(dataValue,table, rdr, "GetOraclePreTab", "", "Database", false, true);

                        con.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure along the way, including the connection string, login, query or
                // conversion, becomes the fixed text "Error". The exception detail is dropped.
                getName = errorName;
            }

            return getName;
        }

        /// <summary>
        /// Gets the Preview SQL Server properties response
        /// </summary>
        /// <param name="dataValue">The connection form properties</param>
        /// <returns>The preview of SQL Server properties</returns>
        public string GetSQLPreTabProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            try
            {
                DataTable myTab = new DataTable();
                _logger.Debug($"AppDataService.GetSQLPreTabProp method calling.");

                using (var sqlCon = new SqlConnection())
                {
                    string stringConn = this._commonService.GetConnectionString(dataValue);
                    sqlCon.ConnectionString = stringConn;
                    sqlCon.Open();
                    // The use statement and the select run as one batch, so the privilege query
                    // reads INFORMATION_SCHEMA of DatabaseName and not the login's default
                    // database. QuoteIdentifier wraps the name in brackets and doubles any closing
                    // bracket, so Sales]DB becomes [Sales]]DB] and stays one identifier.
                    using (SqlCommand cmd = new SqlCommand("use " + new SqlCommandBuilder().QuoteIdentifier(dataValue.DatabaseName) + ";select * from INFORMATION_SCHEMA.TABLE_PRIVILEGES where GRANTEE = @grantee;", sqlCon))
                    {
                        // Grants are filtered on GRANTEE = ViewName. A null ViewName is bound as
                        // DBNull and matches no row.
                        cmd.Parameters.AddWithValue("@grantee", (object)dataValue.ViewName ?? DBNull.Value);

                        SqlDataReader rdr = cmd.ExecuteReader();
                        getName = this.GetRowNameInJsonString(dataValue,table, rdr, "GetSQLPreTabProp", "", "Database", false, true);

                    }
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // Here the exception message itself is returned in place of the preview text, not
                // the "Error" marker used by the Oracle method.
                getName = ex.Message;

            }

            return getName;
        }

        /// <summary>
        /// Gets the Preview Snowflake properties response
        /// </summary>
        /// <param name="dataValue">The connection form properties</param>
        /// <returns>The list of Snowflake properties</returns>
        public string GetSnowflakePreTabProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string[] cols = Array.Empty<string>();
            string[] retCols = Array.Empty<string>();
            string[] errorName = new string[1]
            {
                "Error"
            };
            DataTable table = new DataTable();
            try
            {
                _logger.Debug($"AppDataService.GetSnowflakePreTabProp method calling.");
                using (SnowflakeDbConnection conn = new SnowflakeDbConnection())
                {
                    var connectionString = this._commonService.GetConnectionString(dataValue);
                    
                        conn.ConnectionString = connectionString; 
                        conn.Open();
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            // The warehouse is set first, on the same command object that then
                            // gets the privilege query as its new CommandText. An identifier
                            // cannot be bound as a parameter, so the name goes through
                            // QuoteWarehouseIdentifier.
                            cmd.CommandText = "USE WAREHOUSE " + QuoteWarehouseIdentifier(dataValue.Warehouse);
                            cmd.ExecuteNonQuery();
                            // DISTINCT merges duplicate grant rows. The first ? is compared with
                            // TABLE_SCHEMA and the second with GRANTOR.
                            cmd.CommandText = "SELECT DISTINCT GRANTOR,GRANTEE,TABLE_NAME,PRIVILEGE_TYPE,IS_GRANTABLE,TABLE_CATALOG,TABLE_SCHEMA FROM INFORMATION_SCHEMA.TABLE_PRIVILEGES WHERE TABLE_SCHEMA=? AND GRANTOR=? ;";

                            DbParameter schemaParam = cmd.CreateParameter();
                            // The connector binds ? placeholders by the names "1" and "2". This
                            // parameter must therefore be named "1" to fill the TABLE_SCHEMA
                            // placeholder, and the name order must follow the placeholder order in
                            // the query text.
                            schemaParam.ParameterName = "1";
                            schemaParam.DbType = DbType.String;
                            // A null DBSchema is bound as DBNull, and TABLE_SCHEMA = NULL matches
                            // no row.
                            schemaParam.Value = (object)dataValue.DBSchema ?? DBNull.Value;
                            cmd.Parameters.Add(schemaParam);

                            DbParameter roleParam = cmd.CreateParameter();
                            // Named "2" so that it fills the second placeholder, the GRANTOR
                            // comparison, with the form's Role value.
                            roleParam.ParameterName = "2";
                            roleParam.DbType = DbType.String;
                            roleParam.Value = (object)dataValue.Role ?? DBNull.Value;
                            cmd.Parameters.Add(roleParam);

                            DbDataReader rdr = cmd.ExecuteReader();
                            getName = this.GetRowNameInJsonString(dataValue,table, rdr, "GetSnowflakePreTabProp", "", "Database", false, true);
                        }
                    

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // The exception message is returned as the result, as in the SQL Server privilege
                // method.
                getName = ex.Message;
            }

            return getName;
        }

        /// <summary>
        /// Returns the warehouse name unchanged when it is null or empty, when it is a plain
        /// unquoted identifier (a letter or underscore followed by letters, digits, underscores or
        /// $), or when it is already a double-quoted identifier whose inner quotes are doubled. Any
        /// other name is wrapped in double quotes, with each inner quote doubled. For example, WH_1
        /// and "My WH" pass through unchanged, my-wh becomes "my-wh", and a"b becomes "a""b".
        /// </summary>
        private static string QuoteWarehouseIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name)
                || Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_$]*$")
                || Regex.IsMatch(name, "^\"(?:[^\"]|\"\")+\"$"))
            {
                return name;
            }

            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Gets the schema details of the given  - Domain service based on the input parameter
        /// </summary>
        /// <param name="request">Contains the Form details like - Connection Type, connection details</param>
        /// <returns>Response with Requested Schema Grid data</returns>
        public List<string> GetDomainSchGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetDomainSchGridData method calling.");

            List<string> results = new List<string>();
            List<string> resultsData = new List<string>();
            string jsonRow = string.Empty;
            IEnumerable<SchemaDomainEntity> serverSchemaEntity = Enumerable.Empty<SchemaDomainEntity>();
            IEnumerable<SchemaDomainEntity> newSchemaEntity = Enumerable.Empty<SchemaDomainEntity>();

            string jsonName = string.Empty;

            // The per-table path needs both the Table_Name list and SchemaEntity. If either one is
            // null, the whole request goes to GetDomainSchGridDataDatabase instead.
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    // An empty SchemaEntity array skips this step and leaves serverSchemaEntity
                    // empty.
                    serverSchemaEntity = this.GetSelectedDomainData(request.SchemaEntity);
                    jsonRow = JsonConvert.SerializeObject(serverSchemaEntity);
                }
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    // Each Table_Name entry's table and view names are written into the request
                    // before the engine call, because the domain queries filter on
                    // request.ViewName.
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    // CheckServiceIdServiceName runs once per entry, and the request it returns is
                    // the one passed to the engine method.
                    request = this.CheckServiceIdServiceName(request);

                    // DataBaseType is compared as an exact, case-sensitive string. Only
                    // "SQLServer" and "Postgre" add an entry here, so any other type leaves
                    // results empty.
                    if (request.DataBaseType == "SQLServer")
                    {
                        jsonName = GetSQLDomainSchProp(request);
                        // Each engine string goes through GetTempRowName before it is collected,
                        // which gives at most one entry per table.
                        results.Add(GetTempRowName(jsonName));
                    }

                    if (request.DataBaseType == "Postgre")
                    {
                        jsonName = GetPostGreDomainSchProp(request);
                        results.Add(GetTempRowName(jsonName));
                    }
                }

                // JoinString merges the collected strings into one text. That text must parse as a
                // JSON array of SchemaDomainEntity for the next line.
                string JSONresult = JoinString(results);
                newSchemaEntity = JsonConvert.DeserializeObject<IEnumerable<SchemaDomainEntity>>(JSONresult);
                foreach (var row in newSchemaEntity)
                {
                    var eData = string.Empty;
                    var match = 0;
                    foreach (var sRow in serverSchemaEntity)
                    {
                    }
                    if (match == 1)
                    {
                        resultsData.Add(eData);
                    }
                    else
                    {
                        // Each entity is serialized again on its own, so resultsData holds one
                        // JSON string per domain row, not one per table.
                        resultsData.Add(JsonConvert.SerializeObject(row));
                    }
                }

            }
            else
            {
                // Without a table list, the request is handled as a single lookup using whatever
                // ViewName it already carries.
                resultsData = GetDomainSchGridDataDatabase(request);
            }

            _logger.Debug($"AppDataService.GetDomainSchGridData method called.");
            return resultsData;
        }

        /// <summary>
        /// Gets the schema details of the given  - Domain service based on the input parameter
        /// </summary>
        /// <param name="request">Contains the Form details like - Connection Type, connection details</param>
        /// <returns>Response with Requested Schema Grid data</returns>
        public List<string> GetDomainSchGridDataDatabase(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetDomainSchGridData method calling.");

            List<string> results = new List<string>();
            string jsonName = string.Empty;
            // The request returned by CheckServiceIdServiceName is used for the engine calls
            // below.
            request = this.CheckServiceIdServiceName(request);

            // The two type checks are independent. A matching type yields a one-element list, and
            // any other DataBaseType returns an empty list.
            if (request.DataBaseType == "SQLServer")
            {
                jsonName = GetSQLDomainSchProp(request);
                // The engine's string, which may be "Error" or an exception message, passes
                // through AddNullToString before it is stored.
                string resultval = AddNullToString(jsonName);
                results.Add(resultval);
            }
            if (request.DataBaseType == "Postgre")
            {
                jsonName = GetPostGreDomainSchProp(request);
                string resultData = AddNullToString(jsonName);
                results.Add(resultData);
            }

            _logger.Debug($"AppDataService.GetDomainSchGridData method called.");
            return results;
        }

        /// <summary>
        /// Gets the Preview PostGre properties response
        /// </summary>
        /// <param name="dataValue">The connection form properties</param>
        /// <returns>The preview of PostGre properties</returns>
        public string GetPostGreDomainSchProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            try
            {
                _logger.Debug($"AppDataService.GetSchemaTable method calling.");

                string conString = this._commonService.GetConnectionString(dataValue);
                using (NpgsqlConnection con = new NpgsqlConnection(conString))
                {
                    // The using block closes the connection when it disposes it, so there is no
                    // separate Close call here.
                    con.Open();

                    // Reads a domain's definition from INFORMATION_SCHEMA.DOMAINS. This includes
                    // the interval, UDT, scope, cardinality and DTD identifier columns that the
                    // SQL Server variant does not select.
                    using (NpgsqlCommand cmd = new NpgsqlCommand("select DOMAIN_CATALOG, DATA_TYPE,CHARACTER_MAXIMUM_LENGTH,CHARACTER_OCTET_LENGTH,COLLATION_CATALOG,COLLATION_SCHEMA,COLLATION_NAME,CHARACTER_SET_CATALOG,CHARACTER_SET_SCHEMA,CHARACTER_SET_NAME,NUMERIC_PRECISION,NUMERIC_PRECISION_RADIX,NUMERIC_SCALE,DATETIME_PRECISION,DOMAIN_DEFAULT,Interval_Type,Interval_Precision,Udt_Catalog,Udt_Schema,Udt_Name,Scope_Catalog,Scope_Schema,Scope_Name,Maximum_Cardinality,Dtd_Identifier from INFORMATION_SCHEMA.DOMAINS where DOMAIN_NAME = @domainName;", con))
                    {
                        // The name is given without the @ that appears in the SQL text, and Npgsql
                        // matches it to @domainName. A null ViewName is bound as DBNull and
                        // matches no domain.
                        cmd.Parameters.AddWithValue("domainName", (object)dataValue.ViewName ?? DBNull.Value);
                        NpgsqlDataReader rdr = cmd.ExecuteReader();
                        // Unlike the privilege previews, this call passes "DOMAIN_NAME" and a
                        // different pair of flags to GetRowNameInJsonString.
                        getName = this.GetRowNameInJsonString(dataValue,table, rdr, "GetPostGreDomainSchProp", "DOMAIN_NAME", "Database", true, false);

                    }
                }
            }
            catch (Exception)
            {
                // Failures return "Error", whereas the SQL Server domain method returns the
                // exception message.
                getName = errorName;
            }

            return getName;
        }

        /// <summary>
        /// Gets the Preview SQL Server properties response
        /// </summary>
        /// <param name="dataValue">The connection form properties</param>
        /// <returns>The preview of SQL Server properties</returns>
        public string GetSQLDomainSchProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            try
            {
                DataTable myTab = new DataTable();
                _logger.Debug($"AppDataService.GetSQLDomainSchProp method calling.");

                using (var sqlCon = new SqlConnection())
                {
                    string stringConn = this._commonService.GetConnectionString(dataValue);
                    sqlCon.ConnectionString = stringConn;
                    sqlCon.Open();
                    // The same single-batch use prefix points the domain query at DatabaseName.
                    // Only the character, collation, numeric, datetime and default columns are
                    // read.
                    using (SqlCommand cmd = new SqlCommand("use " + new SqlCommandBuilder().QuoteIdentifier(dataValue.DatabaseName) + ";select DOMAIN_CATALOG, DATA_TYPE,CHARACTER_MAXIMUM_LENGTH,CHARACTER_OCTET_LENGTH,COLLATION_CATALOG,COLLATION_SCHEMA,COLLATION_NAME,CHARACTER_SET_CATALOG,CHARACTER_SET_SCHEMA,CHARACTER_SET_NAME,NUMERIC_PRECISION,NUMERIC_PRECISION_RADIX,NUMERIC_SCALE,DATETIME_PRECISION,DOMAIN_DEFAULT from INFORMATION_SCHEMA.DOMAINS where DOMAIN_NAME = @domainName;", sqlCon))
                    {
                        cmd.Parameters.AddWithValue("@domainName", (object)dataValue.ViewName ?? DBNull.Value);

                        SqlDataReader rdr = cmd.ExecuteReader();
                        getName = this.GetRowNameInJsonString(dataValue,table, rdr, "GetSQLDomainSchProp", "DOMAIN_NAME", "Database", false, false);

                    }
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes the result, so callers of GetDomainSchGridData can
                // receive it as a row string.
                getName = ex.Message;

            }

            return getName;
        }


        /// <summary>
        /// Gets the Preview Mongo Role properties response
        /// </summary>
        /// <param name="request">The connection form properties</param>
        /// <returns>The list of Mongo role properties</returns>

        //For MongoRole

        public List<string> GetMongoRoleGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoRoleGridData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            // GetMongoRoleProp catches its own exceptions, so this wrapper always receives a
            // string, possibly "Error", and stores it as the list's single element.
            jsonName = GetMongoRoleProp(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoRoleGridData method called.");
            return results;
        }

        public string GetMongoRoleProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            string getVal = string.Empty;

            try
            {


                string conString = this._commonService.GetConnectionString(dataValue);
                // A new MongoClient is created from the form's connection string on every call.
                MongoClient dbClient = new MongoClient(conString);
                IMongoDatabase database = dbClient.GetDatabase(dataValue.DatabaseName);
                // rolesInfo with 1 asks the server for the roles defined in the database selected
                // above.
                var command = new BsonDocument { { "rolesInfo", 1 } };
                var result = database.RunCommand<BsonDocument>(command);
                List<BsonValue> testdata = result.Values.ToList();

                // The reply's values come in field order. [0][0] takes the first element of the
                // first field, which for rolesInfo is the first role in the roles array. An empty
                // array makes this index throw, and the catch turns that into "Error".
                var testvalue = testdata[0][0];
                // MapToDotNetValue converts the role document into a dictionary. If the lookups
                // below name a key the document lacks, they throw, which also ends in "Error".
                var dictionary = (IDictionary<string, object>)BsonTypeMapper.MapToDotNetValue(testvalue);
                var role = dictionary["role"];
                var _id = dictionary["_id"];
                var db = dictionary["db"];
                var roles = dictionary["roles"];
                var isBuiltin = dictionary["isBuiltin"];
                var inheritedRoles = dictionary["inheritedRoles"];
                // The output is an object literal built by concatenation, not serialized JSON. Its
                // keys are unquoted, each value is placed inside double quotes, and the two
                // privilege fields are always empty strings.
                getVal = "{ _id:\"" + _id + "\", db :\"" + db + "\", roles :\"" + roles + "\", inheritedRoles :\"" + inheritedRoles + "\", isBuiltIn :\"" + isBuiltin + "\", priviledges :\"\", inheritedPriviledges :\"\"}";
                getName = getVal.ToString();

            }
            catch (Exception ex)
            {
                getName = errorName;

            }

            return getName;
        }

        //Current_Ops
        public List<string> GetMongoCurrentTopsGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoRoleGridData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            jsonName = GetMongoCurrentTopsProp(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoRoleGridData method called.");
            return results;
        }
        /// <summary>
        /// Runs currentOp and returns the whole reply as JSON. Failures return "Error".
        /// </summary>
        public string GetMongoCurrentTopsProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            string getVal = string.Empty;

            try
            {


                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                IMongoDatabase database = dbClient.GetDatabase(dataValue.DatabaseName);
                var command = new BsonDocument { { "currentOp", 1 } };
                var result = database.RunCommand<BsonDocument>(command);
                // MapToDotNetValue turns the BSON reply into dictionaries and lists that Json.NET
                // can serialize, so the full reply is returned as JSON text.
                object testdata = BsonTypeMapper.MapToDotNetValue(result);
                string JSONresult = JsonConvert.SerializeObject(testdata);
                getName = JSONresult;

            }
            catch (Exception ex)
            {
                getName = errorName;

            }

            return getName;
        }

        //For MongoUser

        public List<string> GetMongoUserGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoUserGridData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            jsonName = GetMongoUserProp(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoUserGridData method called.");
            return results;
        }

        public string GetMongoUserProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            string getVal = string.Empty;

            try
            {


                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                IMongoDatabase database = dbClient.GetDatabase(dataValue.DatabaseName);
                // usersInfo with 1 lists the users of the selected database. Taking [0][0] below
                // picks the first user document in the reply's users array.
                var command = new BsonDocument { { "usersInfo", 1 } };
                var result = database.RunCommand<BsonDocument>(command);
                List<BsonValue> testdata = result.Values.ToList();

                var testvalue = testdata[0][0];
                var dictionary = (IDictionary<string, object>)BsonTypeMapper.MapToDotNetValue(testvalue);
                var _id = dictionary["_id"];
                var userId = dictionary["userId"];
                // userName comes from the request's ViewName, not from the server reply.
                var userName = dataValue.ViewName;
                var roles = dictionary["roles"];
                var mechanism = dictionary["mechanisms"];
                var db = dictionary["db"];
                // This uses the same hand-built literal style as the role method: keys are
                // unquoted and every value is wrapped in quotes.
                getVal = "{ _id :\"" + _id + "\", userId :\"" + userId + "\", userName :\"" + userName + "\",roles :\"" + roles + "\", mechanism :\"" + mechanism + "\",db :\"" + db + "\"}";
                getName = getVal.ToString();
            }
            catch (Exception ex)
            {
                // Unlike the other MongoDB fetches, the exception message is returned and also
                // written to the console.
                getName = ex.Message;
                System.Console.WriteLine(getName);
            }

            return getName;
        }


        //For MongoCollection
        public List<string> GetMongoCollGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoCollGridData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            string jsonIndex = string.Empty;
            jsonName = GetMongoCollProp(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoCollGridData method called.");
            return results;
        }

        /// <summary>
        /// Wraps GetMongoCollIndex's single string into a one-element list after AddNullToString.
        /// </summary>
        public List<string> GetMongoCollGridIndexData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoCollGridIndexData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            string jsonIndex = string.Empty;
            jsonName = GetMongoCollIndex(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoCollGridIndexData method called.");
            return results;
        }

        /// <summary>
        /// Wraps GetMongoCollProperty's single string into a one-element list after
        /// AddNullToString.
        /// </summary>
        public List<string> GetMongoCollGridPropertyData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoCollGridPropertyData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            string jsonIndex = string.Empty;
            jsonName = GetMongoCollProperty(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoCollGridPropertyData method called.");
            return results;
        }
        /// <summary>
        /// Returns storage statistics for the collection named by ViewName as JSON, or "Error" on
        /// any failure.
        /// </summary>
        public string GetMongoCollProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            List<Array> arrays = new List<Array>();
            try
            {
                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                var database = dbClient.GetDatabase(dataValue.DatabaseName);
                // collstats takes the collection name as the command's value, so ViewName must
                // hold a collection name here.
                var command = new BsonDocument { { "collstats", dataValue.ViewName } };
                var result = database.RunCommand<BsonDocument>(command);
                object testdata = BsonTypeMapper.MapToDotNetValue(result);
                string JSONresult = JsonConvert.SerializeObject(testdata);
                getName = JSONresult;


            }
            catch (Exception)
            {

                getName = errorName;
            }

            return getName;
        }

        public string GetMongoCollProperty(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            List<Array> arrays = new List<Array>();
            try
            {
                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                var database = dbClient.GetDatabase(dataValue.DatabaseName);
                var filter = new BsonDocument { { "name", dataValue.ViewName } };
                // listCollections with a name filter returns only the collection named ViewName.
                // Its options and info appear in the cursor document of the reply.
                var command = new BsonDocument { { "listCollections" , 1 }, { "filter" , filter } };
                var result = database.RunCommand<BsonDocument>(command);
                object testdata = BsonTypeMapper.MapToDotNetValue(result);
                string JSONresult = JsonConvert.SerializeObject(testdata);
                getName = JSONresult;


            }
            catch (Exception)
            {

                getName = errorName;
            }

            return getName;
        }

        /// <summary>
        /// Lists the indexes of the collection named by ViewName and returns the command reply as
        /// JSON, or "Error" on any failure.
        /// </summary>
        public string GetMongoCollIndex(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            List<Array> arrays = new List<Array>();
            try
            {
                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                var database = dbClient.GetDatabase(dataValue.DatabaseName);
                // listIndexes replies with a cursor document, and the index definitions are in its
                // first batch.
                var command = new BsonDocument { { "listIndexes", dataValue.ViewName } };
                var result = database.RunCommand<BsonDocument>(command);
                object testdata = BsonTypeMapper.MapToDotNetValue(result);
                string JSONresult = JsonConvert.SerializeObject(testdata);
                getName = JSONresult;


            }
            catch (Exception)
            {

                getName = errorName;
            }

            return getName;
        }




        //For MongoDB
        public List<string> GetMongoDBGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetMongoDBGridData method calling.");
            List<string> results = new List<string>();
            string jsonName = string.Empty;
            jsonName = GetMongoDBProp(request);
            string resultval = AddNullToString(jsonName);

            results.Add(resultval);
            _logger.Debug($"AppDataService.GetMongoDBGridData method called.");
            return results;
        }

        public string GetMongoDBProp(ConnectionAllFormDataInformation dataValue)
        {
            string getName = string.Empty;
            string errorName = "Error";
            DataTable table = new DataTable();
            try
            {


                string conString = this._commonService.GetConnectionString(dataValue);
                MongoClient dbClient = new MongoClient(conString);
                var database = dbClient.GetDatabase(dataValue.DatabaseName);
                // dbstats returns size and object-count statistics for the database selected
                // above.
                var command = new BsonDocument { {"dbstats", 1} };
                var result = database.RunCommand<BsonDocument>(command);
                // BsonDocument.ToString produces the driver's own JSON rendering, not Json.NET
                // output as in the other MongoDB fetches.
                getName = result.ToString();


            }
            catch (Exception)
            {

                getName = errorName;
            }

            return getName;
        }

        /// <summary>
        /// Gets the schema details of the given  - Event service based on the input parameter
        /// </summary>
        /// <param name="request">Contains the Form details like - Connection Type, connection details</param>
        /// <returns>Response with Requested Schema Grid data</returns>
        public List<string> GetEventGridData(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetEventGridData method calling.");

            List<string> results = new List<string>();
            List<string> resultsData = new List<string>();
            string jsonRow = string.Empty;
            IEnumerable<SchemaEventEntity> serverSchemaEntity = Enumerable.Empty<SchemaEventEntity>();
            IEnumerable<SchemaEventEntity> newSchemaEntity = Enumerable.Empty<SchemaEventEntity>();

            string jsonName = string.Empty;

            // As in the domain grid, the per-table path runs only when both Table_Name and
            // SchemaEntity are non-null. Otherwise GetEventGridDataDatabase handles the request.
            if (request.Table_Name != null && request.SchemaEntity != null)
            {
                if (request.SchemaEntity.Length > 0)
                {
                    serverSchemaEntity = this.GetSelectedEventData(request.SchemaEntity);
                    jsonRow = JsonConvert.SerializeObject(serverSchemaEntity);
                }
                for (int i = 0; i < request.Table_Name.Length; i++)
                {
                    request.TableName = request.Table_Name[i].TableName;
                    request.ViewName = request.Table_Name[i].ViewName;
                    // Each entry's TableName and ViewName are set on the request before
                    // CheckServiceIdServiceName, so the event fetch reads that entry's names.
                    request = this.CheckServiceIdServiceName(request);

                    // Only "MySQL" and "IBMDB2" are matched here, as exact strings. Any other
                    // DataBaseType adds nothing to results.
                    if (request.DataBaseType == "MySQL")
                    {
                        jsonName = GetMySQLEventProp(request);
                        results.Add(GetTempRowName(jsonName));
                    }

                    if (request.DataBaseType == "IBMDB2")
                    {
                        jsonName = GetDB2EventProp(request);
                        results.Add(GetTempRowName(jsonName));
                    }
                }

                // The joined text must parse as a JSON array of SchemaEventEntity for the
                // deserialization that follows.
                string JSONresult = JoinString(results);
                newSchemaEntity = JsonConvert.DeserializeObject<IEnumerable<SchemaEventEntity>>(JSONresult);
                foreach (var row in newSchemaEntity)
                {
                    var eData = string.Empty;
                    var match = 0;
                    foreach (var sRow in serverSchemaEntity)
                    {
                    }
                    if (match == 1)
                    {
                        resultsData.Add(eData);
                    }
                    else
                    {
                        // Each event entity is serialized back as its own string, so the list
                        // holds one entry per event row.
                        resultsData.Add(JsonConvert.SerializeObject(row));
                    }
                }

            }
            else
            {
                // Without a table list, the request is handled as a single lookup that yields a
                // list of at most one element.
                resultsData = GetEventGridDataDatabase(request);
            }

            _logger.Debug($"AppDataService.GetEventGridData method called.");
            return resultsData;
        }

        /// <summary>
        /// Gets the schema details of the given  - Event service based on the input parameter
        /// </summary>
        /// <param name="request">Contains the Form details like - Connection Type, connection details</param>
        /// <returns>Response with Requested Schema Grid data</returns>
        public List<string> GetEventGridDataDatabase(ConnectionAllFormDataInformation request)
        {
            _logger.Debug($"AppDataService.GetEventGridData method calling.");

            List<string> results = new List<string>();
            string jsonName = string.Empty;
            request = this.CheckServiceIdServiceName(request);

            // The MySQL and DB2 checks are independent, and an unmatched type returns an empty
            // list.
            if (request.DataBaseType == "MySQL")
            {
                jsonName = GetMySQLEventProp(request);
                string resultval = AddNullToString(jsonName);
                results.Add(resultval);
            }
            if (request.DataBaseType == "IBMDB2")
            {
                jsonName = GetDB2EventProp(request);
                string resultData = AddNullToString(jsonName);
                results.Add(resultData);
            }

            _logger.Debug($"AppDataService.GetEventGridData method called.");
            return results;
        }
    }


}
