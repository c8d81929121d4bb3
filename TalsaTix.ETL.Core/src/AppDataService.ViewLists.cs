/*
 * Lists the table or view names of stored database connections for MySQL, Oracle, SQL Server,
 * PostgreSQL, IBM DB2 (through OLE DB) and Snowflake, and probes stored MongoDB connections.
 * GetViewEntity and SourceOfSchemaChangeFetchTableName load connection settings by id through
 * _commonService and pass each set through CheckServiceIdServiceName. They then route on the
 * DataBaseType string to a per-engine method and collect one string array per connection. Each
 * per-engine method builds its connection string from those settings and runs a catalog query once
 * to count rows. It runs the query again to fill an array of exactly that size with brace-wrapped
 * text entries that pair a name with the connection settings, and returns the single entry "Error"
 * on any exception. TestConnection loads settings the same way and only contacts MongoDB servers.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Npgsql;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using Snowflake.Data.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        #region Get EntityTables Information Oracle

        /// <summary>
        /// Returns one text entry per row of Oracle's dba_tables, so the list spans every owner in
        /// the database rather than the schema of dataValue. The result is an empty array when
        /// there are no rows and {"Error"} when anything throws.
        /// </summary>
        public string[] GetEntityTableOracle(ConnectionAllFormDataInformation dataValue)
        {
            // Stays the empty array when the query returns no rows, so callers get length 0 for an
            // empty catalog and the one-element error array only on failure.
            var rowName = new string[] { };
            // Returned in place of the result on any exception; a caller then sees the single
            // entry "Error" instead of entries that start with a brace.
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            string stringTest = false.ToString();
            try
            {
                // Built from the stored settings in dataValue; an exception here is caught below
                // like any query failure.
                var conStr = _commonService.GetConnectionString(dataValue);
                using (var connection = new OracleConnection(conStr))
                {
                    using (var command = new OracleCommand("SELECT table_name as TABLE_NAME FROM dba_tables", connection))
                    {
                        // Opened once inside this using block; it stays open when the first
                        // command is disposed, so the second command normally runs on the same
                        // open connection.
                        connection.Open();
                        var reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            //Apply the schema table to the DataTable
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }
                    using (var cmd = new OracleCommand("SELECT table_name as TABLE_NAME FROM dba_tables", connection))
                    {
                        // Reopens the connection only if it is no longer open, so the second
                        // command never runs on a closed connection.
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }
                        OracleDataReader reader = cmd.ExecuteReader();
                        var columnsCount = 0;
                        // First pass only counts rows, in columnsCount, so the result array can be
                        // sized exactly; for a catalog of 3 tables it ends at 3.
                        while (reader.Read())
                        {
                            columnsCount++;
                        }
                        reader.Close();
                        // Closing and re-executing is needed because a data reader reads forward
                        // only; the second reader supplies the values for the slots counted above.
                        reader = cmd.ExecuteReader();
                        // One slot per counted row; if the second execution returned more rows
                        // than the first, the write below would run past the end and the catch
                        // would return {"Error"}.
                        rowName = new string[columnsCount];
                        var count = 0;
                        var queryCount = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var termsValue = string.Empty;
                                // termsValue is rebuilt from scratch on each column, so only the
                                // last column's text survives. The query selects the single
                                // TABLE_NAME column, so each entry carries one table name.
                                // GetString throws on a NULL value, which lands in the catch and
                                // turns the whole result into {"Error"}.
                                for (var i = 0; i < reader.FieldCount; i++)
                                {
                                    var columnName = reader.GetName(i);
                                    var rowValue = reader.GetString(i);
                                    // Produces brace-wrapped key:"value" text with unquoted keys,
                                    // so it is not strict JSON. For table ORDERS in database SALES
                                    // it begins {TABLE_NAME:"ORDERS",Database :"SALES",
                                    // DatabaseType :"Oracle", PortNumber :"1521", …. ServiceName
                                    // and ServiceId are written twice with the same values.
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\",Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\"" + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                // Closes the brace opened at the start of termsValue; without it
                                // the entry would end after the last ServiceName value.
                                termsValue = termsValue + "}";
                                // queryCount fills the array in the order the database returns
                                // rows; the query has no ORDER BY, so that order is whatever the
                                // server yields.
                                rowName[queryCount] = termsValue.ToString();
                                count++;
                                queryCount = queryCount + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure while connecting, querying or reading discards the entries built so
                // far and returns {"Error"}; the exception itself is not kept or logged here.
                rowName = erroString;
            }
            return rowName;
        }
        #endregion
        #region Get EntityTables Information MySQL

        /// <summary>
        /// Lists the distinct table names of the MySQL schema named by dataValue.DatabaseName from
        /// information_schema.tables, one text entry per name. The result is empty when the schema
        /// has no tables and {"Error"} on any exception.
        /// </summary>
        public string[] GetEntityTableMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityViewMySQL method calling.");
            var rowName = new string[] { };
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            try
            {
                var conStr = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection connection = new MySqlConnection(conStr))
                {
                    // The schema is bound through @schema from DatabaseName, so the value travels
                    // as a parameter and is not spliced into the SQL text.
                    using (MySqlCommand mC = new MySqlCommand("SELECT distinct TABLE_NAME FROM information_schema.tables WHERE table_schema = @schema", connection))
                    {
                        mC.Parameters.AddWithValue("@schema", dataValue.DatabaseName);
                        // The connection opens here, after the command is built; the second using
                        // block below runs on this same open connection.
                        connection.Open();
                        MySqlDataReader mySqlDataReader = mC.ExecuteReader();
                        mySqlDataReader.Close();
                        mySqlDataReader = mC.ExecuteReader();
                        if (mySqlDataReader.HasRows)
                        {
                            //Apply the schema table to the DataTable
                            dataTable.Load(mySqlDataReader);
                        }
                        mySqlDataReader.Close();
                    }
                    using (MySqlCommand mC = new MySqlCommand("SELECT distinct TABLE_NAME FROM INFORMATION_SCHEMA.tables where table_schema = @schema", connection))
                    {
                        mC.Parameters.AddWithValue("@schema", dataValue.DatabaseName);
                        // No State check is made here, so this command relies on the connection
                        // opened in the first block still being open.
                        MySqlDataReader mySqlDataReader = mC.ExecuteReader();
                        var columnsCount = 0;
                        // Counting pass: a schema with 12 tables leaves columnsCount at 12, and
                        // the reader is then closed and re-executed to read the names.
                        while (mySqlDataReader.Read())
                        {
                            columnsCount++;
                        }
                        mySqlDataReader.Close();
                        mySqlDataReader = mC.ExecuteReader();
                        // Sized from the counting pass; with zero tables this is a zero-length
                        // array and the loop below never runs.
                        rowName = new string[columnsCount];
                        var queryCount = 0;
                        var dataLog = new object();
                        if (mySqlDataReader.HasRows)
                        {
                            while (mySqlDataReader.Read())
                            {
                                var termsValue = string.Empty;
                                for (var i = 0; i < mySqlDataReader.FieldCount; i++)
                                {
                                    var columnName = mySqlDataReader.GetName(i);
                                    var rowValue = mySqlDataReader.GetString(i);
                                    // Each entry is keyed by the column name the reader reports,
                                    // then the connection fields. For table customers in schema
                                    // shop it begins {TABLE_NAME:"customers", Database :"shop",
                                    // DatabaseType :"MySQL", …. Unlike the Oracle entries,
                                    // ServiceName and ServiceId appear only once, after
                                    // AuthenticationType.
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                termsValue = termsValue + "}";
                                rowName[queryCount] = termsValue.ToString();
                                queryCount = queryCount + 1;
                            }
                        }
                        mySqlDataReader.Close();
                    }
                    connection.Dispose();
                }
            }
            catch { rowName = erroString; }
            _logger.Debug("AppDataService.GetEntityViewMySQL method called.");
            return rowName;
        }

        #endregion
        #region Get EntityView Information
        /// <summary>
        /// Collects view lists for every stored setting set under connectionId: one array per
        /// supported engine, in the order the settings come back.
        /// </summary>
        public List<string[]> GetViewEntity(int connectionId)
        {
            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };

            // Loads the settings for connectionId, handing over the unit of work, logger and
            // encryption service; there is no try here, so a failure while loading propagates to
            // the caller.
            List<ConnectionAllFormDataInformation> connectionInformationList =
                    _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            connectionInformationList.ForEach(dataBaseData =>
            {
                // Reassigning the lambda parameter only changes the local reference; the object
                // returned by CheckServiceIdServiceName is what the per-engine method receives.
                dataBaseData = CheckServiceIdServiceName(dataBaseData);
                // Matching is exact and case-sensitive, so "mysql" or "PostgreSQL" match no case
                // and add nothing. MongoDB and any unlisted type also add nothing, so termsList
                // can hold fewer arrays than there are settings, and its positions need not line
                // up with them.
                switch (dataBaseData.DataBaseType)
                {
                    case "MySQL":
                        rowName = GetEntityViewMySQL(dataBaseData); termsList.Add(rowName);
                        break;
                    case "Oracle":
                        rowName = GetEntityViewOracle(dataBaseData); termsList.Add(rowName);
                        break;
                    case "MongoDB":
                        break;
                    case "SQLServer":
                        rowName = GetEntityViewSQLServer(dataBaseData); termsList.Add(rowName);
                        break;
                    case "Postgre":
                        rowName = GetEntityViewPostGre(dataBaseData); termsList.Add(rowName);
                        break;
                    case "IBMDB2":
                        rowName = GetEntityViewIBMDB2(dataBaseData); termsList.Add(rowName);
                        break;
                    case "SnowflakeDB":
                        rowName = GetEntityViewSnowFlakeServer(dataBaseData); termsList.Add(rowName);
                        break;
                }
            });

            // Each element is one connection's array: view entries, an empty array when there are
            // no views, or {"Error"} when that connection failed.
            return termsList;
        }
        #endregion
        #region Get EntityView Oracle Information
        /// <summary>
        /// Lists views from Oracle's ALL_VIEWS with DISTINCT on the name, so two owners with a view
        /// of the same name yield a single entry; the result is empty for no views and {"Error"} on
        /// any exception.
        /// </summary>
        public string[] GetEntityViewOracle(ConnectionAllFormDataInformation dataValue)
        {
            string[] rowName = new string[] { };
            string[] erroString = { "Error" };
            DataTable dataTable = new DataTable();
            string stringTest = false.ToString();
            try
            {
                var conStr = _commonService.GetConnectionString(dataValue);
                using (OracleConnection conection = new OracleConnection(conStr))
                {
                    using (OracleCommand mC = new OracleCommand($"SELECT distinct view_name as TABLE_NAME FROM ALL_VIEWS", conection))
                    {
                        // Opened before the first reader; the second block below runs on this same
                        // connection unless it has closed in between.
                        conection.Open();
                        OracleDataReader reader = mC.ExecuteReader();
                        if (reader.HasRows)
                        {
                            //Apply the schema table to the DataTable
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }
                    using (OracleCommand mC = new OracleCommand($"SELECT distinct view_name as TABLE_NAME FROM ALL_VIEWS", conection))
                    {
                        // Reopens only when closed, so the counting and reading passes below
                        // always run on an open connection.
                        if (conection.State == ConnectionState.Closed)
                        {
                            conection.Open();
                        }
                        OracleDataReader reader = mC.ExecuteReader();
                        var columnsCount = 0;
                        // Counting pass over the distinct view names; the reader is closed and the
                        // query executed again because a reader cannot rewind.
                        while (reader.Read())
                        {
                            columnsCount++;
                        }
                        reader.Close();
                        reader = mC.ExecuteReader();
                        // Exactly one slot per counted view, so the array length equals the number
                        // of entries for a caller to iterate.
                        rowName = new string[columnsCount];
                        var count = 0;
                        var queryCount = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var termsValue = string.Empty;
                                for (var i = 0; i < reader.FieldCount; i++)
                                {
                                    var columnName = reader.GetName(i);
                                    var rowValue = reader.GetString(i);
                                    // Same layout as the Oracle table entries: key TABLE_NAME from
                                    // the alias, then Database, DatabaseType, PortNumber,
                                    // Username, ServerName, Userpassword, ServiceName and
                                    // ServiceId, with the last two repeated after
                                    // AuthenticationType.
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\",Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\"" + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                termsValue = termsValue + "}";
                                rowName[queryCount] = termsValue.ToString();
                                count++;
                                queryCount = queryCount + 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The caught exception is not inspected; every failure maps to {"Error"}.
                rowName = erroString;
            }
            return rowName;
        }
        #endregion
        #region Get EntityView IBM DB2 Information
        /// <summary>
        /// Lists DB2 views from SYSIBM.SYSVIEWS whose CREATOR equals the connection's user name in
        /// upper case, over OLE DB. On failure it returns {"Error"} and prints the exception
        /// message to the console.
        /// </summary>
        public string[] GetEntityViewIBMDB2(ConnectionAllFormDataInformation dataValue)
        {
            var rowName = new string[] { };
            var stringValue = string.Empty;
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            try
            {
                var con_string = _commonService.GetConnectionString(dataValue);
                using (var conn = new OleDbConnection(con_string))
                {
                // Opened once before both commands; both readers below run on this connection.
                conn.Open();
                using (OleDbCommand command = new OleDbCommand("SELECT NAME as TABLE_NAME FROM SYSIBM.SYSVIEWS where CREATOR=?; ", conn))
                {
                    // OLE DB binds parameters by position, so the name "@creator" is only a label
                    // and the value fills the single ? placeholder. Username is upper-cased first,
                    // so "dbuser" looks for creator DBUSER. A null Username throws here and ends
                    // in the catch.
                    command.Parameters.AddWithValue("@creator", dataValue.Username.ToUpper());
                    OleDbDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        //Apply the schema table to the DataTable
                        dataTable.Load(reader);
                    }
                    reader.Close();
                }
                using (OleDbCommand cmd = new OleDbCommand("SELECT NAME as TABLE_NAME FROM SYSIBM.SYSVIEWS where CREATOR=?;", conn))
                {
                    cmd.Parameters.AddWithValue("@creator", dataValue.Username.ToUpper());
                    OleDbDataReader reader = cmd.ExecuteReader();
                    var columnsCount = 0;
                    // Counting pass sizes the array; for a user who owns 4 views columnsCount ends
                    // at 4.
                    while (reader.Read())
                    {
                        columnsCount++;
                    }
                    reader.Close();
                    reader = cmd.ExecuteReader();
                    rowName = new string[columnsCount];
                    var count = 0;
                    var queryCount = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var termsValue = string.Empty;
                            for (var i = 0; i < reader.FieldCount; i++)
                            {
                                var columnName = reader.GetName(i);
                                var rowValue = reader.GetString(i);
                                // This layout puts a space before the colon after the column name,
                                // giving {TABLE_NAME : "V_SALES", Database :"…", …}, unlike the
                                // Oracle, MySQL and SQL Server entries; a parser reading these
                                // entries must tolerate both spacings.
                                termsValue = "{" + columnName + " : \"" + rowValue + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            termsValue = termsValue + "}";
                            rowName[queryCount] = termsValue.ToString();
                            count++;
                            queryCount = queryCount + 1;
                        }
                    }
                }
            }
            }
            catch (Exception ex)
            {
                // Keeps the message so it can be written out after the try, and replaces the
                // result with {"Error"}.
                stringValue = ex.Message;
                rowName = erroString;
            }
            // Prints the exception message after a failure, or an empty line after success, since
            // stringValue starts as an empty string.
            Console.WriteLine(stringValue);
            return rowName;
        }
        #endregion
        #region Get EntityView PostGre Information
        /// <summary>
        /// Lists view names from information_schema.views in every schema except pg_catalog and
        /// information_schema, so views of all user schemas are mixed into one list; it returns
        /// {"Error"} on any exception.
        /// </summary>
        public string[] GetEntityViewPostGre(ConnectionAllFormDataInformation dataValue)
        {
            var rowName = new string[] { };
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            string stringTest = false.ToString();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                var conStr = _commonService.GetConnectionString(dataValue);
                using (var conection = new NpgsqlConnection(conStr))
                {
                conection.Open();
                // The alias is quoted because PostgreSQL folds unquoted identifiers to lower case;
                // quoting keeps the reported column name as TABLE_NAME.
                using (NpgsqlCommand mC = new NpgsqlCommand("SELECT TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.views WHERE table_schema NOT IN ('pg_catalog', 'information_schema')", conection))
                {
                    NpgsqlDataReader reader = mC.ExecuteReader();
                    if (reader.HasRows)
                    {
                        //Apply the schema table to the DataTable
                        dataTable.Load(reader);
                    }
                    reader.Close();
                }
                using (NpgsqlCommand mC = new NpgsqlCommand("SELECT TABLE_NAME AS \"TABLE_NAME\" FROM information_schema.views WHERE table_schema NOT IN ('pg_catalog', 'information_schema')", conection))
                {
                    NpgsqlDataReader reader = mC.ExecuteReader();
                    var columnsCount = 0;
                    while (reader.Read())
                    {
                        columnsCount++;
                    }
                    reader.Close();
                    reader = mC.ExecuteReader();
                    // Sized by the counting pass above; with no user views this is a zero-length
                    // array and the result stays empty.
                    rowName = new string[columnsCount];
                    var count = 0;
                    var queryCount = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var termsValue = string.Empty;
                            for (var i = 0; i < reader.FieldCount; i++)
                            {
                                var columnName = reader.GetName(i);
                                var rowValue = reader.GetString(i);
                                // columnName is upper-cased, so the key reads TABLE_NAME even if
                                // the reported name came back in lower case; the layout uses " : "
                                // after the key, as the DB2 entries do.
                                termsValue = "{" + columnName.ToUpper() + " : \"" + rowValue + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            termsValue = termsValue + "}";
                            rowName[queryCount] = termsValue.ToString();
                            count++;
                            queryCount = queryCount + 1;
                        }
                    }
                }
                // Closes before the using block ends; disposal at the end of the block also
                // releases the connection.
                conection.Close();
            }
            }
            catch (Exception ex)
            {
                rowName = erroString;
            }
            return rowName;
        }
        #endregion
        #region Get EntityView SQL Server Information
        /// <summary>
        /// Lists the views in INFORMATION_SCHEMA.VIEWS of the database named by
        /// dataValue.DatabaseName on SQL Server; it returns an empty array for no views and
        /// {"Error"} on any exception.
        /// </summary>
        public string[] GetEntityViewSQLServer(ConnectionAllFormDataInformation dataValue)
        {
            var rowName = new string[] { };
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            try
            {
                DataTable table = new DataTable();
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                using (var conection = new SqlConnection())
                {
                    // The connection string is assigned after construction and before Open, which
                    // SqlConnection requires.
                    conection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conection.Open();
                    // Switches to DatabaseName so INFORMATION_SCHEMA.VIEWS reads that database's
                    // views, whatever default database the connection string selects; a missing
                    // database throws and ends in {"Error"}.
                    conection.ChangeDatabase(dataValue.DatabaseName);

                    // There is no schema filter and no DISTINCT, so the same view name in two
                    // schemas of the database yields two entries.
                    using (SqlCommand mC = new SqlCommand("SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.VIEWS;", conection))
                    {
                        SqlDataReader reader = mC.ExecuteReader();
                        if (reader.HasRows)
                        {
                            //Apply the schema table to the DataTable
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }

                    using (SqlCommand mC = new SqlCommand("SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.VIEWS;", conection))
                    {
                        SqlDataReader reader = mC.ExecuteReader();
                        var columnsCount = 0;
                        // Counting pass; the second execution below reads the same query on the
                        // connection that is still open.
                        while (reader.Read())
                        {
                            columnsCount++;
                        }
                        reader.Close();
                        reader = mC.ExecuteReader();
                        rowName = new string[columnsCount];
                        var count = 0;
                        var queryCount = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var termsValue = string.Empty;
                                for (var i = 0; i < reader.FieldCount; i++)
                                {
                                    var columnName = reader.GetName(i);
                                    var rowValue = reader.GetString(i);
                                    // Entries carry an extra Authentication key as well as
                                    // AuthenticationType, both set to the same value, e.g.
                                    // {TABLE_NAME:"vw_orders", Authentication :"SQL", Database
                                    // :"Sales", ….
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                termsValue = termsValue + "}";
                                rowName[queryCount] = termsValue.ToString();
                                count++;
                                queryCount = queryCount + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
                rowName = erroString;
            }
            return rowName;
        }
        #endregion
        #region Get EntityView SnowFlake Server Information
        /// <summary>
        /// Lists Snowflake views in the schema named by dataValue.DBSchema after selecting the
        /// warehouse from dataValue.Warehouse; it returns an empty array for no views and {"Error"}
        /// on any exception.
        /// </summary>
        public string[] GetEntityViewSnowFlakeServer(ConnectionAllFormDataInformation dataValue)
        {
            var rowName = new string[] { };
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            try
            {
                DataTable table = new DataTable();
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                using (var conection = new SnowflakeDbConnection())
                {
                    string conStr = _commonService.GetConnectionString(dataValue);
                    conection.ConnectionString = conStr;
                    conection.Open();
                    using (var dbCommand = conection.CreateCommand())
                    {
                        // Selects the session warehouse before querying; IDENTIFIER(?) lets the
                        // bound Warehouse value stand in as an object name, which a plain
                        // placeholder cannot.
                        dbCommand.CommandText = "USE WAREHOUSE IDENTIFIER(?)";
                        var warehouseParameter = dbCommand.CreateParameter();
                        // The Snowflake connector binds ? placeholders by position, using the
                        // names "1", "2" and so on; "1" here fills the only placeholder.
                        warehouseParameter.ParameterName = "1";
                        warehouseParameter.DbType = DbType.String;
                        warehouseParameter.Value = dataValue.Warehouse;
                        dbCommand.Parameters.Add(warehouseParameter);
                        dbCommand.ExecuteNonQuery();
                        // The collection is cleared so the next statement's parameter "1" does not
                        // collide with the warehouse value still held by this command.
                        dbCommand.Parameters.Clear();
                        dbCommand.CommandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA=?";
                        var schemaParameter = dbCommand.CreateParameter();
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        // A null DBSchema is bound as an empty string, so the comparison runs
                        // against '' rather than against NULL.
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        dbCommand.Parameters.Add(schemaParameter);
                        DbDataReader reader = dbCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }
                    using (var dbCommand = conection.CreateCommand())
                    {
                        dbCommand.CommandText = "USE WAREHOUSE IDENTIFIER(?)";
                        var warehouseParameter = dbCommand.CreateParameter();
                        warehouseParameter.ParameterName = "1";
                        warehouseParameter.DbType = DbType.String;
                        warehouseParameter.Value = dataValue.Warehouse;
                        dbCommand.Parameters.Add(warehouseParameter);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Parameters.Clear();
                        dbCommand.CommandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA=?";
                        var schemaParameter = dbCommand.CreateParameter();
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        dbCommand.Parameters.Add(schemaParameter);
                        DbDataReader reader = dbCommand.ExecuteReader();
                        var columnsCount = 0;
                        // Counting pass over the schema's views; the reader is closed and the
                        // command executed again with the same bound schema.
                        while (reader.Read())
                        {
                            columnsCount++;
                        }
                        reader.Close();
                        reader = dbCommand.ExecuteReader();
                        // One slot per view counted; a zero count leaves a zero-length array and
                        // skips the loop.
                        rowName = new string[columnsCount];
                        var count = 0;
                        var queryCount = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var termsValue = string.Empty;
                                for (var i = 0; i < reader.FieldCount; i++)
                                {
                                    var columnName = reader.GetName(i);
                                    var rowValue = reader.GetString(i);
                                    // Snowflake entries are the widest: after the common fields
                                    // they add Role, AccountName, DBSchema and Warehouse, e.g.
                                    // …,Role:"ANALYST",AccountName:"acme",DBSchema:"PUBLIC",Warehouse:
                                    // "WH_1"}.
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",Role:\"" + dataValue.Role + "\",AccountName:\"" + dataValue.AccountName + "\",DBSchema:\"" + dataValue.DBSchema + "\",Warehouse: \"" + dataValue.Warehouse + "\"";
                                }
                                termsValue = termsValue + "}";
                                rowName[queryCount] = termsValue.ToString();
                                count++;
                                queryCount = queryCount + 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the warehouse switch onward, maps to {"Error"}.
                rowName = erroString;
            }
            return rowName;
        }
        #endregion
        #region Get EntityView Information MySQL
        /// <summary>
        /// Lists distinct view names from INFORMATION_SCHEMA.VIEWS of the MySQL schema named by
        /// dataValue.DatabaseName; the result is empty for no views and {"Error"} on any exception.
        /// </summary>
        public string[] GetEntityViewMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityViewMySQL method calling.");
            string[] rowName = new string[] { };
            string[] erroString = { "Error" };
            var dataTable = new DataTable();
            try
            {
                var conStr = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection connection = new MySqlConnection(conStr))
                {
                    using (MySqlCommand mC = new MySqlCommand("SELECT distinct TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS where table_schema = @schema", connection))
                    {
                        // Binds the schema name through @schema; DatabaseName selects the schema
                        // whose views are listed.
                        mC.Parameters.AddWithValue("@schema", dataValue.DatabaseName);
                        connection.Open();
                        MySqlDataReader mySqlDataReader = mC.ExecuteReader();
                        mySqlDataReader.Close();
                        mySqlDataReader = mC.ExecuteReader();
                        if (mySqlDataReader.HasRows)
                        {
                            //Apply the schema table to the DataTable
                            dataTable.Load(mySqlDataReader);
                        }
                        mySqlDataReader.Close();
                    }
                    using (MySqlCommand mC = new MySqlCommand("SELECT distinct TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS where table_schema = @schema", connection))
                    {
                        mC.Parameters.AddWithValue("@schema", dataValue.DatabaseName);
                        MySqlDataReader mySqlDataReader = mC.ExecuteReader();
                        int columnsCount = 0;
                        // Counting pass; after it the reader is closed and the command executed
                        // again to read the names into an array of this length.
                        while (mySqlDataReader.Read())
                        {
                            columnsCount++;
                        }

                        mySqlDataReader.Close();
                        mySqlDataReader = mC.ExecuteReader();

                        // Zero views give a zero-length array, which a caller should treat as an
                        // empty but successful result.
                        rowName = new string[columnsCount];
                        int queryCount = 0;
                        object dataLog = new object();
                        if (mySqlDataReader.HasRows)
                        {
                            while (mySqlDataReader.Read())
                            {
                                string termsValue = String.Empty;
                                for (int i = 0; i < mySqlDataReader.FieldCount; i++)
                                {
                                    string columnName = mySqlDataReader.GetName(i);
                                    string rowValue = mySqlDataReader.GetString(i);
                                    // Same layout as the MySQL table entries, keyed by the
                                    // reported column name, e.g. {TABLE_NAME:"v_active", Database
                                    // :"shop", DatabaseType :"MySQL", ….
                                    termsValue = "{" + columnName + ":\"" + rowValue + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                termsValue = termsValue + "}";
                                rowName[queryCount] = termsValue.ToString();
                                queryCount = queryCount + 1;
                            }
                        }
                        mySqlDataReader.Close();
                    }
                    connection.Dispose();
                }
            }
            catch { rowName = erroString; }
            _logger.Debug("AppDataService.GetEntityViewMySQL method called.");
            return rowName;
        }
        #endregion
        #region Get SchemaChange List
        /// <summary>
        /// For each connection id, loads that connection's settings and collects its table list,
        /// one array per id whose DataBaseType matches a listed engine.
        /// </summary>
        public List<string[]> SourceOfSchemaChangeFetchTableName(List<long> connectionId)
        {
            _logger.Debug("ConnectionService.SourceOfSchemaChangeFetchTableName method calling.");
            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            var rowName = new string[] { };
            connectionId.ForEach(id =>
            {
                // The long id is cast to int for the lookup; the call returns JSON text describing
                // the stored connection.
                var jsonString = _commonService.GetConnectionData((int)id, _unitOfWork, _logger);
                // Two-stage decode: the outer ConnectionData holds ServiceInformationJson, whose
                // text carries the actual settings. No try surrounds this, so a bad or missing
                // record throws out of ForEach and the remaining ids are skipped.
                ConnectionData connectionData = JsonConvert.DeserializeObject<ConnectionData>(jsonString);
                var connectionInformation = JsonConvert.DeserializeObject<ConnectionAllFormDataInformation>(connectionData.ServiceInformationJson);
                // ConnectionId is set from the loop id after decoding, so it reflects the
                // requested id whatever the stored JSON holds.
                connectionInformation.ConnectionId = (int)id;
                connectionInformation = CheckServiceIdServiceName(connectionInformation);
                // Exact, case-sensitive match; MongoDB and unlisted types add no array, so
                // termsList may be shorter than connectionId and its positions may not match the
                // ids.
                switch (connectionInformation.DataBaseType)
                {
                    case "MySQL":
                        rowName = GetEntityTableMySQL(connectionInformation); termsList.Add(rowName);
                        break;
                    case "Oracle":
                        rowName = GetEntityTableOracle(connectionInformation); termsList.Add(rowName);
                        break;
                    case "MongoDB":
                        break;
                    case "SQLServer":
                        rowName = GetEntityTableSQLServer(connectionInformation); termsList.Add(rowName);
                        break;
                    case "Postgre":
                        rowName = GetEntityTablePostGre(connectionInformation); termsList.Add(rowName);
                        break;
                    case "IBMDB2":
                        rowName = GetEntityTableIBMDB2(connectionInformation); termsList.Add(rowName);
                        break;
                    case "SnowflakeDB":
                        rowName = GetEntityTableSnowflack(connectionInformation); termsList.Add(rowName);
                        break;
                }
            });
            _logger.Debug("ConnectionService.SourceOfSchemaChangeFetchTableName method called.");
            // Each element is one connection's array of table entries, empty when it has no
            // tables, or {"Error"} when that connection failed.
            return termsList;
        }
        #endregion
        #region List of schema records
        /// <summary>
        /// Test the connection using by connectionId
        /// </summary>
        /// <param name="connectionId">connection Id</param>
        public List<int> TestConnection(List<long> connectionId)
        {
            // Loads each connection's settings in the same two-stage way as
            // SourceOfSchemaChangeFetchTableName; only MongoDB connections are contacted.
            _logger.Debug("ConnectionService.TestConnection method calling.");
            var messageInfo = new MessageInfo();
            var termsList = new List<int>();
            var rowName = new string[] { };
            connectionId.ForEach(id =>
            {
                var jsonString = _commonService.GetConnectionData((int)id, _unitOfWork, _logger);
                ConnectionData connectionData = JsonConvert.DeserializeObject<ConnectionData>(jsonString);
                var connectionInformation = JsonConvert.DeserializeObject<ConnectionAllFormDataInformation>(connectionData.ServiceInformationJson);
                connectionInformation.ConnectionId = (int)id;
                connectionInformation = CheckServiceIdServiceName(connectionInformation);
                // The connection string is built for every id before the switch, so
                // GetConnectionString runs even for types that never use it.
                var conStr = _commonService.GetConnectionString(connectionInformation);
                switch (connectionInformation.DataBaseType)
                {
                    // MongoDB connections are probed by listing database names; the joined names
                    // or error text are not kept, and failures are logged inside the helper rather
                    // than thrown.
                    case "MongoDB":
                        var strings = ".";
                        ListMongoDatabaseNames(conStr, strings);
                        break;
                    default:
                        //set the used to off for testing connection
                        connectionInformation.IsUsed = false;
                        break;
                }
            });
            _logger.Debug("ConnectionService.TestConnection method called.");
            return termsList;
        }

        /// <summary>
        /// Reaches the MongoDB server of connectionString and returns the names of its databases
        /// joined by separator; when the server does not answer, the error message is returned.
        /// </summary>
        private string ListMongoDatabaseNames(string connectionString, string separator)
        {
            try
            {
                // Creating the client inside the try also catches a malformed connection string,
                // not only an unreachable server.
                var client = new MongoClient(connectionString);
                // Joins the names with separator: databases admin, local and sales with "." give
                // "admin.local.sales"; with no databases the result is an empty string.
                return string.Join(separator, client.ListDatabaseNames().ToList());
            }
            catch (Exception ex)
            {
                // Logs the failure at debug level and returns the message text, so a caller sees
                // either joined names or an error message and must tell them apart itself.
                _logger.Debug("AppDataService.ListMongoDatabaseNames failed: " + ex.Message);
                return ex.Message;
            }
        }
        #endregion
    }
}
