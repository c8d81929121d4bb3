/*
 * Lists the stored routines and the tables of each database entry configured under one connection
 * id. The entries come from the engine's own catalog views. GetRoutineEntity and GetTableEntity
 * fetch the entries through _commonService and pass each through CheckServiceIdServiceName. They
 * then switch on DataBaseType to an engine-specific reader and collect one string array per
 * matched entry. Each reader opens its own connection from _commonService.GetConnectionString and
 * loads its catalog query into a DataTable. It then executes the query again to count rows and
 * once more to fill an array of exactly that size. Every element is a brace-wrapped text of
 * key-value pairs holding one name plus the entry's connection fields, and any failure turns the
 * whole result into a one-element array.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using Newtonsoft.Json;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using Snowflake.Data.Client;
using Oracle.ManagedDataAccess.Client;
using Npgsql;
using MySql.Data.MySqlClient;


namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one array per connection entry whose DataBaseType matches a case; an entry of
        /// any other type adds nothing, so the list can be shorter than the entries. Example:
        /// entries typed MySQL, SnowflakeDB and Oracle give two arrays, MySQL's then Oracle's,
        /// because this switch has no SnowflakeDB case. A failing reader still adds its one-element
        /// error array rather than throwing, so callers must inspect element contents to detect
        /// errors.
        /// </summary>
        public List<string[]> GetRoutineEntity(int connectionId)
        {
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            // Captured by the lambda and reassigned in every matching case immediately before Add,
            // so each list element is the array that reader just returned.
            string[] strResult = new string[] { };
            // Resolves the connection id into its list of database entries, handing over the unit
            // of work, logger and encryption service held by this service.
            var connectiondatabaseSetup = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);

            // Entries are processed one at a time in list order, so the returned arrays follow the
            // order of the entries.
            connectiondatabaseSetup.ForEach(dataBaseData =>
            {
                // The value returned by CheckServiceIdServiceName, not the original entry, is what
                // the chosen reader receives.
                dataBaseData = CheckServiceIdServiceName(dataBaseData);
                // String switch cases compare exactly and case-sensitively, so a type such as
                // mysql or Postgres matches no case and the entry is skipped.
                switch (dataBaseData.DataBaseType)
                {
                    case "MySQL":
                        strResult = GetEntityRoutineMySQL(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "Oracle":
                        strResult = GetEntityRoutineOracle(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "SQLServer":
                        strResult = GetEntityRoutineSQLServer(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "Postgre":
                        strResult = GetEntityRoutinePostGre(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "IBMDB2":
                        strResult = GetEntityRoutineIBMDB2(dataBaseData);
                        termsList.Add(strResult);
                        break;
                }
            });
            return termsList;
        }       
        /// <summary>
        /// Reads routine names for one DB2 entry over OLE DB from SYSIBM.SYSROUTINES, keeping rows
        /// whose tabschema equals DatabaseName, and returns one record text per row. On any
        /// exception the result is a one-element array holding the exception message, and rows
        /// built before the failure are dropped.
        /// </summary>
        public string[] GetEntityRoutineIBMDB2(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            // Starts as Error, but the catch below always overwrites its only slot with the
            // exception message before returning it.
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            try
            {
                // The connection string is assembled by the common service from this entry's
                // fields.
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                // Opened once before both commands; they share it, and the using block closes it
                // at the end.
                connection.Open();
                // OLE DB binds parameters by position, so the single ? is filled by the one
                // parameter added next regardless of the name given to it.
                using (OleDbCommand sourceColumnIBM = new OleDbCommand("select routinename as ROUTINE_NAME " +
                                                                             "from  SYSIBM.SYSROUTINES where tabschema=?; ", connection))
                {
                    // A null DatabaseName is sent as an empty string, so the query then compares
                    // tabschema with an empty value instead of binding a null.
                    sourceColumnIBM.Parameters.AddWithValue("?", dataValue.DatabaseName ?? string.Empty);
                    OleDbDataReader sourceReader = sourceColumnIBM.ExecuteReader();
                    if (sourceReader.HasRows)
                    {
                        // Load reads the reader to its end; the HasRows check skips loading when
                        // the schema has no routines, leaving the table without columns.
                        sourceColumns.Load(sourceReader);
                    }
                    sourceReader.Close();
                }

                // The same statement is built again; this command is executed twice, once to count
                // rows and once to read them.
                using (OleDbCommand sourceColumnIBM = new OleDbCommand($"select routinename as ROUTINE_NAME " +
                         $"from  SYSIBM.SYSROUTINES where tabschema=?;", connection))
                {
                    sourceColumnIBM.Parameters.AddWithValue("?", dataValue.DatabaseName ?? string.Empty);
                    OleDbDataReader sourceReader = sourceColumnIBM.ExecuteReader();

                    // Counting pass: the array below is sized from this count, so its length
                    // equals the number of rows read here.
                    int counter = 0;
                    while (sourceReader.Read())
                    {
                        counter++;
                    }
                    // Closed before re-executing so that the reading pass starts from the first
                    // row again.
                    sourceReader.Close();
                    // The filling pass relies on returning the same rows as the counting pass,
                    // since each row writes to the next slot of the fixed-size array.
                    sourceReader = sourceColumnIBM.ExecuteReader();
                    // Create the array SourceColumns
                    arrResult = new string[counter];
                    // arrCounter is the next free slot; it advances once per row, so after k rows
                    // slots 0 to k-1 are filled.
                    int arrCounter = 0;
                    int rowCounter = 0;
                    if (sourceReader.HasRows)
                    {
                        while (sourceReader.Read())
                        {
                            string strTemp = string.Empty;
                            // Each column rewrites strTemp instead of appending, so only the last
                            // column survives; the query selects just ROUTINE_NAME, so there is
                            // exactly one.
                            for (int i = 0; i < sourceReader.FieldCount; i++)
                            {
                                string key = sourceReader.GetName(i);
                                // GetString requires a text value; a null routine name would throw
                                // and send the whole method to the catch.
                                string value = sourceReader.GetString(i);
                                // Builds a JSON-like text with unquoted keys and values inserted
                                // verbatim. Example: routine CALC_PAY in schema HR on port 50000
                                // gives {ROUTINE_NAME : "CALC_PAY", Database :"HR", DatabaseType
                                // :"IBMDB2", PortNumber :"50000", ... ServiceName:"..."} once the
                                // brace is closed below.
                                strTemp = "{" + key + " : \"" + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            // The closing brace is added after the column loop, completing the
                            // text opened at its start.
                            strTemp += "}";
                            arrResult[arrCounter] = strTemp.ToString();
                            rowCounter++;
                            arrCounter++;
                        }
                    }
                }

                }
            }
            catch (Exception Ex)
            {

                // Only the first slot is replaced, so callers receive a single element holding the
                // message instead of the word Error.
                errorResult[0] = Ex.Message;
                // Replacing the reference discards any partly filled array, so no partial list is
                // ever returned.
                arrResult = errorResult;
            }


            return arrResult;
        }
        /// <summary>
        /// Lists routine names of one PostgreSQL database through Npgsql, leaving out the
        /// pg_catalog and information_schema schemas. distinct collapses repeated names, so
        /// overloads or same-named routines in several schemas appear once. On failure the result
        /// is the one-element array Error, and the exception text is not kept.
        /// </summary>
        public string[] GetEntityRoutinePostGre(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            string isSourceForView = false.ToString();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
                {
                // Opened once and shared by both commands below.
                connection.Open();
                // specific_catalog is compared with DatabaseName; a name that matches no catalog
                // row yields an empty array rather than an error.
                using (NpgsqlCommand sourceColumnPostgre = new NpgsqlCommand("select distinct routine_name AS ROUTINE_NAME from information_schema.routines where specific_catalog = @catalog and specific_schema NOT IN ('pg_catalog', 'information_schema')", connection))
                {
                    // A null DatabaseName is bound as an empty string, which matches no catalog
                    // and so produces an empty result.
                    sourceColumnPostgre.Parameters.AddWithValue("@catalog", dataValue.DatabaseName ?? string.Empty);
                    NpgsqlDataReader sourceReader = sourceColumnPostgre.ExecuteReader();
                    if (sourceReader.HasRows)
                    {
                        sourceColumns.Load(sourceReader);
                    }
                    sourceReader.Close();
                }
                using (NpgsqlCommand sourceColumnPostgre = new NpgsqlCommand("select distinct routine_name AS ROUTINE_NAME from information_schema.routines where specific_catalog = @catalog and specific_schema NOT IN ('pg_catalog', 'information_schema')", connection))
                {
                    sourceColumnPostgre.Parameters.AddWithValue("@catalog", dataValue.DatabaseName ?? string.Empty);

                    NpgsqlDataReader sourceReader = sourceColumnPostgre.ExecuteReader();
                    // Counting pass that fixes the array size before the rows are read again.
                    int counter = 0;
                    while (sourceReader.Read())
                    {
                        counter++;
                    }
                    sourceReader.Close();
                    // Re-executed with the same bound parameter, so it returns the same filtered
                    // rows for the filling pass.
                    sourceReader = sourceColumnPostgre.ExecuteReader();

                    // Create the array SourceColumns
                    arrResult = new string[counter];
                    int arrCounter = 0;
                    // Advances in step with arrCounter for every row.
                    int rowConter = 0;
                    if (sourceReader.HasRows)
                    {
                        while (sourceReader.Read())
                        {
                            string strTemp = string.Empty;

                            for (int i = 0; i < sourceReader.FieldCount; i++)
                            {
                                string key = sourceReader.GetName(i);
                                string value = sourceReader.GetString(i);
                                // PostgreSQL folds the unquoted alias ROUTINE_NAME to lower case,
                                // so the reader reports routine_name; ToUpper restores
                                // ROUTINE_NAME as the key. Example: {ROUTINE_NAME : "calc_pay",
                                // Database :"sales", DatabaseType :"Postgre", ...}.
                                strTemp = "{" + key.ToUpper() + " : \"" + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            strTemp += "}";
                            arrResult[arrCounter] = strTemp.ToString();
                            rowConter++;
                            arrCounter++;
                        }
                    }
                }
                // Closes the connection explicitly just before the using block disposes it.
                connection.Close();
                }
            }
            catch (Exception Ex)
            {
                // The caught exception is not copied into errorResult, so the only element stays
                // Error.
                arrResult = errorResult;
            }
            return arrResult;
        }
        /// <summary>
        /// Lists object_name from sys.ALL_PROCEDURES where OWNER equals DatabaseName, so for Oracle
        /// DatabaseName serves as the schema owner. No distinct is applied, so repeated object_name
        /// rows each produce their own element. On failure the result is a one-element array with
        /// the exception message.
        /// </summary>
        public string[] GetEntityRoutineOracle(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            string isSourceForView = false.ToString();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (OracleConnection connection = new OracleConnection(connectionString))
                {
                    // The command is created before the connection opens; only ExecuteReader needs
                    // the connection open.
                    using (OracleCommand sourceColumnOracle = new OracleCommand("select object_name as ROUTINE_NAME from sys.ALL_PROCEDURES where OWNER = :owner", connection))
                    {
                        // ODP.NET binds parameters by position unless told otherwise; with a
                        // single parameter, position and the name owner point to the same :owner
                        // placeholder.
                        sourceColumnOracle.Parameters.Add(new OracleParameter("owner", dataValue.DatabaseName ?? string.Empty));
                        // Opened here, inside the first command block; it stays open for the
                        // second block.
                        connection.Open();
                        OracleDataReader sourceReader = sourceColumnOracle.ExecuteReader();
                        if (sourceReader.HasRows)
                        {
                            sourceColumns.Load(sourceReader);
                        }
                        sourceReader.Close();
                    }

                    using (OracleCommand sourceColumnOracle = new OracleCommand("select object_name as ROUTINE_NAME from sys.ALL_PROCEDURES  where OWNER = :owner", connection))
                    {
                        sourceColumnOracle.Parameters.Add(new OracleParameter("owner", dataValue.DatabaseName ?? string.Empty));
                        // Guards the second execution in case the connection was closed in
                        // between; after the first block it is normally still open and this is
                        // skipped.
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }
                        OracleDataReader sourceReader = sourceColumnOracle.ExecuteReader();
                        // Counting pass; its total sizes the array filled on the next execution.
                        int counter = 0;
                        while (sourceReader.Read())
                        {
                            counter++;
                        }
                        sourceReader.Close();
                        // Re-executed with the owner parameter still attached, so the same rows
                        // come back for filling.
                        sourceReader = sourceColumnOracle.ExecuteReader();

                        // Create the array SourceColumns
                        arrResult = new string[counter];
                        int arrCounter = 0;
                        int rowConter = 0;
                        if (sourceReader.HasRows)
                        {
                            while (sourceReader.Read())
                            {
                                string strTemp = string.Empty;

                                for (int i = 0; i < sourceReader.FieldCount; i++)
                                {
                                    string key = sourceReader.GetName(i);
                                    string value = sourceReader.GetString(i);
                                    // Oracle returns the unquoted alias in upper case, so the key
                                    // is ROUTINE_NAME with no space before the colon. This record
                                    // carries ServiceName and ServiceId twice each, once with a
                                    // space before the colon and once without.
                                    strTemp = "{" + key + ":\"" + value + "\",Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\"" + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                strTemp += "}";
                                // Stores the finished record at the next slot; the count from the
                                // earlier pass keeps this index inside the array.
                                arrResult[arrCounter] = strTemp.ToString();
                                rowConter++;
                                arrCounter++;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message replaces the placeholder text, so callers see the database error
                // itself.
                errorResult[0] = Ex.Message;
                arrResult = errorResult;
            }

            return arrResult;
        }
        /// <summary>
        /// Switches the session to DatabaseName with a USE statement in the same batch, then lists
        /// distinct ROUTINE_NAME from INFORMATION_SCHEMA.ROUTINES. No schema filter is applied, so
        /// routines of every schema in that database are returned, each name once. On failure the
        /// result is the one-element array Error.
        /// </summary>
        public string[] GetEntityRoutineSQLServer(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();

            try
            {

                DataTable dtTables = new DataTable();

                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                //Create the Connection
                using (var connection = new SqlConnection())
                {
                    // The connection string is set on the empty connection before Open; opening
                    // without it would throw and end in the catch.
                    connection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    connection.Open();
                    // Bracket quoting with each ] doubled keeps a name such as a]b as the single
                    // identifier [a]]b]. A null DatabaseName leaves empty brackets, which SQL
                    // Server rejects as an identifier, so the method falls into the catch.
                    using (SqlCommand sourceColumnSqlServer = new SqlCommand($@"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; SELECT distinct ROUTINE_NAME  FROM INFORMATION_SCHEMA.ROUTINES", connection))
                    {
                        SqlDataReader sourceReader = sourceColumnSqlServer.ExecuteReader();
                        if (sourceReader.HasRows)
                        {
                            sourceColumns.Load(sourceReader);
                        }
                        sourceReader.Close();
                    }
                    // The USE runs again in this batch, so this command does not depend on the
                    // database chosen by the previous one.
                    using (SqlCommand sourceColumnSqlServer = new SqlCommand($@"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; select distinct ROUTINE_NAME from INFORMATION_SCHEMA.ROUTINES", connection))
                    {
                        SqlDataReader sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Count Number of Rows
                        int counter = 0;
                        while (sourceReader.Read())
                        {
                            counter++;
                        }
                        sourceReader.Close();
                        // Re-executes the whole batch, USE included, for the filling pass.
                        sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Create the array SourceColumns
                        arrResult = new string[counter];
                        int arrCounter = 0;
                        int rowConter = 0;
                        if (sourceReader.HasRows)
                        {
                            while (sourceReader.Read())
                            {
                                string strTemp = string.Empty;
                                for (int i = 0; i < sourceReader.FieldCount; i++)
                                {
                                    string key = sourceReader.GetName(i);
                                    string value = sourceReader.GetString(i);
                                    // In an interpolated string {{ yields a literal brace, so the
                                    // text starts {ROUTINE_NAME:"...". The AuthenticationType
                                    // value appears twice, under the keys Authentication and
                                    // AuthenticationType.
                                    strTemp = $"{{{key}:\"{value}\", Authentication :\"{dataValue.AuthenticationType}\", Database :\"{dataValue.DatabaseName}\", DatabaseType :\"{dataValue.DataBaseType}\", PortNumber :\"{dataValue.PortNumber.ToString()}\", Username :\"{dataValue.Username}\", ServerName :\"{dataValue.ServerName}\", Userpassword :\"{dataValue.Userpassword}\",AuthenticationType:\"{dataValue.AuthenticationType}\",ServiceId:\"{dataValue.ServiceId}\",ServiceName:\"{dataValue.ServiceName}\"";
                                }
                                // Closes the record text opened by the interpolated string.
                                strTemp = strTemp + "}";
                                arrResult[arrCounter] = strTemp.ToString();
                                rowConter = rowConter + 1;
                                arrCounter++;
                            }
                        }
                    }
                }
            }
            catch
            {
                // The catch has no exception variable, so the single element stays Error whatever
                // failed.
                arrResult = errorResult;
            }
            return arrResult;
        }
        /// <summary>
        /// Lists distinct routine names whose routine_schema equals DatabaseName through the MySQL
        /// connector. On failure the result is the one-element array Error, and the closing debug
        /// log is still written because the catch does not rethrow.
        /// </summary>
        public string[] GetEntityRoutineMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityRoutineMySQL method calling.");
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection connection = new MySqlConnection(connectionString))
                {
                    using (MySqlCommand sourceColumnMySQL = new MySqlCommand("select distinct ROUTINE_NAME from INFORMATION_SCHEMA.ROUTINES where routine_Schema = @schema", connection))
                    {
                        // A null DatabaseName is bound as an empty string, which matches no schema
                        // and gives an empty array.
                        sourceColumnMySQL.Parameters.AddWithValue("@schema", dataValue.DatabaseName ?? string.Empty);
                        // Opened inside the first command block; it stays open for the second
                        // command.
                        connection.Open();
                        MySqlDataReader sourceReader = sourceColumnMySQL.ExecuteReader();
                        // The first reader is closed straight away, and the loaded table comes
                        // from the execution that follows.
                        sourceReader.Close();
                        sourceReader = sourceColumnMySQL.ExecuteReader();
                        if (sourceReader.HasRows)
                        {
                            sourceColumns.Load(sourceReader);
                        }
                        sourceReader.Close();
                    }
                    using (MySqlCommand sourceColumnSqlServer = new MySqlCommand("SELECT distinct ROUTINE_NAME  FROM INFORMATION_SCHEMA.ROUTINES where routine_Schema = @schema", connection))
                    {
                        // The second command needs its own @schema parameter, since parameters
                        // belong to the command and not the connection.
                        sourceColumnSqlServer.Parameters.AddWithValue("@schema", dataValue.DatabaseName ?? string.Empty);
                        MySqlDataReader sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Counting pass; its total fixes the array length.
                        int counter = 0;
                        while (sourceReader.Read())
                        {
                            counter++;
                        }
                        sourceReader.Close();
                        // Re-executed with the same parameter for the filling pass.
                        sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Create the array SourceColumns

                        arrResult = new string[counter];
                        int arrCounter = 0;
                        int rowConter = 0;
                        if (sourceReader.HasRows)
                        {
                            while (sourceReader.Read())
                            {
                                string strTemp = string.Empty;

                                for (int i = 0; i < sourceReader.FieldCount; i++)
                                {
                                    string key = sourceReader.GetName(i);
                                    string value = sourceReader.GetString(i);
                                    // Example: routine calc_pay in schema sales on port 3306 gives
                                    // {ROUTINE_NAME:"calc_pay", Database :"sales", DatabaseType
                                    // :"MySQL", PortNumber :"3306", ...} after the closing brace.
                                    strTemp = "{" + key + ":\"" + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                strTemp = strTemp + "}";
                                arrResult[arrCounter] = strTemp.ToString();
                                rowConter = rowConter + 1;
                                arrCounter++;
                            }
                        }
                        // Closes the last reader before its command and connection are disposed.
                        sourceReader.Close();
                    }
                    // Disposes the connection before the end of the using block, which then
                    // disposes it again on exit.
                    connection.Dispose();
                }
            }
            catch
            {
                arrResult = errorResult;
            }
            _logger.Debug("AppDataService.GetEntityViewMySQL method called.");
            return arrResult;
        }       
        /// <summary>
        /// Same dispatch as GetRoutineEntity, but for tables, with one more engine. SnowflakeDB
        /// goes to its own reader, while MongoDB is matched but adds nothing. A MongoDB entry
        /// therefore contributes no array, just like an unknown type, and indexes of the result
        /// need not match the entries.
        /// </summary>
        public List<string[]> GetTableEntity(int connectionId)
        {
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            string[] strResult = new string[] { };
            // Resolves the connection id into its database entries with the same services as the
            // routine lookup.
            var connectionInformations = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);

            connectionInformations.ForEach(dataBaseData =>
            {
                // The adjusted entry returned by CheckServiceIdServiceName is what each reader
                // receives.
                dataBaseData = CheckServiceIdServiceName(dataBaseData);
                switch (dataBaseData.DataBaseType)
                {
                    case "MySQL":
                        strResult = GetEntityTableMySQL(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "Oracle":
                        strResult = GetEntityTableOracle(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "SQLServer":
                        strResult = GetEntityTableSQLServer(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "Postgre":
                        strResult = GetEntityTablePostGre(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    case "IBMDB2":
                        strResult = GetEntityTableIBMDB2(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    // The Snowflake reader also uses the entry's Warehouse and DBSchema, which the
                    // other readers ignore.
                    case "SnowflakeDB":
                        strResult = GetEntityTableSnowflack(dataBaseData);
                        termsList.Add(strResult);
                        break;
                    // Explicit empty case, so MongoDB entries are recognised and skipped without
                    // producing an array.
                    case "MongoDB":
                        break;
                }
            });

            return termsList;
        }
        /// <summary>
        /// Reads table names for one DB2 entry from syscat.tables, keeping rows whose tabschema
        /// equals DatabaseName. It follows the same load, count and fill steps as the DB2 routine
        /// reader. On failure the result is a one-element array with the exception message.
        /// </summary>
        public string[] GetEntityTableIBMDB2(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            try
            {
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                // Opened once and shared by both commands below.
                connection.Open();
                using (OleDbCommand sourceColumnIBM = new OleDbCommand("select tabname as TABLE_NAME " +
                                                                             "from syscat.tables where tabschema=?; ", connection))
                {
                    // OLE DB fills the ? by position; a null DatabaseName is sent as an empty
                    // string.
                    sourceColumnIBM.Parameters.AddWithValue("?", dataValue.DatabaseName ?? string.Empty);
                    OleDbDataReader sourceReader = sourceColumnIBM.ExecuteReader();
                    if (sourceReader.HasRows)
                    {
                        sourceColumns.Load(sourceReader);
                    }
                    sourceReader.Close();
                }

                using (OleDbCommand sourceColumnIBM = new OleDbCommand($"select tabname as TABLE_NAME " +
                         $"from syscat.tables where tabschema=?;", connection))
                {
                    sourceColumnIBM.Parameters.AddWithValue("?", dataValue.DatabaseName ?? string.Empty);
                    OleDbDataReader sourceReader = sourceColumnIBM.ExecuteReader();

                    // Counting pass; its total fixes the array size for the filling pass.
                    int counter = 0;
                    while (sourceReader.Read())
                    {
                        counter++;
                    }
                    sourceReader.Close();
                    // Re-executed with the same positional parameter, so the same rows are read
                    // into the array.
                    sourceReader = sourceColumnIBM.ExecuteReader();
                    // Create the array SourceColumns
                    arrResult = new string[counter];
                    int arrCounter = 0;
                    int rowCounter = 0;
                    if (sourceReader.HasRows)
                    {
                        while (sourceReader.Read())
                        {
                            string strTemp = string.Empty;
                            // Only TABLE_NAME is selected, so the column loop runs once per row.
                            for (int i = 0; i < sourceReader.FieldCount; i++)
                            {
                                string key = sourceReader.GetName(i);
                                string value = sourceReader.GetString(i);
                                // Produces {TABLE_NAME : "...", Database :"...", ...} with the
                                // same connection fields as the DB2 routine record.
                                strTemp = "{" + key + " : \"" + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            strTemp += "}";
                            arrResult[arrCounter] = strTemp.ToString();
                            rowCounter++;
                            arrCounter++;
                        }
                    }
                }

                }
            }
            catch (Exception Ex)
            {

                // Only the first slot is replaced, so callers receive the exception message as the
                // single element.
                errorResult[0] = Ex.Message;
                arrResult = errorResult;
            }


            return arrResult;
        }
        /// <summary>
        /// Lists table names from information_schema.tables for every schema except pg_catalog and
        /// information_schema, views included. The query has no DatabaseName filter, so only the
        /// database in the connection string decides what is listed. On failure the result is the
        /// one-element array Error.
        /// </summary>
        public string[] GetEntityTablePostGre(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            string isSourceForView = false.ToString();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                var connectionString = _commonService.GetConnectionString(dataValue);
                using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
                {
                // Opened once and shared by both commands.
                connection.Open();
                // The alias is double-quoted, so PostgreSQL keeps it upper case and the key needs
                // no ToUpper, unlike the routine reader. The empty string concatenation does not
                // change the SQL.
                using (NpgsqlCommand sourceColumnPostgre = new NpgsqlCommand("SELECT TABLE_NAME AS \"TABLE_NAME\" FROM" + "" +
                    " information_schema.tables WHERE table_schema NOT IN ('pg_catalog', 'information_schema')", connection))
                {
                    NpgsqlDataReader sourceReader = sourceColumnPostgre.ExecuteReader();
                    if (sourceReader.HasRows)
                    {
                        sourceColumns.Load(sourceReader);
                    }
                    sourceReader.Close();
                }
                // The verbatim string writes the quotes as "" and yields the same SQL text as the
                // first command.
                using (NpgsqlCommand sourceColumnPostgre = new NpgsqlCommand(@"SELECT TABLE_NAME AS ""TABLE_NAME"" FROM" + "" +
                    " information_schema.tables WHERE table_schema NOT IN ('pg_catalog', 'information_schema')", connection))
                {

                    NpgsqlDataReader sourceReader = sourceColumnPostgre.ExecuteReader();
                    // Counting pass that sizes the array for the rows read next.
                    int counter = 0;
                    while (sourceReader.Read())
                    {
                        counter++;
                    }
                    sourceReader.Close();
                    // Re-executed without parameters, so it returns the same schema-filtered rows.
                    sourceReader = sourceColumnPostgre.ExecuteReader();

                    // Create the array SourceColumns
                    arrResult = new string[counter];
                    int arrCounter = 0;
                    int rowConter = 0;
                    if (sourceReader.HasRows)
                    {
                        while (sourceReader.Read())
                        {
                            string strTemp = string.Empty;

                            for (int i = 0; i < sourceReader.FieldCount; i++)
                            {
                                string key = sourceReader.GetName(i);
                                string value = sourceReader.GetString(i);
                                // Example: table orders gives {TABLE_NAME : "orders", Database
                                // :"...", DatabaseType :"Postgre", ...} once the brace is closed.
                                strTemp = "{" + key + " : \"" + value + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            strTemp += "}";
                            arrResult[arrCounter] = strTemp.ToString();
                            rowConter++;
                            arrCounter++;
                        }
                    }
                }
                // Explicit close right before the using block disposes the connection.
                connection.Close();
                }
            }
            catch (Exception Ex)
            {
                // The exception text is not kept, so the single element stays Error.
                arrResult = errorResult;
            }
            return arrResult;
        }
        /// <summary>
        /// Lists TABLE_NAME from INFORMATION_SCHEMA.TABLES of DatabaseName after a USE in the same
        /// batch. That view includes views as well as base tables, and no distinct or schema filter
        /// is applied, so a name present in two schemas yields two elements. On failure the result
        /// is the one-element array Error.
        /// </summary>
        public string[] GetEntityTableSQLServer(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();

            try
            {

                DataTable dtTables = new DataTable();

                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                //Create the Connection
                using (var connection = new SqlConnection())
                {
                    // The connection string must be set before Open; a bad or empty value throws
                    // and ends in the catch.
                    connection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    connection.Open();
                    // The doubled ] keeps the database name as one bracketed identifier; a null
                    // name leaves empty brackets and fails into the catch.
                    using (SqlCommand sourceColumnSqlServer = new SqlCommand($@"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.tables;", connection))
                    {
                        SqlDataReader sourceReader = sourceColumnSqlServer.ExecuteReader();
                        if (sourceReader.HasRows)
                        {
                            sourceColumns.Load(sourceReader);
                        }
                        sourceReader.Close();
                    }
                    using (SqlCommand sourceColumnSqlServer = new SqlCommand($@"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; SELECT TABLE_NAME  FROM INFORMATION_SCHEMA.tables;", connection))
                    {
                        SqlDataReader sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Count Number of Rows
                        int counter = 0;
                        while (sourceReader.Read())
                        {
                            counter++;
                        }
                        sourceReader.Close();
                        // Re-runs the whole batch, USE included, for the filling pass.
                        sourceReader = sourceColumnSqlServer.ExecuteReader();

                        // Create the array SourceColumns
                        arrResult = new string[counter];
                        int arrCounter = 0;
                        int rowConter = 0;
                        if (sourceReader.HasRows)
                        {
                            while (sourceReader.Read())
                            {
                                string strTemp = string.Empty;
                                for (int i = 0; i < sourceReader.FieldCount; i++)
                                {
                                    string key = sourceReader.GetName(i);
                                    string value = sourceReader.GetString(i);
                                    // {{ in the interpolated string is a literal brace, so the
                                    // record reads {TABLE_NAME:"...", Authentication :"...", ...},
                                    // with AuthenticationType repeated under two keys.
                                    strTemp = $"{{{key}:\"{value}\", Authentication :\"{dataValue.AuthenticationType}\", Database :\"{dataValue.DatabaseName}\", DatabaseType :\"{dataValue.DataBaseType}\", PortNumber :\"{dataValue.PortNumber.ToString()}\", Username :\"{dataValue.Username}\", ServerName :\"{dataValue.ServerName}\", Userpassword :\"{dataValue.Userpassword}\",AuthenticationType:\"{dataValue.AuthenticationType}\",ServiceId:\"{dataValue.ServiceId}\",ServiceName:\"{dataValue.ServiceName}\"";
                                }
                                strTemp = strTemp + "}";
                                arrResult[arrCounter] = strTemp.ToString();
                                rowConter = rowConter + 1;
                                arrCounter++;
                            }
                        }
                    }
                }
            }
            catch
            {
                // With no exception variable, the result is always the single element Error.
                arrResult = errorResult;
            }
            return arrResult;
        }
        /// <summary>
        /// Sets the warehouse for the session, then lists TABLE_NAME from information_schema.Tables
        /// where TABLE_SCHEMA equals DBSchema. The query names no database, so it reads the
        /// information_schema of the session's current database. The records add Role, AccountName,
        /// DBSchema and Warehouse to the usual connection fields. On failure the result is the
        /// one-element array Error.
        /// </summary>
        public string[] GetEntityTableSnowflack(ConnectionAllFormDataInformation dataValue)
        {
            // Create the results arrays
            string[] arrResult = new string[] { };
            string[] errorResult = new string[] { "Error" };
            //Create the data tables
            DataTable sourceColumns = new DataTable();
            try
            {
                DataTable dtTables = new DataTable();
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                using (var connection = new SnowflakeDbConnection())
                {
                    //Create the Connection
                    var connectionString = _commonService.GetConnectionString(dataValue);
                    // The connection string is assigned before Open, which reads it.
                    connection.ConnectionString = connectionString;
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // An identifier cannot be bound as a parameter, so the warehouse name is
                        // quoted by QuoteSnowflakeIdentifier and concatenated into the statement.
                        // It runs before the query because the query needs a warehouse to execute.
                        command.CommandText = "USE WAREHOUSE " + QuoteSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // The same command object is reused: CommandText is replaced after the USE
                        // ran, and the parameter is added only now, so the USE ran with none.
                        command.CommandText = "SELECT TABLE_NAME FROM information_schema.Tables WHERE TABLE_SCHEMA=?";
                        var schemaParameter = command.CreateParameter();
                        // The Snowflake connector names positional ? parameters by their 1-based
                        // index, so the name 1 binds the first and only ?.
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        // A null DBSchema is bound as an empty string, which matches no schema and
                        // yields an empty array.
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        command.Parameters.Add(schemaParameter);
                        var sourceReader = command.ExecuteReader();
                        if (sourceReader.HasRows)
                        {
                            sourceColumns.Load(sourceReader);
                        }
                        sourceReader.Close();
                    }
                    using (var command = connection.CreateCommand())
                    {
                        // The second command repeats the warehouse statement on the same open
                        // connection before its own query.
                        command.CommandText = "USE WAREHOUSE " + QuoteSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        command.CommandText = "SELECT TABLE_NAME FROM information_schema.Tables WHERE TABLE_SCHEMA=?";
                        var schemaParameter = command.CreateParameter();
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = dataValue.DBSchema ?? string.Empty;
                        command.Parameters.Add(schemaParameter);
                        var sourceReader = command.ExecuteReader();
                        // Count Number of Rows
                        int counter = 0;
                        while (sourceReader.Read())
                        {
                            counter++;
                        }
                        sourceReader.Close();
                        // Re-executed with the schema parameter still attached, so the same rows
                        // return for filling.
                        sourceReader = command.ExecuteReader();

                        // Create the array SourceColumns
                        arrResult = new string[counter];
                        int arrCounter = 0;
                        int rowConter = 0;
                        if (sourceReader.HasRows)
                        {
                            while (sourceReader.Read())
                            {
                                string strTemp = string.Empty;
                                for (int i = 0; i < sourceReader.FieldCount; i++)
                                {
                                    string key = sourceReader.GetName(i);
                                    string value = sourceReader.GetString(i);
                                    // Example: table ORDERS in schema PUBLIC gives
                                    // {TABLE_NAME:"ORDERS", Authentication :"...", ...,
                                    // DBSchema:"PUBLIC", Warehouse: "..."} once the brace is
                                    // closed.
                                    strTemp = $"{{{key}:\"{value}\", Authentication :\"{dataValue.AuthenticationType}\", Database :\"{dataValue.DatabaseName}\", DatabaseType :\"{dataValue.DataBaseType}\", PortNumber :\"{dataValue.PortNumber.ToString()}\", Username :\"{dataValue.Username}\", ServerName :\"{dataValue.ServerName}\", Userpassword :\"{dataValue.Userpassword}\",AuthenticationType:\"{dataValue.AuthenticationType}\",ServiceId:\"{dataValue.ServiceId}\",ServiceName:\"{dataValue.ServiceName}\",Role:\"{dataValue.Role}\",AccountName:\"{dataValue.AccountName}\",DBSchema:\"{dataValue.DBSchema}\",Warehouse: \"{dataValue.Warehouse}\"";
                                }
                                strTemp = strTemp + "}";
                                // The slot index stays within the array because the row count came
                                // from the counting pass.
                                arrResult[arrCounter] = strTemp.ToString();
                                rowConter = rowConter + 1;
                                arrCounter++;
                            }
                        }
                    }
                }
            }
            catch
            {
                // The exception is not captured, so callers only see Error and not its cause.
                arrResult = errorResult;
            }
            return arrResult;
        }
    }
}
