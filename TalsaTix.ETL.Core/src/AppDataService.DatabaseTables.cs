/*
 * Lists the tables or collections of one chosen database engine as an array of brace-delimited
 * description strings, one per table, and supplies two repository lookups for data-validation
 * pickers. GetDataBaseTable picks a branch by exact databaseType text. Most relational branches
 * first load schema/name pairs into a DataTable, then read table names a second time: once to
 * count them and size the array, then again to build each entry with a running coordinateY1
 * offset. Any exception in a branch replaces the result with a two-element array whose second slot
 * holds the exception text. SnowflakeIdentifier quotes identifiers for the Snowflake branch, and
 * the two AppData queries read repositories through the unit of work while skipping soft-deleted
 * rows.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TalsaTix.ETL.Abstractions.DomainModels;
using MongoDB.Driver;
using MongoDB.Bson;
using Snowflake.Data.Client;
using Oracle.ManagedDataAccess.Client;
using MySql.Data.MySqlClient;
using Npgsql;
using Newtonsoft.Json;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one string per table, in the order the engine's name query yields rows, or a
        /// zero-length array when there are none. The databaseType match is case-sensitive, and any
        /// value other than the named ones falls into the final OLE DB branch. On failure the
        /// result is the errorList pair instead, so callers can tell the two apart by whether
        /// element 0 is the "Error" marker.
        /// </summary>
        public string[] GetDataBaseTable(string authenticationType, string databaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string option, string ServiceId, string ServiceName, string account, string role, string schema, string Warehouse)
        {
            _logger.Debug("AppDataService.GetDataBaseTable method calling.");
            // Starts empty, so a branch that finishes without assigning it returns a zero-length
            // array; the Snowflake branch does that on success.
            string[] strGrid = new string[] { };
            string[] number = new string[] { };
            string[] num = new string[] { };

            // Slot 0 keeps the "Error" marker, and each catch block overwrites slot 1 with the
            // full exception text before returning this array.
            string[] errorList = new string[] { "Error", "Error2" };
            // Shared lookup of TABLE_SCHEMA/TABLE_NAME pairs that each relational branch fills
            // first and then searches while building entries.
            DataTable dt = new DataTable();

            // Declared outside the row loops, so when a table name finds no match in dt the entry
            // reuses the previous row's schema, or an empty schema for the first row.
            string schemaName = string.Empty;

            // Holds "False", the text of bool false, and every entry carries it as the visible
            // value.
            string Vis = false.ToString();

            if (databaseType == "MySQL")
            {
                try 
                {
                    // In MySQL a database and a schema are the same thing, so databaseName also
                    // filters table_schema in both queries below.
                    string ConnectionStringSQL = "server=" + serverName + ";port=" + portNumber + ";database="+ databaseName +";uid=" + username + ";password="+ userpassword+ ";";

                    using (var connection = new MySqlConnection(ConnectionStringSQL))
                    {
                        // Loads the schema/name pairs for the lookup table.
                        // INFORMATION_SCHEMA.TABLES also lists views, so views appear in the
                        // result as well.
                        using (var cmd = new MySqlCommand("SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.Tables where table_schema = @schema order by TABLE_NAME", connection))
                        {
                            cmd.Parameters.AddWithValue("@schema", databaseName);
                            connection.Open();
                            var rParams = cmd.ExecuteReader();
                            rParams.Close();
                            rParams = cmd.ExecuteReader();
                            // dt.Load runs only when rows exist; with no rows dt has no columns,
                            // but the later foreach over its rows then never reads a column.
                            if (rParams.HasRows)
                            {
                                dt.Load(rParams);
                            }
                            rParams.Close();
                        }

                        // Selects only the name column, so FieldCount is 1: the inner column loop
                        // runs once per row, and columnName is always "TABLE_NAME", which becomes
                        // the key of each entry.
                        using (var cmd = new MySqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.Tables where table_schema = @schema order by TABLE_NAME", connection))
                        {
                            cmd.Parameters.AddWithValue("@schema", databaseName);
                            var sqlReader = cmd.ExecuteReader();
                            // A data reader is forward-only, so this first pass only counts rows.
                            // The command is then executed again to read the same rows for
                            // building entries.
                            int count = 0;
                            while (sqlReader.Read())
                            {
                                count = count + 1;
                            }
                            sqlReader.Close();
                            sqlReader = cmd.ExecuteReader();
                            // Both arrays are sized to the row count; intReport fills strGrid one
                            // slot per row, while number is written only at column index 0.
                            strGrid = new string[count];

                            int intReport = 0;
                            int id = 0;
                            number = new string[count];
                            var y = new object();
                            // Running vertical offset shared across all rows: the first entry gets
                            // 30 and each later one adds 30, so the third table gets "90" with id
                            // "2".
                            int coordinateY1 = 0;
                            if (sqlReader.HasRows)
                            {
                                while (sqlReader.Read())
                                {
                                    string strReport = string.Empty;
                                    for (int i = 0; i < sqlReader.FieldCount; i++)
                                    {
                                        string columnName = sqlReader.GetName(i);
                                        string columnData = sqlReader.GetString(i);

                                        // Finds the table's schema by comparing names trimmed and
                                        // upper-cased, and the first match wins. Because the MySQL
                                        // query filters to one schema, every match here yields
                                        // databaseName.
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            if (columnData.ToUpper().Trim() == dr["TABLE_NAME"].ToString().ToUpper().Trim())
                                            {
                                                schemaName = dr["TABLE_SCHEMA"].ToString();
                                                break;
                                            }
                                        }
                                        // Only the very first entry takes this branch. Later rows
                                        // use the else branch, which appends to a strReport that
                                        // was reset for the row, so each entry ends up holding one
                                        // brace group.
                                        if (coordinateY1 == 0)
                                        {
                                            coordinateY1 = 30;
                                            number[i] = coordinateY1.ToString();

                                            // The entry has the form {TABLE_NAME:"schema.table",
                                            // Database :"…", …} with unquoted keys. It copies
                                            // every connection argument passed in, including the
                                            // password, plus id and offset. The MySQL branch
                                            // writes visible before option, while the other
                                            // branches write option first.
                                            strReport = '{' + columnName + ':' + '"' + schemaName+"."+columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",visible" + ":" + '"' + Vis + '"' + ",option" + ":" + '"' + option + '"';

                                        }
                                        else
                                        {
                                            coordinateY1 += 30;
                                            number[i] = coordinateY1.ToString();
                                            strReport = strReport + '{' + columnName + ':' + '"' + schemaName+"."+columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",visible" + ":" + '"' + Vis + '"' + ",option" + ":" + '"' + option + '"';
                                        }
                                    }

                                    // Closes the brace opened for this row; each strGrid element
                                    // is one self-contained group.
                                    strReport += "}";
                                    // intReport advances once per row, so it always stays below
                                    // count as long as the second execution returns the same rows
                                    // as the counting pass.
                                    strGrid[intReport] = strReport.ToString();
                                    id = id + 1;
                                    intReport = intReport + 1;
                                }
                            }
                            sqlReader.Close();
                        }
                        connection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure anywhere in the branch, including a failed connection, ends up
                    // here and discards partial results.
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            else if (databaseType == "Oracle")
            {
                try 
                {
                    // Builds a TNS-style descriptor inline, carrying both SERVICE_NAME and SID
                    // from the arguments, so no tnsnames entry is needed.
                    string connectionString = "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=" + serverName + ")(PORT=" + portNumber + ")))(CONNECT_DATA=(SERVICE_NAME =" + ServiceName + ")(SID=" + ServiceId + ")));User ID=" + username + ";Password=" + userpassword;
                    using (OracleConnection con = new OracleConnection(connectionString))
                    {

                        // Reads every owner's tables from dba_tables and aliases owner to
                        // TABLE_SCHEMA, so the shared lookup uses the same column names as the
                        // other branches.
                        using (OracleCommand cmd = new OracleCommand("SELECT owner as TABLE_SCHEMA,table_name as TABLE_NAME FROM dba_tables", con))
                        {
                            con.Open();
                            OracleDataReader rParams = cmd.ExecuteReader();

                            if (rParams.HasRows)
                            {
                                dt.Load(rParams);
                            }
                            rParams.Close();
                        }

                        using (OracleCommand cmd = new OracleCommand("SELECT table_name as TABLE_NAME FROM dba_tables", con))
                        {
                            // Reopens only if the connection dropped after the first query;
                            // calling Open on an already open connection would throw.
                            if (con.State == ConnectionState.Closed)
                            {
                                con.Open();
                            }

                            OracleDataReader sqlReader = cmd.ExecuteReader();
                            int count = 0;
                            while (sqlReader.Read())
                            {
                                count = count + 1;
                            }
                            sqlReader.Close();
                            sqlReader = cmd.ExecuteReader();
                            strGrid = new string[count];

                            int intReport = 0;
                            int id = 0;
                            number = new string[count];
                            int coordinateY1 = 0;
                            if (sqlReader.HasRows)
                            {
                                while (sqlReader.Read())
                                {
                                    string strReport = string.Empty;
                                    for (int i = 0; i < sqlReader.FieldCount; i++)
                                    {
                                        string columnName = sqlReader.GetName(i);
                                        string columnData = sqlReader.GetString(i);

                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            if (columnData.ToUpper().Trim() == dr["TABLE_NAME"].ToString().ToUpper().Trim())
                                            {
                                                schemaName = dr["TABLE_SCHEMA"].ToString();
                                                // Removing the matched row means a name owned by
                                                // several schemas maps to successive owners. If EMP
                                                // belongs to A and then B in dt, the first EMP read
                                                // gets A and the next gets B. The break right after
                                                // Remove stops the enumeration before it continues
                                                // over the changed collection.
                                                dt.Rows.Remove(dr);
                                                break;

                                            }
                                        }
                                        if (coordinateY1 == 0)
                                        {
                                            coordinateY1 = 30;
                                            number[i] = coordinateY1.ToString();
                                            // Oracle entries add ServiceName and ServiceId keys to
                                            // the common set.
                                            strReport = '{' + columnName + ':' + '"' + schemaName + "." + columnData + '"' + ",Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", ServiceName :" + '"' + ServiceName + '"' + ", ServiceId :" + '"' + ServiceId + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                        }
                                        else
                                        {
                                            coordinateY1 += 30;
                                            number[i] = coordinateY1.ToString();
                                            strReport = strReport + '{' + columnName + ':' + '"' + schemaName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", ServiceName :" + '"' + ServiceName + '"' + ", ServiceId :" + '"' + ServiceId + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';
                                        }
                                    }

                                    strReport += "}";
                                    strGrid[intReport] = strReport.ToString();
                                    id = id + 1;
                                    intReport = intReport + 1;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            else if (databaseType == "SQLServer") 
            {
                try 
                {
                    DataTable dt2 = new DataTable();
                    _logger.Debug("AppDataService.GetSchemaTable method calling.");
                    // The connection string is chosen before Open, and Open comes before both
                    // commands; the two commands share this one connection.
                    using (SqlConnection cnn = new SqlConnection())
                    {
                        // With Trusted_Connection=True, SqlClient uses Windows integrated
                        // security, so the login comes from the process identity rather than the
                        // User ID and Password given.
                        if (authenticationType == "windows")
                        {
                            cnn.ConnectionString = "data source =" + serverName + "," + portNumber + ";Database =" + databaseName + ";User ID = " + username + ";Password = " + userpassword + ";Trusted_Connection=True;";
                        }
                        else 
                        {
                            cnn.ConnectionString = "Data Source =" + serverName + "," + portNumber + ";Database =" + databaseName + ";User ID = " + username + ";Password = " + userpassword;
                        }
                        cnn.Open();
                        // The database name is bracket-quoted with any ] doubled, and the use
                        // statement switches to that database so INFORMATION_SCHEMA.TABLES lists
                        // its tables and views.
                        using (var cmd = new SqlCommand("use [" + databaseName.Replace("]", "]]") + "]; SELECT TABLE_SCHEMA,TABLE_NAME  FROM INFORMATION_SCHEMA.TABLES order by TABLE_NAME;", cnn))
                        {
                            var rParams = cmd.ExecuteReader();
                            if (rParams.HasRows)
                            {
                                dt.Load(rParams);
                            }
                            rParams.Close();
                        }

                        using (var cmd = new SqlCommand("use [" + databaseName.Replace("]", "]]") + "]; SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.TABLES order by TABLE_NAME;", cnn))
                        {
                            var sqlReader = cmd.ExecuteReader();
                            int count = 0;
                            while (sqlReader.Read())
                            {
                                count = count + 1;
                            }
                            sqlReader.Close();
                            sqlReader = cmd.ExecuteReader();
                            strGrid = new string[count];

                            int intReport = 0;
                            int id = 0;
                            number = new string[count];
                            int coordinateY1 = 0;
                            if (sqlReader.HasRows)
                            {
                                while (sqlReader.Read())
                                {
                                    string strReport = string.Empty;
                                    for (int i = 0; i < sqlReader.FieldCount; i++)
                                    {
                                        string columnName = sqlReader.GetName(i);
                                        string columnData = sqlReader.GetString(i);

                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            if (columnData.ToUpper().Trim() == dr["TABLE_NAME"].ToString().ToUpper().Trim())
                                            {
                                                schemaName = dr["TABLE_SCHEMA"].ToString();
                                                // Both queries are ordered by TABLE_NAME, so
                                                // removing each match pairs repeated names across
                                                // schemas with their schemas in the order dt loaded
                                                // them.
                                                dt.Rows.Remove(dr);
                                                break;

                                            }
                                        }
                                        if (coordinateY1 == 0)
                                        {
                                            coordinateY1 = 30;
                                            number[i] = coordinateY1.ToString();

                                            // SQL Server entries add an Authentication key
                                            // carrying authenticationType.
                                            strReport = '{' + columnName + ':' + '"' + schemaName + "." + columnData + '"' + ", Authentication :" + '"' + authenticationType + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                        }
                                        else
                                        {
                                            coordinateY1 += 30;
                                            number[i] = coordinateY1.ToString();

                                            strReport = strReport + '{' + columnName + ':' + '"' + schemaName + "." + columnData + '"' + ", Authentication :" + '"' + authenticationType + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                        }
                                        
                                    }

                                    strReport += "}";
                                    strGrid[intReport] = strReport.ToString();
                                    id = id + 1;
                                    intReport = intReport + 1;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            else if (databaseType == "SnowflakeDB") 
            {
                try 
                {
                    DataTable dt2 = new DataTable();
                    using (IDbConnection conn = new SnowflakeDbConnection())
                    {
                        // Account, role, database and schema all come from the arguments;
                        // serverName and portNumber are not used in this connection string.
                        var connStr = "account=" + account + ";user=" + username + "; password =" + userpassword + "; ROLE = " + role + "; db =" + databaseName + "; schema =" + schema;
                        conn.ConnectionString = connStr;
                        conn.Open();
                        using (IDbCommand cmd = conn.CreateCommand())
                        {
                            // Selects the compute warehouse for the session before the query runs;
                            // the name goes through SnowflakeIdentifier so names outside the plain
                            // identifier form are quoted.
                            cmd.CommandText = "USE WAREHOUSE " + SnowflakeIdentifier(Warehouse);
                            cmd.ExecuteNonQuery();
                            // Reads sample rows from a fixed TPCH_SF10.CUSTOMER table under the
                            // given database and writes only the first column to the console.
                            // strGrid is never assigned here.
                            cmd.CommandText = "select Top 10 * from " + SnowflakeIdentifier(databaseName) + ".TPCH_SF10.CUSTOMER";
                            var reader = cmd.ExecuteReader();
                            while (reader.Read())
                            {
                                Console.WriteLine(reader.GetString(0));
                            }
                            conn.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }

            }
            else if (databaseType == "Postgre")
            {
                try
                {
                    _logger.Debug("AppDataService.GetSchemaTable method calling.");
                    using NpgsqlConnection cnn = new NpgsqlConnection("Host="+serverName+";Port="+portNumber+";Username="+username+";Password="+ userpassword + ";Database="+databaseName+"");
                    cnn.Open();

                    // PostgreSQL folds unquoted identifiers to lower case, so the aliases are
                    // quoted to make dt's columns exactly TABLE_SCHEMA and TABLE_NAME. System
                    // schemas pg_catalog and information_schema are excluded.
                    using (var cmd = new NpgsqlCommand("SELECT table_schema AS \"TABLE_SCHEMA\",TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.tables where table_schema NOT IN ('pg_catalog','information_schema') order by TABLE_SCHEMA,TABLE_NAME", cnn))
                    {
                        var rParams = cmd.ExecuteReader();
                        if (rParams.HasRows)
                        {
                            dt.Load(rParams);
                        }
                        rParams.Close();
                    }

                    // Uses the same filter and the same schema-then-name ordering as the lookup
                    // query, so row k of this result lines up with row k of dt.
                    using (var cmd = new NpgsqlCommand("SELECT TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.tables where table_schema NOT IN ('pg_catalog','information_schema') order by TABLE_SCHEMA,TABLE_NAME", cnn))
                    {
                        var sqlReader = cmd.ExecuteReader();
                        int count = 0;
                        while (sqlReader.Read())
                        {
                            count = count + 1;
                        }
                        sqlReader.Close();
                        sqlReader = cmd.ExecuteReader();
                        strGrid = new string[count];

                        int intReport = 0;
                        int id = 0;
                        number = new string[count];
                        int coordinateY1 = 0;
                        if (sqlReader.HasRows)
                        {
                            while (sqlReader.Read())
                            {
                                string strReport = string.Empty;
                                for (int i = 0; i < sqlReader.FieldCount; i++)
                                {
                                    string columnName = sqlReader.GetName(i);
                                    string columnData = sqlReader.GetString(i);

                                    // Name lookup alone would give every repeated name the first
                                    // schema that holds it; the positional check below corrects
                                    // that.
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        if (columnData.ToUpper().Trim() == dr["TABLE_NAME"].ToString().ToUpper().Trim())
                                        {
                                            schemaName = dr["TABLE_SCHEMA"].ToString();
                                            break;

                                        }
                                    }
                                    // When dt's row at the same index has the same
                                    // (case-sensitive) name, its schema wins. For public.orders
                                    // and sales.orders, the second orders row sits at the same
                                    // index as sales.orders in dt, so it gets sales.
                                    if (intReport < dt.Rows.Count && columnData == dt.Rows[intReport]["TABLE_NAME"].ToString())
                                    {
                                        schemaName = dt.Rows[intReport]["TABLE_SCHEMA"].ToString();
                                    }
                                    if (coordinateY1 == 0)
                                    {
                                        coordinateY1 = 30;
                                        number[i] = coordinateY1.ToString();

                                        // PostgreSQL entries put spaces around the colon after the
                                        // key; appended groups in the else branch open with "{ ".
                                        strReport = '{' + columnName + " : " + '"' + schemaName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                    }
                                    else
                                    {
                                        coordinateY1 += 30;
                                        number[i] = coordinateY1.ToString();

                                        strReport = strReport + "{ " + columnName + " : " + '"' + schemaName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                    }
                                }

                                strReport += "}";
                                strGrid[intReport] = strReport.ToString();
                                id = id + 1;
                                intReport = intReport + 1;
                            }
                        }
                    }

                    // Explicit close before leaving the try; the using declaration disposes the
                    // connection at the end of the block either way.
                    cnn.Close();
                }
                catch (Exception ex)
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            else if (databaseType == "MongoDB")
            {
                try
                {
                    // The URI carries only host and port, so username and password are not used to
                    // connect, though each entry still copies them.
                    var mongo = new MongoClient("mongodb://" + serverName + ":" + portNumber + "");
                    List<BsonDocument> dbList = mongo.ListDatabases().ToList();
                    IMongoDatabase mongoDatabase = mongo.GetDatabase(databaseName);
                    List<string> collectionNames = new List<string>();
                    int count = 0;
                    int coordinateY1 = 0;
                    // Blocks on .Result for the async listing, so a failure surfaces as an
                    // AggregateException, which the catch below handles like any other exception.
                    foreach (BsonDocument document in mongoDatabase.ListCollectionsAsync().Result.ToListAsync().Result)
                    {
                        var collectionName = document["name"].AsString;
                        collectionNames.Add(collectionName);
                    }
                    // The collection count is already known here, so no counting pass is needed.
                    strGrid = new string[collectionNames.Count];
                    for (int i = 0; i < collectionNames.Count; i++)
                    {
                        string strReport = string.Empty;
                        var columnData = collectionNames[i];
                        if (coordinateY1 == 0)
                        {
                            coordinateY1 = 30;

                            // Collections are qualified by databaseName instead of a schema, the
                            // key is written as " TABLE_NAME" with a leading space, and id is the
                            // loop index i.
                            strReport = '{' + " TABLE_NAME : " + '"' + databaseName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + i.ToString() + '"' + ", coordinateY1" + ":" + '"' + coordinateY1.ToString() + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';
                        }
                        else
                        {
                            coordinateY1 += 30;
                            strReport = strReport + '{' + "  TABLE_NAME : " + '"' + databaseName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + i.ToString() + '"' + ", coordinateY1" + ":" + '"' + coordinateY1.ToString() + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';
                        }

                        strReport += "}";
                        // count and i advance together, so this writes slot i.
                        strGrid[count] = strReport.ToString();
                        count = count + 1;
                    }
                }
                catch (Exception ex)
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            else
            {
                // Reached for every databaseType not matched above. It connects through an IBM DB2
                // OLE DB provider with the server and port given as Location.
                try 
                {
                    using OleDbConnection con = new OleDbConnection("Provider=IBMDADB2.IBMDBCL1;Data Source=" + databaseName + ";User ID=" + username + ";PWD=" + userpassword + ";Location=" + serverName + ":" + portNumber + "");
                    con.Open();
                    // OLE DB binds ? parameters by position, so the "@creator" name below is only
                    // a label. The filter keeps tables whose CREATOR equals the upper-cased
                    // username.
                    using (var cmd = new OleDbCommand("SELECT  CREATOR as TABLE_SCHEMA,NAME as TABLE_NAME FROM SYSIBM.SYSTABLES where CREATOR=?; ", con))
                    {
                        cmd.Parameters.AddWithValue("@creator", username.ToUpper());
                        var rParams = cmd.ExecuteReader();
                        if (rParams.HasRows)
                        {
                            dt.Load(rParams);
                        }
                        rParams.Close();
                    }
       
                    // Same creator filter as the lookup query, so every name read here has a
                    // matching row in dt.
                    using (var cmd = new OleDbCommand("SELECT NAME as TABLE_NAME FROM SYSIBM.SYSTABLES where CREATOR=?;", con))
                    {
                        cmd.Parameters.AddWithValue("@creator", username.ToUpper());
                        var sqlReader = cmd.ExecuteReader();
                        int count = 0;
                        while (sqlReader.Read())
                        {
                            count = count + 1;
                        }
                        sqlReader.Close();
                        // Re-executed for the same reason as in the other branches: the counting
                        // pass has already consumed the forward-only reader.
                        sqlReader = cmd.ExecuteReader();
                        strGrid = new string[count];

                        int intReport = 0;
                        int id = 0;
                        number = new string[count];
                        int coordinateY1 = 0;
                        if (sqlReader.HasRows)
                        {
                            while (sqlReader.Read())
                            {
                                string strReport = string.Empty;
                                for (int i = 0; i < sqlReader.FieldCount; i++)
                                {
                                    string columnName = sqlReader.GetName(i);
                                    string columnData = sqlReader.GetString(i);

                                    // Matched rows are not removed here, so a name repeated in dt
                                    // always resolves to its first schema.
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        if (columnData.ToUpper().Trim() == dr["TABLE_NAME"].ToString().ToUpper().Trim())
                                        {
                                            schemaName = dr["TABLE_SCHEMA"].ToString();
                                            break;

                                        }
                                    }
                                    if (coordinateY1 == 0)
                                    {
                                        coordinateY1 = 30;
                                        number[i] = coordinateY1.ToString();

                                        strReport = '{' + columnName + " : " + '"' + schemaName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';
                                    }
                                    else
                                    {
                                        coordinateY1 += 30;
                                        number[i] = coordinateY1.ToString();
                                        strReport = strReport + "{ " + columnName + " : " + '"' + schemaName + "." + columnData + '"' + ", Database :" + '"' + databaseName + '"' + ", DatabaseType :" + '"' + databaseType + '"' + ", PortNumber :" + '"' + portNumber.ToString() + '"' + ", Username :" + '"' + username + '"' + ", ServerName :" + '"' + serverName + '"' + ", Userpassword :" + '"' + userpassword + '"' + ", id :" + '"' + id.ToString() + '"' + ", coordinateY1" + ":" + '"' + number[i] + '"' + ",option" + ":" + '"' + option + '"' + ",visible" + ":" + '"' + Vis + '"';

                                    }
                                }

                                strReport += "}";
                                // One entry per row, indexed in read order, with id and
                                // coordinateY1 advancing together (0/30, 1/60, …).
                                strGrid[intReport] = strReport.ToString();
                                id = id + 1;
                                intReport = intReport + 1;
                            }
                        }
                    }
                }
                catch (Exception ex) 
                {
                    errorList[1] = ex.ToString();
                    strGrid = errorList;
                }
            }
            // Logged on both the success and the failure path, since each branch catches its own
            // exceptions.
            _logger.Debug("AppDataService.GetDataBaseTable method called.");
            return strGrid;
        }

        /// <summary>
        /// Returns the name unchanged when it is already a plain identifier (letter or underscore,
        /// then letters, digits, _ or $) or an already double-quoted identifier. Anything else is
        /// wrapped in double quotes with inner quotes doubled, so my-wh becomes "my-wh" and a"b
        /// becomes "a""b". Null is treated like an empty string.
        /// </summary>
        private static string SnowflakeIdentifier(string name)
        {
            name = name ?? string.Empty;
            if (Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_$]*$") || Regex.IsMatch(name, "^\"([^\"]|\"\")+\"$"))
            {
                return name;
            }
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Get Data Validation Object 
        /// </summary>
        /// <returns>it returns the data sources ordered by name.</returns>
        public IEnumerable<AppData> GetSourceForDataValidation()
        {
            _logger.Debug("AppDataService.GetSourceForDataValidation method calling.");
            // The query stays deferred until ToList below, so the filter, ordering and projection
            // all run as one repository query.
            var dataSource = _unitOfWork.GetRepository<ETL_datasource>().Queryable()
                .Where(x => !x.IsDeleted);

            // Orders by sourceName and projects only the id and name, leaving the other AppData
            // members at their defaults.
            var sourceList = dataSource.OrderBy(u => u.sourceName).Select(u => new AppData()
            {
                SourceId = u.SourceId,
                SourceName = u.sourceName
            }).ToList();
            _logger.Debug("AppDataService.GetSourceForDataValidation method called.");
            return sourceList;
        }


        /// <summary>
        /// Returns connections of the given source that are not deleted and whose Status is exactly
        /// "Authentication-Pass"; an unknown sourceId yields an empty list.
        /// </summary>
        public IEnumerable<AppData> SourceOfDataValidation(int sourceId)
        {
            _logger.Debug("AppDataService.SourceOfDataValidation method calling.");
            var sourceData = _unitOfWork.GetRepository<ETL_connection>().Queryable()
                .Where(x => !x.IsDeleted && x.SourceID == sourceId && x.Status=="Authentication-Pass");

            // connectionType is filled from the entity's DataSource column, and the list is
            // materialized before being returned.
            var sourceList = sourceData.Select(u => new AppData()
            {
                ConnectionId = u.ConnectionId,
                ConnectionName = u.ConnectionName,
                connectionType = u.DataSource,
                Status=u.Status
            }).ToList();
            _logger.Debug("AppDataService.SourceOfDataValidation method called.");
            return sourceList;
        }
    }
}
