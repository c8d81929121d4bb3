/*
 * Lists the tables of a connected database for seven kinds of source (IBM DB2 through OLE DB,
 * PostgreSQL, SQL Server, Oracle, MongoDB, MySQL and Snowflake) and turns each table into one
 * brace-wrapped text record that pairs the qualified table name with the caller's connection
 * settings. Each relational method follows the same path: it gets a connection string from
 * _commonService, loads schema/name pairs from a first query into a DataTable, and runs a second
 * name-only query twice, once to count rows and once to fill an array of that size. It then looks
 * each name up in the DataTable to recover its schema. Every record carries an id equal to its
 * position and a coordinateY1 that grows by 30 per table. Any exception makes a method return the
 * one-element array {"Error"} instead of a partial list, and an empty catalog gives an empty
 * array. The Snowflake path calls UseWarehouse on each command before it assigns that command's
 * query text.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using Snowflake.Data.Client;
using Npgsql;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one record per table owned by the login's schema in a DB2 catalog. It reads
        /// SYSIBM.SYSTABLES twice through the same OLE DB connection: first into a schema lookup
        /// table, then name by name to build the records.
        /// </summary>
        public string[] GetIBMDB2DataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            // Starts empty, so a catalog with no matching tables returns a zero-length array; the
            // catch replaces it with the error sentinel.
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            // A single "Error" element is how callers tell a failure apart from an empty table
            // list.
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            // bool.ToString() yields "False", so every record gets visible:"False".
            string visible = false.ToString();

            try
            {
                // The provider and the connection details both come from the string _commonService
                // builds from dataValue.
                string connString = _commonService.GetConnectionString(dataValue);
                OleDbConnection conn = new OleDbConnection(connString);
                conn.Open();

                // DB2 stores unquoted identifiers in upper case, so the login is uppercased before
                // it is compared with CREATOR; for example "etl_user" matches CREATOR "ETL_USER".
                // OLE DB binds "?" markers by position, so the parameter name given below plays no
                // part.
                using (OleDbCommand cmd = new OleDbCommand("SELECT  CREATOR as TABLE_SCHEMA,NAME as TABLE_NAME FROM SYSIBM.SYSTABLES where CREATOR=?; ", conn))
                {
                    cmd.Parameters.AddWithValue("?", dataValue.Username.ToUpper());
                    OleDbDataReader reader = cmd.ExecuteReader();
                    // Load runs only when rows exist, so an empty result leaves schema with no
                    // rows and the later lookup loop has nothing to scan.
                    if (reader.HasRows)
                        schema.Load(reader);
                    reader.Close();
                }

                // Same filter as the first query but one column, so FieldCount is 1 and each
                // record holds exactly one table entry.
                using (OleDbCommand cmd = new OleDbCommand("SELECT NAME as TABLE_NAME FROM SYSIBM.SYSTABLES where CREATOR=?;", conn))
                {
                    cmd.Parameters.AddWithValue("?", dataValue.Username.ToUpper());
                    OleDbDataReader reader = cmd.ExecuteReader();
                    // A data reader cannot report its row count up front, so this pass only counts
                    // rows to size tableName and yPos.
                    int count = 0;
                    while (reader.Read())
                    {
                        count = count + 1;
                    }
                    reader.Close();

                    // Re-executes the same query to read the rows that were just counted;
                    // tableName[i] stays in range as long as this run returns no more rows than
                    // the counting run.
                    reader = cmd.ExecuteReader();
                    tableName = new string[count];
                    // i indexes the output array and k becomes the record's id; both rise
                    // together, so the id equals the array position.
                    int i = 0;
                    int k = 0;
                    yPos = new string[count];

                    // j is the running Y coordinate and is not reset between rows: the first table
                    // gets 30, the second 60, the third 90.
                    int j = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Reset for each row, so every array slot holds exactly one
                            // brace-wrapped record.
                            string returnMessage = string.Empty;
                            for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                            {
                                // The column label (TABLE_NAME from the alias) becomes the key of
                                // the record's first pair.
                                string name = reader.GetName(rowIndex);
                                string value = reader.GetString(rowIndex);

                                // Case-insensitive, trimmed match against the first query's rows;
                                // the first matching row wins. Because both queries filter on
                                // CREATOR equal to the uppercased login, the schema found here is
                                // that uppercased login.
                                foreach (DataRow row1 in schema.Rows)
                                {
                                    if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                    {
                                        tableSchema = row1["TABLE_SCHEMA"].ToString();
                                        break;
                                    }

                                }
                                // j is 0 only for the very first table of the result, which takes
                                // the assignment branch. Later tables take the += branch; since
                                // returnMessage is empty at that point, the append acts like an
                                // assignment, but those records begin with "{ " (with a space).
                                if (j == 0)
                                {
                                    j = 30;
                                    yPos[rowIndex] = j.ToString();
                                    // Record layout: the column label as key with "schema.table"
                                    // as value, then the connection settings, the id, the Y
                                    // coordinate, the authentication and service fields, and
                                    // visible. Keys are unquoted and values are wrapped in double
                                    // quotes.
                                    returnMessage = "{" + name + " : \"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                            + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                            + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                            + k.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                }
                                else
                                {
                                    j = j + 30;
                                    yPos[rowIndex] = j.ToString();
                                    returnMessage += "{ " + name + " : \"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                       + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                       + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                       + k.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                }
                            }
                            // Closes the record opened in the branch above, one brace pair per
                            // table.
                            returnMessage += "}";
                            tableName[i] = returnMessage.ToString();
                            k++;
                            i++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception goes only to the console, and the caller receives the sentinel
                // instead of any rows already built.
                Console.WriteLine(ex);
                tableName = returnMessageError;
            }
            return tableName;
        }

        /// <summary>
        /// Returns one record per table outside PostgreSQL's own system schemas. Both queries share
        /// the same filter and ordering, so row i of the schema table lines up with row i of the
        /// name query, and the positional check below relies on that.
        /// </summary>
        public string[] GetPostgreDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                _logger.Debug($"AppDataService.GetSchemaTable method calling.");
                string connString =  _commonService.GetConnectionString(dataValue);
                NpgsqlConnection conn = new NpgsqlConnection(connString);
                conn.Open();

                // PostgreSQL folds unquoted identifiers to lower case, so the quoted aliases keep
                // the column labels upper case, as the DataRow lookups expect. Ordering by schema
                // and then name fixes the row order that both queries share.
                string commandSql = "SELECT table_schema AS \"TABLE_SCHEMA\",TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.tables where table_schema NOT IN ('pg_catalog','information_schema') order by TABLE_SCHEMA,TABLE_NAME";

                using (NpgsqlCommand cmd = new NpgsqlCommand(commandSql, conn))
                {
                    NpgsqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                        schema.Load(reader);
                    reader.Close();
                }
                // Same filter and order as the first query but with only the name column, so
                // FieldCount is 1.
                using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.tables where table_schema NOT IN ('pg_catalog','information_schema') order by TABLE_SCHEMA,TABLE_NAME", conn))
                {
                    NpgsqlDataReader reader = cmd.ExecuteReader();
                    // Counting pass that sizes tableName and yPos before the rows are read again
                    // at the next ExecuteReader.
                    int count = 0;
                    while (reader.Read())
                    {
                        count = count + 1;
                    }
                    reader.Close();
                    // Second execution of the same command, which returns the rows that were just
                    // counted.
                    reader = cmd.ExecuteReader();
                    tableName = new string[count];
                    int i = 0;
                    int k = 0;
                    yPos = new string[count];
                    int j = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string returnMessage = string.Empty;
                            for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                            {
                                string name = reader.GetName(rowIndex);
                                string value = reader.GetString(rowIndex);

                                // Name-only lookup: when one table name appears in several
                                // schemas, this loop always stops at the first of them.
                                foreach (DataRow row1 in schema.Rows)
                                {
                                    if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                    {
                                        tableSchema = row1["TABLE_SCHEMA"].ToString();
                                        break;
                                    }

                                }
                                // Positional override using the shared ordering. For example, with
                                // audit.users and public.users, the loop above returns "audit" for
                                // both rows, but this check gives row 0 "audit" and row 1
                                // "public". The bounds check keeps schema.Rows[i] in range, and
                                // the comparison is case-sensitive.
                                if (i < schema.Rows.Count && value == schema.Rows[i]["TABLE_NAME"].ToString())
                                {
                                    tableSchema = schema.Rows[i]["TABLE_SCHEMA"].ToString();
                                }
                                // The first table of the result starts the Y coordinate at 30;
                                // every later one adds 30 to the running j.
                                if (j == 0)
                                {
                                    j = 30;
                                    yPos[rowIndex] = j.ToString();
                                    // The key is uppercased here; with the quoted alias it is
                                    // already TABLE_NAME.
                                    returnMessage = "{" + name.ToUpper() + " : \"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                            + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                            + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                            + k.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                }
                                else
                                {
                                    j = j + 30;
                                    yPos[rowIndex] = j.ToString();
                                    // Same record layout as the first branch, appended to the
                                    // empty per-row string; later records begin with "{ ".
                                    returnMessage += "{ " + name.ToUpper() + " : \"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                       + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                       + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                       + k.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                }
                            }
                            returnMessage += "}";
                            // The slot index i equals the id written in the record, since k and i
                            // rise together.
                            tableName[i] = returnMessage.ToString();
                            k++;
                            i++;
                        }
                    }
                }
                // Reached only on success; the error path returns without this call.
                conn.Close();
            }
            catch (Exception)
            {
                // The exception is neither logged nor rethrown; the sentinel is the only signal.
                tableName = returnMessageError;
            }
            return tableName;
        }
        /// <summary>
        /// Returns one record per table in INFORMATION_SCHEMA.TABLES of the requested SQL Server
        /// database, qualified with its schema. A matched schema row is removed after use, so
        /// repeated table names are paired with successive schemas.
        /// </summary>
        public string[] GetSQLServerDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                DataTable dtTables = new DataTable();
                _logger.Debug($"AppDataService.GetSchemaTable method calling.");
                // The using block closes the connection when the method leaves it, on both the
                // success and the exception path.
                using (SqlConnection conn = new SqlConnection())
                {

                    
                    conn.ConnectionString =  _commonService.GetConnectionString(dataValue);
                    conn.Open();

                    // The database name is placed in a bracketed identifier, with any "]" doubled
                    // so it cannot end the brackets early: "a]b" becomes "[a]]b]". USE produces no
                    // result set, so the reader sees only the SELECT results from this same batch.
                    using (SqlCommand cmd = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT TABLE_SCHEMA,TABLE_NAME  FROM INFORMATION_SCHEMA.TABLES order by TABLE_NAME;", conn))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                            schema.Load(reader);
                        reader.Close();
                    }
                    // Same database switch and ordering by TABLE_NAME, but only the name column is
                    // returned, so FieldCount is 1.
                    using (SqlCommand cmd = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.TABLES order by TABLE_NAME;", conn))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        // Counting pass that sizes the arrays; the command runs again below to
                        // read the names.
                        int count = 0;
                        while (reader.Read())
                        {
                            count = count + 1;
                        }
                        reader.Close();

                        reader = cmd.ExecuteReader();
                        tableName = new string[count];
                        int i = 0;
                        int k = 0;
                        yPos = new string[count];
                        int j = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string returnMessage = string.Empty;
                                for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                                {
                                    string name = reader.GetName(rowIndex);
                                    string value = reader.GetString(rowIndex);

                                    // Matching is case-insensitive and trimmed, and the first
                                    // remaining row with that name supplies the schema.
                                    foreach (DataRow row1 in schema.Rows)
                                    {
                                        if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                        {
                                            tableSchema = row1["TABLE_SCHEMA"].ToString();
                                            // Removing the matched row lets a name that exists in
                                            // two schemas take a different schema each time. For
                                            // example, with dbo.Orders and sales.Orders, the first
                                            // Orders row takes dbo and removes that row, so the
                                            // second Orders row finds sales. The break right after
                                            // the removal ends the enumeration before it can
                                            // continue over the changed collection.
                                            schema.Rows.Remove(row1);
                                            break;
                                        }

                                    }
                                    if (j == 0)
                                    {
                                        j = 30;
                                        yPos[rowIndex] = j.ToString();
                                        // Besides the fields used for the other sources, this
                                        // record adds an "Authentication" pair holding the same
                                        // value as AuthenticationType. The id is i, the array
                                        // position.
                                        returnMessage = "{" + name + ":\"" + tableSchema + "." + value
                                                          + "\", Authentication :\"" + dataValue.AuthenticationType
                                                          + "\", Database :\"" + dataValue.DatabaseName
                                                          + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                          + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                          + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                          + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                    else
                                    {
                                        j = j + 30;
                                        yPos[rowIndex] = j.ToString();
                                        returnMessage += "{" + name + ":\"" + tableSchema + "." + value
                                                          + "\", Authentication :\"" + dataValue.AuthenticationType
                                                          + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\""
                                                          + dataValue.DataBaseType + "\", PortNumber :\""
                                                          + dataValue.PortNumber.ToString() + "\", Username :\""
                                                          + dataValue.Username + "\", ServerName :\""
                                                          + dataValue.ServerName + "\", Userpassword :\""
                                                          + dataValue.Userpassword + "\", id :\""
                                                          + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                }
                                returnMessage += "}";
                                // One record per table in name order, so tableName follows
                                // INFORMATION_SCHEMA order by TABLE_NAME.
                                tableName[i] = returnMessage.ToString();
                                k++;
                                i++;
                            }
                        }
                    }
                }

            }
            catch
            {
                // A bare catch turns any failure, including a failed Open or a bad database name,
                // into the sentinel.
                tableName = returnMessageError;
            }
            return tableName;
        }
        /// <summary>
        /// Returns one record per table visible in the dba_tables view, qualified with its owner.
        /// Owners are consumed row by row through removal, as in the SQL Server method.
        /// </summary>
        public string[] GetOracleDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                string connString =  _commonService.GetConnectionString(dataValue);
                using (OracleConnection conn = new OracleConnection(connString))
                {
                    // dba_tables lists tables of every owner, so the login needs access to that
                    // view. Neither query has an ORDER BY, so row order is whatever the server
                    // returns.
                    using (OracleCommand cmd = new OracleCommand("SELECT owner as TABLE_SCHEMA,table_name as TABLE_NAME FROM dba_tables", conn))
                    {
                        // Opening inside the first command's block still leaves the connection
                        // open after that command is disposed; the connection is closed by the
                        // outer using.
                        conn.Open();
                        OracleDataReader reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                            schema.Load(reader);
                        reader.Close();
                    }
                    using (OracleCommand cmd = new OracleCommand("SELECT table_name as TABLE_NAME FROM dba_tables", conn))
                    {
                        // Opens only when the connection is closed, so the connection opened for
                        // the first query is normally reused.
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
                        OracleDataReader reader = cmd.ExecuteReader();
                        int count = 0;
                        while (reader.Read())
                        {
                            count = count + 1;
                        }
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        tableName = new string[count];
                        int i = 0;
                        int k = 0;
                        yPos = new string[count];
                        int j = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string returnMessage = string.Empty;
                                for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                                {
                                    string name = reader.GetName(rowIndex);
                                    string value = reader.GetString(rowIndex);

                                    foreach (DataRow row1 in schema.Rows)
                                    {
                                        // Oracle stores unquoted names in upper case, and the
                                        // match also uppercases and trims both sides, so case
                                        // differences do not break the lookup.
                                        if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                        {
                                            tableSchema = row1["TABLE_SCHEMA"].ToString();
                                            // As in the SQL Server method, removing the used row
                                            // spreads a repeated table name across its owners, and
                                            // the break prevents further enumeration after the
                                            // removal.
                                            schema.Rows.Remove(row1);
                                            break;
                                        }

                                    }
                                    if (j == 0)
                                    {
                                        j = 30;
                                        yPos[rowIndex] = j.ToString();
                                        // This record puts ServiceName and ServiceId right after
                                        // Userpassword and repeats them near the end, alongside
                                        // the fields the other sources share.
                                        returnMessage = "{" + name + ":\"" + tableSchema + "." + value
                                                          + "\",Database :\"" + dataValue.DatabaseName
                                                          + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                          + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                          + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\""
                                                          + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\", id :\""
                                                          + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                    else
                                    {
                                        j = j + 30;
                                        yPos[rowIndex] = j.ToString();
                                        returnMessage += "{" + name + ":\"" + tableSchema + "." + value
                                                           + "\", Database :\"" + dataValue.DatabaseName
                                                           + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                           + dataValue.PortNumber.ToString() + "\", Username :\""
                                                           + dataValue.Username + "\", ServerName :\""
                                                           + dataValue.ServerName + "\", Userpassword :\""
                                                           + dataValue.Userpassword + "\", ServiceName :\""
                                                           + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\", id :\""
                                                           + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                }
                                returnMessage += "}";
                                // The output follows the server's row order for dba_tables, and id
                                // and slot index are both i.
                                tableName[i] = returnMessage.ToString();
                                k++;
                                i++;
                            }
                        }
                    }
                }

            }
            catch
            {
                tableName = returnMessageError;
            }
            return tableName;
        }

        /// <summary>
        /// Returns one record per collection in the named MongoDB database. Collections have no
        /// schema, so the database name stands in the schema position of the qualified name.
        /// </summary>
        public string[] GetMongoDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                string connString =  _commonService.GetConnectionString(dataValue);
                // The client is built from the same connection-string helper the relational
                // methods use.
                var client = new MongoClient(connString);
                var dbs = client.ListDatabases().ToList();

                // GetDatabase only creates a handle, so a missing database name leads to an empty
                // collection list rather than an exception here.
                var db = client.GetDatabase(dataValue.DatabaseName);
                List<string> collectionList = new List<string>();

                int k = 0;
                int j = 0;
                // .Result blocks until the asynchronous listing finishes, and a failure reaches
                // the catch as an exception. Each collection document's "name" field gives the
                // collection name, and AsString throws if that field is not a string.
                foreach (var collection in db.ListCollectionsAsync().Result.ToListAsync().Result)
                {
                    string collName = collection["name"].AsString;
                    collectionList.Add(collName);
                }
                // The list is already complete, so the array is sized from it directly without the
                // count-then-reread pass the relational methods need.
                tableName = new string[collectionList.Count];
                for (int i = 0; i < collectionList.Count; i++)
                {
                    string returnMessage = string.Empty;
                    string collName = collectionList[i];
                    // Only the first collection takes this branch. j starts at 0 and becomes 30,
                    // then rises by 30 for each later collection: 30, 60, 90.
                    if (j == 0)
                    {
                        j = 30;
                        // The key is the literal TABLE_NAME, and the value is
                        // "database.collection", for example "shop.orders" for collection orders
                        // in database shop.
                        returnMessage = "{ TABLE_NAME : \"" + dataValue.DatabaseName + "." + collName + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                + i.ToString() + "\", coordinateY1:\"" + j.ToString() + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                    }
                    else
                    {
                        j = j + 30;
                        returnMessage += "{ " + " TABLE_NAME : \"" + dataValue.DatabaseName + "." + collName + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                           + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                           + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                           + i.ToString() + "\", coordinateY1:\"" + j.ToString() + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";
                    }
                    returnMessage += "}";
                    // k and i rise together, so the slot index equals the id written into the
                    // record.
                    tableName[k] = returnMessage.ToString();
                    k++;
                }
            }
            catch
            {
                tableName = returnMessageError;
            }

            return tableName;
        }
        /// <summary>
        /// Returns one record per table in the MySQL database named in dataValue. In MySQL a schema
        /// is a database, so both queries filter table_schema by that name.
        /// </summary>
        public string[] GetMySQLDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug($"AppDataService.GetMySQLDataBaseTableData method calling.");
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                string connString =  _commonService.GetConnectionString(dataValue);

                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    // The database name is bound as @schema rather than joined into the SQL text,
                    // and the table names come back in alphabetical order.
                    using (MySqlCommand cmd = new MySqlCommand("SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.Tables where table_schema = @schema order by TABLE_NAME", conn))
                    {
                        cmd.Parameters.AddWithValue("@schema", dataValue.DatabaseName);

                        conn.Open();
                        MySqlDataReader reader = cmd.ExecuteReader();
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                            schema.Load(reader);
                        reader.Close();
                    }
                    // Same filter and ordering with only the name column, so FieldCount is 1 and
                    // the rows line up with the first query.
                    using (MySqlCommand cmd = new MySqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.Tables where table_schema = @schema order by TABLE_NAME", conn))
                    {
                        cmd.Parameters.AddWithValue("@schema", dataValue.DatabaseName);

                        MySqlDataReader reader = cmd.ExecuteReader();
                        // Counting pass that sizes tableName and yPos; the command runs again
                        // right after to read the names.
                        int count = 0;
                        while (reader.Read())
                        {
                            count = count + 1;
                        }
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        tableName = new string[count];
                        int i = 0;
                        int k = 0;
                        yPos = new string[count];
                        object colNames = new object();
                        int j = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string returnMessage = string.Empty;
                                for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                                {
                                    string name = reader.GetName(rowIndex);
                                    string value = reader.GetString(rowIndex);

                                    // Every row shares the filtered schema, so the first match
                                    // always yields the database name from dataValue.
                                    foreach (DataRow row1 in schema.Rows)
                                    {
                                        if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                        {
                                            tableSchema = row1["TABLE_SCHEMA"].ToString();
                                            break;
                                        }

                                    }
                                    // j is 0 only for the first table, which gets coordinateY1 30;
                                    // later tables get 60, 90 and so on.
                                    if (j == 0)
                                    {
                                        j = 30;
                                        yPos[rowIndex] = j.ToString();
                                        returnMessage = "{" + name + ":\"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                                + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                                + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                                + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                    else
                                    {
                                        j = j + 30;
                                        yPos[rowIndex] = j.ToString();
                                        returnMessage += "{" + name + ":\"" + tableSchema + "." + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                           + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                           + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                           + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\"";

                                    }
                                }
                                returnMessage += "}";
                                // The id written in each record is i, which is also this slot
                                // index.
                                tableName[i] = returnMessage.ToString();
                                k++;
                                i++;
                            }
                        }
                        reader.Close();
                    }
                    conn.Dispose();
                }

            }
            catch
            {
                tableName = returnMessageError;
            }
            // Logged on both the success path and the error path, since the catch does not return
            // early.
            _logger.Debug($"AppDataService.GetMySQLDataBaseTableData method called.");
            return tableName;
        }
        /// <summary>
        /// Returns one record per table that has column entries in the Snowflake schema given by
        /// dataValue.DBSchema. Each query runs on a command that UseWarehouse has already used to
        /// select the warehouse.
        /// </summary>
        private string[] GetSnoflakeServerDataBaseTableData(ConnectionAllFormDataInformation dataValue)
        {
            string[] tableName = new string[0];
            string[] yPos = new string[0];
            string[] columnName = new string[0];
            string[] returnMessageError = new string[] { "Error" };
            DataTable schema = new DataTable();
            string tableSchema = string.Empty;
            string visible = false.ToString();

            try
            {
                DataTable dtTables = new DataTable();
                _logger.Debug($"AppDataService.GetSchemaTable method calling.");
                // The using block disposes the connection on exit, including when an exception
                // leaves the method.
                using (var conn = new SnowflakeDbConnection())
                {

                    string con =  _commonService.GetConnectionString(dataValue);
                    conn.ConnectionString = con;
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // UseWarehouse overwrites CommandText and clears its own parameter, so it
                        // must run before the query text and schema parameter are set on this
                        // command.
                        UseWarehouse(cmd, dataValue.Warehouse);
                        // The inner join with information_schema.columns yields one row per
                        // column, and distinct collapses them back to one row per table. A table
                        // with five columns gives five joined rows but one result row, and a table
                        // with no column entries is left out.
                        cmd.CommandText = "select distinct t.table_schema,t.table_name from information_schema.tables t inner join information_schema.columns c on c.table_schema = t.table_schema and c.table_name = t.table_name where t.table_schema = ? order by t.table_schema,t.table_name; ";
                        var schemaParameter = cmd.CreateParameter();
                        // The parameter named "1" is bound to the first "?" marker in the query
                        // text.
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        // A null DBSchema is sent as DBNull.Value, because a null Value is not a
                        // valid parameter value for ADO.NET.
                        schemaParameter.Value = (object)dataValue.DBSchema ?? DBNull.Value;
                        cmd.Parameters.Add(schemaParameter);
                        var reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                            schema.Load(reader);
                        reader.Close();
                    }
                    using (var cmd = conn.CreateCommand())
                    {
                        UseWarehouse(cmd, dataValue.Warehouse);
                        // Same schema filter and ordering by name, but returning only the name
                        // column, so FieldCount is 1 and each record holds one table.
                        cmd.CommandText = "select distinct t.table_name from information_schema.tables t inner join information_schema.columns c on c.table_name = t.table_name where t.table_schema = ? order by t.table_name; ";
                        var schemaParameter = cmd.CreateParameter();
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = (object)dataValue.DBSchema ?? DBNull.Value;
                        cmd.Parameters.Add(schemaParameter);
                        var reader = cmd.ExecuteReader();
                        // Counting pass that sizes the arrays before the second ExecuteReader
                        // reads the names.
                        int count = 0;
                        while (reader.Read())
                        {
                            count = count + 1;
                        }
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        tableName = new string[count];
                        int i = 0;
                        int k = 0;
                        yPos = new string[count];
                        int j = 0;
                        // There is no HasRows check here; on an empty result Read returns false at
                        // once and tableName stays a zero-length array.
                        while (reader.Read())
                        {
                            string returnMessage = string.Empty;
                            for (int rowIndex = 0; rowIndex < reader.FieldCount; rowIndex++)
                            {
                                string name = reader.GetName(rowIndex);
                                string value = reader.GetString(rowIndex);

                                foreach (DataRow row1 in schema.Rows)
                                {
                                    if (value.ToUpper().Trim() == row1["TABLE_NAME"].ToString().ToUpper().Trim())
                                    {
                                        tableSchema = row1["TABLE_SCHEMA"].ToString();
                                        break;
                                    }

                                }
                                if (j == 0)
                                {
                                    j = 30;
                                    yPos[rowIndex] = j.ToString();
                                    // The name is qualified with dataValue.DatabaseName, not with
                                    // the schema found above. Snowflake records add AccountName,
                                    // DBSchema, Role and Warehouse after the shared fields, plus
                                    // the extra "Authentication" pair.
                                    returnMessage = "{" + name + ":\"" + dataValue.DatabaseName + "." + value
                                                      + "\", Authentication :\"" + dataValue.AuthenticationType
                                                      + "\", Database :\"" + dataValue.DatabaseName
                                                      + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\""
                                                      + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\""
                                                      + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", id :\""
                                                      + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\",AccountName: \"" + dataValue.AccountName + "\",DBSchema: \"" + dataValue.DBSchema + "\",Role: \"" + dataValue.Role + "\",Warehouse: \"" + dataValue.Warehouse + "\"";

                                }
                                else
                                {
                                    j = j + 30;
                                    yPos[rowIndex] = j.ToString();
                                    returnMessage += "{" + name + ":\"" + dataValue.DatabaseName + "." + value
                                                      + "\", Authentication :\"" + dataValue.AuthenticationType
                                                      + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\""
                                                      + dataValue.DataBaseType + "\", PortNumber :\""
                                                      + dataValue.PortNumber.ToString() + "\", Username :\""
                                                      + dataValue.Username + "\", ServerName :\""
                                                      + dataValue.ServerName + "\", Userpassword :\""
                                                      + dataValue.Userpassword + "\", id :\""
                                                      + i.ToString() + "\", coordinateY1:\"" + yPos[rowIndex] + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",visible:\"" + visible + "\",AccountName: \"" + dataValue.AccountName + "\",DBSchema: \"" + dataValue.DBSchema + "\",Role: \"" + dataValue.Role + "\",Warehouse: \"" + dataValue.Warehouse + "\"";

                                }
                            }
                            returnMessage += "}";
                            // Slot index and id are both i; k rises alongside without being used
                            // in the record.
                            tableName[i] = returnMessage.ToString();
                            k++;
                            i++;
                        }
                    }
                }

            }
            catch (Exception)
            {
                tableName = returnMessageError;
            }
            return tableName;
        }

        /// <summary>
        /// Selects the Snowflake warehouse for the session by running USE WAREHOUSE on the given
        /// command. IDENTIFIER(?) lets the warehouse name be bound as a parameter instead of being
        /// placed in the SQL text, and a null name is sent as DBNull.Value.
        /// </summary>
        private static void UseWarehouse(IDbCommand cmd, string warehouse)
        {
            cmd.CommandText = "USE WAREHOUSE IDENTIFIER(?)";
            var warehouseParameter = cmd.CreateParameter();
            warehouseParameter.ParameterName = "1";
            warehouseParameter.DbType = DbType.String;
            warehouseParameter.Value = (object)warehouse ?? DBNull.Value;
            cmd.Parameters.Add(warehouseParameter);
            // The statement runs immediately, so the warehouse is active before the caller assigns
            // and runs its own query on the same command.
            cmd.ExecuteNonQuery();
            // Clearing the parameters leaves the command empty, so the caller's own parameter
            // named "1" is the only one bound to its query.
            cmd.Parameters.Clear();
        }
    }
}
