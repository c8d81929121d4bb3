/*
 * Lists database domains, events and triggers (Snowflake tasks stand in for triggers) for a
 * connection and returns each name as one brace-delimited text entry. Both entry points turn a
 * connection id into connection records through _commonService.GetConnectionInformation, pass each
 * record through CheckServiceIdServiceName, and dispatch on DataBaseType to a per-engine method.
 * Each per-engine method opens its own connection from _commonService.GetConnectionString and runs
 * a catalog query. It counts the rows in one pass, sizes the result array, re-runs the query and
 * fills one entry per row. On any exception a method returns a one-element array holding the
 * exception message or the text "Error".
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
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one entry per domain in the target SQL Server database, an empty array when
        /// there are none, or a one-element array holding the exception message on failure.
        /// </summary>
        public string[] GetEntityDomainSQLServer(ConnectionAllFormDataInformation dataValue)
        {
            // The result starts as an empty array, so a query that returns no rows gives back zero
            // entries rather than null.
            string[] data = new string[0];
            // Error shape: a single slot that the catch block overwrites with the exception
            // message before returning it in place of data.
            string[] data1 = new string[1] { "Error" };
            DataTable schemaTable = new DataTable();
            try
            {
                DataTable Routine = new DataTable();
                _logger.Debug("AppDataService.GetEntityDomainSQLServer method calling.");
                using (SqlConnection conn=new SqlConnection())
                {
                    // The connection string is built from the whole connection record, so server,
                    // port, credentials and authentication type all come from dataValue.
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();

                    // The "use" prefix runs in the same batch as the query, so
                    // INFORMATION_SCHEMA.DOMAINS is read from dataValue.DatabaseName rather than
                    // the login's default database; doubling ']' keeps a name like a]b inside the
                    // brackets as [a]]b].
                    using (SqlCommand command = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT DOMAIN_NAME FROM INFORMATION_SCHEMA.DOMAINS", conn))
                    {
                        SqlDataReader dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            schemaTable.Load(dataReader);
                        }
                        dataReader.Close();
                    }

                    using (SqlCommand command = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT DOMAIN_NAME FROM INFORMATION_SCHEMA.DOMAINS", conn))
                    {
                        SqlDataReader dataReader = command.ExecuteReader();
                        int count = 0;
                        // First pass only counts rows so the result array can be allocated at its
                        // exact length; with 3 domains, data becomes a 3-slot array.
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                     // The same command is executed again because the counting reader was consumed
                     // and closed; this second reader supplies the values written into the array.
                     dataReader = command.ExecuteReader();
                        data = new string[count];
                        int iCol = 0;
                        int k = 0;
                       if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                // row1 is reassigned on every column, so only the last column
                                // survives; the query selects a single column, so each row yields
                                // exactly one entry.
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    string name = dataReader.GetName(i);
                                    string row = dataReader.GetString(i);
                                    // Entry layout is {COLUMN:"value", then connection fields as
                                    // key:"value" pairs}; values are concatenated as-is, and
                                    // GetString throws on a NULL column, which lands in the catch
                                    // block.
                                    row1 = "{" + name + ":\"" + row + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                row1 = (row1 + "}");
                                // iCol counts filled rows and indexes the array, so entries keep
                                // the reader's row order.
                                data[iCol] = row1.ToString();
                                iCol++;
                                k++;
                            }

                        }
                    }

                }   
            }
            catch (Exception e)
            {
                // Any failure, from connection through reading, replaces the partial result with a
                // single-element array holding the exception message.
                data1[0] = e.Message;
                data = data1;
            }

            return data;
        }
        /// <summary>
        /// Collects event-name arrays for every connection record under connectionId, one array per
        /// MySQL or IBMDB2 record, in the order the records are returned.
        /// </summary>
        public List<string[]> GetEventEntity(int connectionId)
        {
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            string[] data = new string[0];
            List<ConnectionAllFormDataInformation> connectionInformationList = this._commonService.GetConnectionInformation(connectionId, this._unitOfWork, this._logger, this._encryptionService);
            // Records of any other DataBaseType add nothing, so the returned list can be shorter
            // than the record list or empty.
            connectionInformationList.ForEach((Action<ConnectionAllFormDataInformation>)(dataBaseData =>
            {
                if (dataBaseData.DataBaseType == "MySQL")
                {
                    // CheckServiceIdServiceName is applied to the record before it reaches the
                    // per-engine method, which then uses its ServiceId and ServiceName in every
                    // entry.
                    data = this.GetEntityEventMySQL(this.CheckServiceIdServiceName(dataBaseData));
                    termsList.Add(data);
                }
                if (dataBaseData.DataBaseType == "IBMDB2")
                {
                    data = this.GetEntityEventIBMDB2(this.CheckServiceIdServiceName(dataBaseData));
                    termsList.Add(data);
                }
            }));
            return termsList;
        }

        /// <summary>
        /// Reads distinct event names from the DB2 catalog over OLE DB and returns one entry per
        /// name, or the exception message in a one-element array.
        /// </summary>
        public string[] GetEntityEventIBMDB2(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            try
            {
                // The connection below is a using declaration, so it stays open for both commands
                // and is disposed when the try block ends.
                string ConnectionString = this._commonService.GetConnectionString((object)dataValue);
                using OleDbConnection connection = new OleDbConnection(ConnectionString);
                connection.Open();
                // The alias makes the entry key EVENT_NAME, matching the key the MySQL event query
                // produces.
                using (OleDbCommand command = new OleDbCommand("select distinct name as EVENT_NAME from sysibm.SYSEVENTS", connection))
                {
                    OleDbDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        Routine.Load((IDataReader)dataReader);
                    }
                    dataReader.Close();
                }
                using (OleDbCommand command = new OleDbCommand("select distinct name as EVENT_NAME from sysibm.SYSEVENTS", connection))
                {
                    OleDbDataReader dataReader = command.ExecuteReader();
                    int num1 = 0;
                    // Counting pass: the row total fixes the array length before the second
                    // execution fills it.
                    while (dataReader.Read())
                        ++num1;
                    dataReader.Close();
                    dataReader = command.ExecuteReader();
                    data = new string[num1];
                    int num2 = 0;
                    int num3 = 0;
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            string str1 = string.Empty;
                            for (int ordinal = 0; ordinal < dataReader.FieldCount; ++ordinal)
                            {
                                string name = dataReader.GetName(ordinal);
                                string str2 = dataReader.GetString(ordinal);
                                // Keys here are written as "NAME : " with spaces around the colon,
                                // unlike the SQL Server and MySQL entries.
                                str1 = "{" + name + " : \"" + str2 + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            string str3 = str1 + "}";
                            data[num2] = str3.ToString();
                            ++num3;
                            ++num2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure returns a one-element array whose only value is the exception message.
                data1[0] = ex.Message;
                data = data1;
            }
            return data;
        }

        /// <summary>
        /// Returns one entry per distinct event name from INFORMATION_SCHEMA.EVENTS, or {"Error"}
        /// on any failure, logging on entry and exit.
        /// </summary>
        public string[] GetEntityEventMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityEventMySQL method calling.");
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            try
            {
                string ConnectionString = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                {
                    // The query has no schema filter, so it returns events from every schema the
                    // login can see, not only dataValue.DatabaseName.
                    using (MySqlCommand command = new MySqlCommand("select distinct EVENT_NAME from INFORMATION_SCHEMA.EVENTS", conn))
                    {
                        conn.Open();
                        MySqlDataReader dataReader = command.ExecuteReader();
                        dataReader.Close();
                        dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            Routine.Load(dataReader);
                        }
                        dataReader.Close();
                    }
                    // Second command does the count-then-fill pattern; a count of 0 leaves a
                    // zero-length array.
                    using (MySqlCommand command = new MySqlCommand("select distinct EVENT_NAME from INFORMATION_SCHEMA.EVENTS;", conn))
                    {
                        MySqlDataReader dataReader = command.ExecuteReader();
                        int count = 0;
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                        dataReader = command.ExecuteReader();
                        data = new string[count];
                        int k = 0;
                        object row = new object();
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    string name = dataReader.GetName(i);
                                    string row2 = dataReader.GetString(i);
                                    // Each entry carries the event name plus the connection
                                    // fields, without the Authentication key the SQL Server
                                    // entries have.
                                    row1 = "{" + name + ":\"" + row2 + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                row1 = (row1 + "}");
                                data[k] = row1.ToString();
                                k++;
                            }
                        }
                        dataReader.Close();
                    }
                    conn.Dispose();
                }
            }
            catch
            {
                // The exception is not captured, so callers only see the literal "Error" with no
                // detail.
                data = data1;
            }
            _logger.Debug("AppDataService.GetEntityEventMySQL method called.");
            return data;
        }
        // Trigger Method Start
        public List<string[]> GetTriggerEntity(int connectionId)
        {
            // Collects trigger-name arrays for every connection record under connectionId, one
            // array per record whose engine is handled, in record order.
            List<string[]> termsList = new List<string[]>();
            MessageInfo messageInfo = new MessageInfo();
            string[] data = new string[0];
            List<ConnectionAllFormDataInformation> connectionInformationList = this._commonService.GetConnectionInformation(connectionId, this._unitOfWork, this._logger, this._encryptionService);
            connectionInformationList.ForEach((Action<ConnectionAllFormDataInformation>)(dataBaseData =>
            {
                // The record is normalised once here and the normalised copy is what every
                // per-engine method receives.
                dataBaseData = this.CheckServiceIdServiceName(dataBaseData);
                // Matching is exact and case-sensitive, so a type such as "mysql" falls to default
                // and contributes nothing.
                switch (dataBaseData.DataBaseType)
                {
                    case "MySQL":
                        data = this.GetEntityTriggerMySQL(dataBaseData);
                        termsList.Add(data);
                        break;
                    case "Oracle":
                        data = this.GetEntityTriggerOracle(dataBaseData);
                        termsList.Add(data);
                        break;
                    case "SQLServer":
                        data = this.GetEntityTriggerSQLServer(dataBaseData);
                        termsList.Add(data);
                        break;
                    case "Postgre":
                        data = this.GetEntityTriggerPostGre(dataBaseData);
                        termsList.Add(data);
                        break;
                    // MongoDB records add no array, so for a mix of MySQL and MongoDB records the
                    // list holds one entry, not two.
                    case "MongoDB":
                        break;
                    case "IBMDB2":
                        data = this.GetEntityTriggerIBMDB2(dataBaseData);
                        termsList.Add(data);
                        break;
                    case "SnowflakeDB":
                        data = this.GetEntityTriggerSnowflake(dataBaseData);
                        termsList.Add(data);
                        break;

                    default:
                        break;
                }
            }));
            return termsList;
        }

        /// <summary>
        /// Reads distinct trigger names from the DB2 catalog over OLE DB and returns one entry per
        /// name, or the exception message in a one-element array.
        /// </summary>
        public string[] GetEntityTriggerIBMDB2(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            try
            {
                string ConnectionString = this._commonService.GetConnectionString((object)dataValue);
                using OleDbConnection connection = new OleDbConnection(ConnectionString);
                connection.Open();
                // The alias yields the TRIGGER_NAME key shared with the other engines' trigger
                // entries.
                using (OleDbCommand command = new OleDbCommand("select distinct name as TRIGGER_NAME from sysibm.SYSTRIGGERS", connection))
                {
                    OleDbDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        Routine.Load((IDataReader)dataReader);
                    }
                    dataReader.Close();
                }
                using (OleDbCommand command = new OleDbCommand("select distinct name as TRIGGER_NAME from sysibm.SYSTRIGGERS", connection))
                {
                    OleDbDataReader dataReader = command.ExecuteReader();
                    int num1 = 0;
                    // Counting pass; the array is allocated from num1 and filled on the next
                    // execution.
                    while (dataReader.Read())
                        ++num1;
                    dataReader.Close();
                    dataReader = command.ExecuteReader();
                    data = new string[num1];
                    int num2 = 0;
                    int num3 = 0;
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            string str1 = string.Empty;
                            for (int ordinal = 0; ordinal < dataReader.FieldCount; ++ordinal)
                            {
                                string name = dataReader.GetName(ordinal);
                                string str2 = dataReader.GetString(ordinal);
                                str1 = "{" + name + " : \"" + str2 + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            string str3 = str1 + "}";
                            data[num2] = str3.ToString();
                            ++num3;
                            ++num2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure replaces the result with a one-element array holding the exception
                // message.
                data1[0] = ex.Message;
                data = data1;
            }
            return data;
        }


        /// <summary>
        /// Lists Snowflake tasks in DatabaseName.DBSchema and returns them under the TRIGGER_NAME
        /// key, with account, schema, role and warehouse added to each entry; failures return the
        /// exception message in a one-element array.
        /// </summary>
        public string[] GetEntityTriggerSnowflake(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[0];
            string[] rolesData = new string[0];
            string[] data1 = new string[0];
            string[] data2 = new string[1] { "Error" };
            DataTable Grant = new DataTable();
            string getRoleListFlag = String.Empty;
            string isSystemGrantsAvailable = false.ToString();
            #region "Snowflake"
            try
            {
                this._logger.Debug("AppDataService.GetEntityPrevilegeSnowflake method calling.");
                using (SnowflakeDbConnection conn = new SnowflakeDbConnection())
                {
                    // The connection string comes from the full record; warehouse, database and
                    // schema are applied afterwards as statements.
                    string ConnectionString = this._commonService.GetConnectionString((object)dataValue);
                    conn.ConnectionString = ConnectionString;
                    conn.Open();
                    DataTable dt1 = new DataTable();
                    using (DbCommand command = conn.CreateCommand())
                    {
                     
                        // The session's warehouse is set first, on the same command, before its
                        // text is replaced by the listing statement.
                        command.CommandText = "USE WAREHOUSE " + QuoteSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // Each identifier is quoted only when needed, e.g. database SALES and
                        // schema my schema become: show tasks in SALES."my schema";
                        command.CommandText = "show tasks in " + QuoteSnowflakeIdentifier(dataValue.DatabaseName) + "." + QuoteSnowflakeIdentifier(dataValue.DBSchema) + ";";

                        DbDataReader dataReader = command.ExecuteReader();

                        if (dataReader.HasRows)
                        {
                            Grant.Load(dataReader);
                        }
                        dataReader.Close();
                    }
                    using (DbCommand command = conn.CreateCommand())
                    {
                        
                        command.CommandText = "USE WAREHOUSE " + QuoteSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // The second command repeats the warehouse switch and listing so its
                        // reader can be counted and then re-read.
                        command.CommandText = "show tasks in " + QuoteSnowflakeIdentifier(dataValue.DatabaseName) + "." + QuoteSnowflakeIdentifier(dataValue.DBSchema) + ";";
                      
                        DbDataReader dataReader = command.ExecuteReader();
                        // Counting pass: the number of tasks decides the result array length.
                        int count = 0;
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                        // Re-executing gives a fresh reader positioned before the first task for
                        // the fill loop.
                        dataReader = command.ExecuteReader();
                       
                        data = new string[count];
                        int k = 0;
                        int iCol = 0;
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    // The task name is read from the "name" column by name, so
                                    // every pass of the column loop builds the same entry;
                                    // GetOrdinal throws if that column is missing, which ends in
                                    // the catch block.
                                    object value = dataReader.GetValue(dataReader.GetOrdinal("name"));
                                    // Unlike the other engines, this entry also includes
                                    // AccountName, DBSchema, Role and Warehouse, and ToString is
                                    // guarded with ?. so a null value gives an empty name.
                                    row1 = "{TRIGGER_NAME :\"" + value?.ToString() + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",AccountName: \"" + dataValue.AccountName + "\",DBSchema: \"" + dataValue.DBSchema + "\",Role: \"" + dataValue.Role + "\",Warehouse: \"" + dataValue.Warehouse + "\"";
                                }
                                row1 = (row1 + "}");
                                data[k] = row1.ToString();
                                iCol++;
                                k++;
                            }
                            
                        }
                    }
                  
                }
            }
            catch (Exception e)
            {
                // The exception message becomes the only element of the returned array.
                data2[0] = e.Message;
                data = data2;
            }

            #endregion
            return data;

        }

        /// <summary>
        /// Returns a Snowflake identifier ready to concatenate into a statement: simple names and
        /// already-quoted names unchanged, anything else wrapped in double quotes with inner quotes
        /// doubled.
        /// </summary>
        private static string QuoteSnowflakeIdentifier(string name)
        {
            // Null passes straight through, as does a name starting with a letter or underscore
            // followed by letters, digits, underscores or $, e.g. MY_DB or sales$1.
            if (name == null || Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_$]*$"))
            {
                return name;
            }
            // A name already wrapped in quotes is kept when its inner part has only doubled
            // quotes, e.g. "My ""Db"" Name" stays as is.
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"'
                && !name.Substring(1, name.Length - 2).Replace("\"\"", string.Empty).Contains("\""))
            {
                return name;
            }
            // Otherwise quotes are doubled and the whole is wrapped, e.g. my db becomes "my db"
            // and a"b becomes "a""b".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns one entry per distinct trigger name from information_schema.triggers in
        /// PostgreSQL, or {"Error"} on failure.
        /// </summary>
        public string[] GetEntityTriggerPostGre(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            string isSystemGrantsAvailable = false.ToString();
            try
            {
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                string ConnectionString = this._commonService.GetConnectionString((object)dataValue);
                using NpgsqlConnection conn = new NpgsqlConnection(ConnectionString);
                conn.Open();
                // DISTINCT collapses repeated rows for the same trigger name, such as one trigger
                // that is listed once per event.
                using (NpgsqlCommand command = new NpgsqlCommand("select distinct trigger_name from information_schema.triggers", conn))
                {
                    NpgsqlDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        Routine.Load(dataReader);
                    }
                    dataReader.Close();
                }
                using (NpgsqlCommand command = new NpgsqlCommand("select distinct trigger_name from information_schema.triggers ", conn))
                {
                    NpgsqlDataReader dataReader = command.ExecuteReader();
                    int count = 0;
                    while (dataReader.Read())
                    {
                        count++;
                    }
                    dataReader.Close();
                    dataReader = command.ExecuteReader();
                    // The array length comes from the counting pass just above.
                    data = new string[count];
                    int k = 0;
                    int iCol = 0;
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            string row1 = string.Empty;
                            for (int i = 0; i < dataReader.FieldCount; i++)
                            {
                                string name = dataReader.GetName(i);
                                string row = dataReader.GetString(i);
                                // The column name is upper-cased so the key matches the other
                                // engines, e.g. trigger_name becomes TRIGGER_NAME.
                                row1 = "{" + name.ToUpper() + " : \"" + row + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                            }
                            row1 = (row1 + "}");
                            data[k] = row1.ToString();
                            iCol++;
                            k++;
                        }
                    }
                }
                // The connection is also closed by its using declaration when the try block ends.
                conn.Close();
            }
            catch (Exception ex)
            {
                // The exception is caught but its message is not stored, so the result is the
                // literal "Error".
                data = data1;
            }
            return data;
        }
        /// <summary>
        /// Returns one entry per distinct trigger name visible in ALL_TRIGGERS, or the exception
        /// message in a one-element array.
        /// </summary>
        public string[] GetEntityTriggerOracle(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            string isSystemGrantsAvailable = false.ToString();
            try
            {
                string ConnectionString = _commonService.GetConnectionString(dataValue);
                using (OracleConnection conn = new OracleConnection(ConnectionString))
                {
                    // ALL_TRIGGERS covers every trigger the login can access, across schemas, with
                    // no filter on DatabaseName.
                    using (OracleCommand command = new OracleCommand("select distinct trigger_name as TRIGGER_NAME from ALL_TRIGGERS", conn))
                    {
                        // The connection is opened inside the first command block and stays open
                        // for the second.
                        conn.Open();
                        OracleDataReader dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            Routine.Load(dataReader);
                        }
                        dataReader.Close();
                    }
                    using (OracleCommand command = new OracleCommand("select distinct trigger_name as TRIGGER_NAME from ALL_TRIGGERS", conn))
                    {
                        // Opens the connection only if it is closed, so the second block still
                        // works if the first left it closed.
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
                        OracleDataReader dataReader = command.ExecuteReader();
                        int count = 0;
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                        dataReader = command.ExecuteReader();
                        data = new string[count];
                        int k = 0;
                        int iCol = 0;
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    string name = dataReader.GetName(i);
                                    string row = dataReader.GetString(i);
                                    // Oracle entries write ServiceName and ServiceId twice, once
                                    // with a space before the colon and once without.
                                    row1 = "{" + name + ":\"" + row + "\",Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\"" + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                row1 = (row1 + "}");
                                data[k] = row1.ToString();
                                iCol++;
                                k++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failure returns a one-element array holding the exception message.
                data1[0] = e.Message;
                data = data1;
            }
            return data;
        }
        /// <summary>
        /// Returns one entry per trigger in sys.triggers of dataValue.DatabaseName, or the
        /// exception message in a one-element array.
        /// </summary>
        public string[] GetEntityTriggerSQLServer(ConnectionAllFormDataInformation dataValue)
        {

            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            try
            {
                DataTable Routine1 = new DataTable();
                _logger.Debug("AppDataService.GetSchemaTable method calling.");
                using (SqlConnection conn=new SqlConnection())
                {
                    conn.ConnectionString = _commonService.GetConnectionString(dataValue);
                    conn.Open();

                    // The bracket-escaped "use" prefix switches to the target database in the same
                    // batch, so sys.triggers is read there.
                    using (SqlCommand command = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT name as TRIGGER_NAME FROM sys.triggers ", conn))
                    {
                        SqlDataReader dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            Routine.Load(dataReader);
                        }
                        dataReader.Close();
                    }

                    using (SqlCommand command = new SqlCommand("use [" + dataValue.DatabaseName.Replace("]", "]]") + "]; SELECT name as TRIGGER_NAME FROM sys.triggers ;", conn))
                    {
                        SqlDataReader dataReader = command.ExecuteReader();
                        int count = 0;
                        // Counting pass: the array is sized from this row total before the refill.
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                     dataReader = command.ExecuteReader();
                        data = new string[count];
                        int iCol = 0;
                        int k = 0;
                       if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    string name = dataReader.GetName(i);
                                    string row = dataReader.GetString(i);
                                    // Entries include both Authentication and AuthenticationType
                                    // keys with the same value.
                                    row1 = "{" + name + ":\"" + row + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                row1 = (row1 + "}");
                                data[iCol] = row1.ToString();
                                iCol++;
                                k++;
                            }

                        }
                    }

                }   
            }
            catch (Exception e)
            {
                // Any failure replaces the result with a one-element array holding the exception
                // message.
                data1[0] = e.Message;
                data = data1;
            }

            return data;
        }
      

        /// <summary>
        /// Returns one entry per distinct trigger name in information_schema.triggers for MySQL, or
        /// {"Error"} on any failure, logging on entry and exit.
        /// </summary>
        public string[] GetEntityTriggerMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityTriggerMySQL method calling.");
            string[] data = new string[0];
            string[] data1 = new string[1] { "Error" };
            DataTable Routine = new DataTable();
            try
            {
                string ConnectionString = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                {
                    // The query has no schema filter, so triggers from every schema visible to the
                    // login are listed.
                    using (MySqlCommand command = new MySqlCommand("select distinct TRIGGER_NAME from information_schema.triggers;", conn))
                    {
                        conn.Open();
                        MySqlDataReader dataReader = command.ExecuteReader();
                        dataReader.Close();
                        dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            Routine.Load(dataReader);
                        }
                        dataReader.Close();
                    }
                    using (MySqlCommand command = new MySqlCommand("select distinct TRIGGER_NAME from information_schema.triggers;", conn))
                    {
                        MySqlDataReader dataReader = command.ExecuteReader();
                        // Counting pass: the array length is fixed from this row count.
                        int count = 0;
                        while (dataReader.Read())
                        {
                            count++;
                        }
                        dataReader.Close();
                        dataReader = command.ExecuteReader();
                        data = new string[count];
                        int k = 0;
                        object row = new object();
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                string row1 = string.Empty;
                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    string name = dataReader.GetName(i);
                                    string row2 = dataReader.GetString(i);
                                    // Entry layout matches the MySQL event entries, keyed by
                                    // TRIGGER_NAME.
                                    row1 = "{" + name + ":\"" + row2 + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"";
                                }
                                row1 = (row1 + "}");
                                data[k] = row1.ToString();
                                k++;
                            }
                        }
                        dataReader.Close();
                    }

                    conn.Dispose();
                }

            }
            catch
            {
                // The exception detail is dropped; callers get only the literal "Error".
                data = data1;
            }
            _logger.Debug("AppDataService.GetEntityTriggerMySQL method called.");

            return data;
        }
    }
}
