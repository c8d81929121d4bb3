/*
 * Lists MongoDB roles, users and database names, table-privilege names from SQL Server, Oracle,
 * MySQL and Snowflake, and PostgreSQL domain names for a stored connection. Each public list
 * method takes a connection id and loads its connection records through
 * _commonService.GetConnectionInformation. It passes each record to a worker for that engine and
 * adds the worker's string array to the result, so the list holds one array per handled record.
 * The workers open their own client or connection from _commonService.GetConnectionString. They
 * turn each result row into brace-wrapped key:"value" text that repeats the record's connection
 * details beside the listed name. Each worker shown catches its own exceptions and returns a
 * one-element array instead, so one failing record does not stop the rest.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Snowflake.Data.Client;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System;
using Npgsql;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="connectionId">the connectionId</param>
        /// <returns>list of table and schemas</returns>

        public List<string[]> GetMongoRoleEntity(int connectionId)
        {

            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };

            // Every returned record is queried as MongoDB, since this method does not look at
            // DataBaseType before calling the worker.
            List<ConnectionAllFormDataInformation> table = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            // Arrays are added in record order; a record whose query fails contributes {"Error"}
            // without ending the loop, and an empty record list gives an empty result.
            table.ForEach(dataBaseData =>
            {
                rowName = GetEntityMongoRole(dataBaseData);
                termsList.Add(rowName);
            });

            return termsList;

        }
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>
        public string[] GetEntityMongoRole(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityMongoRole method calling.");
            string[] data = new string[] { };
            // Returned in place of the role list when anything in the try block throws, so the
            // caller gets a single "Error" element instead of an exception; the exception's
            // message is dropped.
            string[] DataErrorValue = { "Error" };
            var temp = string.Empty;
            try
            {
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                var client = new MongoClient(Connectionstring);
                var database = client.GetDatabase(dataValue.DatabaseName);
                // The rolesInfo command with value 1 asks the server for the roles defined in the
                // database named by the record.
                var command = new BsonDocument
                {
                    { "rolesInfo", 1 }
                };

                var result = database.RunCommand<BsonDocument>(command);

                // Extract the roles from the command result
                var values = result.Values.ToList();
                // The first field of the reply document is taken as the role array; AsBsonArray
                // throws if that field is not an array, which ends in the catch and returns
                // {"Error"}.
                var firstrow = values[0];
                // Sized from the array length so each role fills one slot; an empty role array
                // yields an empty result.
                data = new string[firstrow.AsBsonArray.Count];

                for (int i = 0; i < data.Length; i++)
                {
                    var valueRow = firstrow[i];
                    // Each role document becomes a .NET dictionary; if the element is not a
                    // document the cast gives null and the lookup below throws, again ending in
                    // {"Error"}.
                    var dict = BsonTypeMapper.MapToDotNetValue(valueRow)
        as IDictionary<string, object>;
                    // A role document without a "role" key throws here, and the catch replaces the
                    // whole array, not just that entry.
                    var role = dict["role"];
                    // For a role readWrite on database sales at port 27017 this gives
                    // {role:"readWrite", Authentication :"…", Database :"sales", …, PortNumber
                    // :"27017", …}; the authentication type appears under both Authentication and
                    // AuthenticationType.
                    temp = ("{ role:\"" + (role?.ToString()) + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\""
                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"}");
                    data[i] = temp.ToString();
                }
            }
            catch (Exception exception)
            {
                data = DataErrorValue;
            }
            _logger.Debug("AppDataService.GetEntityMongoRole method called.");
            return data;
        }

        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="connectionId">the connectionId</param>
        /// <returns>list of table and schemas</returns>

        public List<string[]> GetMongoUserEntity(int connectionId)
        {

            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };

            // Like the role list, each record is sent to the MongoDB user worker with no engine
            // check.
            List<ConnectionAllFormDataInformation> table = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            table.ForEach(dataBaseData =>
            {
                rowName = GetEntityMongoUser(dataBaseData);
                termsList.Add(rowName);
            });

            return termsList;

        }
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>

        public string[] GetEntityMongoUser(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityMongoUser method calling.");
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var temp = string.Empty;
            try
            {
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                var client = new MongoClient(Connectionstring);
                var database = client.GetDatabase(dataValue.DatabaseName);
                var command = new BsonDocument
                {
                    { "usersInfo", 1 }
                };

                // usersInfo with value 1 asks for the users defined in the record's database; the
                // reply is read the same way as the rolesInfo reply.
                var result = database.RunCommand<BsonDocument>(command);

                // Extract the users from the command result
                var values = result.Values.ToList();
                // The first reply field is taken as the user array; a non-array value throws and
                // the result becomes {"Error"}.
                var firstrow = values[0];
                data = new string[firstrow.AsBsonArray.Count];

                for (int i = 0; i < data.Length; i++)
                {
                    var valueRow = firstrow[i];
                    var dict = BsonTypeMapper.MapToDotNetValue(valueRow)
        as IDictionary<string, object>;
                    // A user document lacking a "user" key throws, which discards every entry
                    // built so far.
                    var user = dict["user"];
                    // Entries keep the same key layout as the role entries, with user as the
                    // leading key.
                    temp = ("{ user:\"" + (user?.ToString()) + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\""
                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"}");
                    data[i] = temp.ToString();
                }
            }
            catch (Exception exception)
            {
                data = DataErrorValue;
            }
            _logger.Debug("AppDataService.GetEntityMongoUser method called.");
            return data;
        }
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="connectionId">the connectionId</param>
        /// <returns>list of table and schemas</returns>

        public List<string[]> GetMongoDBEntity(int connectionId)
        {

            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };

            // Each record yields the list of database names visible through its connection, one
            // array per record.
            List<ConnectionAllFormDataInformation> table = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            table.ForEach(dataBaseData =>
            {
                rowName = GetEntityMongoDB(dataBaseData);
                termsList.Add(rowName);
            });

            return termsList;

        }
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>

        public string[] GetEntityMongoDB(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityMongoDB method calling.");
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            var temp = string.Empty;
            try
            {
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                var client = new MongoClient(Connectionstring);
                // ListDatabaseNames lists every database the connection can see, not only the
                // record's DatabaseName; ToList drains the cursor so the count is known before the
                // array is allocated.
                var databases = client.ListDatabaseNames().ToList();
                data = new string[databases.Count];
                for (int j = 0; j < databases.Count; j++)
                {
                    // The listed name goes under DATABASE_NAME while Database keeps the record's
                    // own name, so listing admin from a record for sales gives {DATABASE_NAME
                    // :"admin", …, Database :"sales", …}.
                    temp = ("{DATABASE_NAME :\"" + databases[j] + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\""
                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"}");
                    data[j] = temp.ToString();
                }
            }
            catch (Exception exception)
            {
                // A failure here, such as the server not answering, replaces any partly built
                // array with {"Error"}.
                data = DataErrorValue;
            }
            _logger.Debug("AppDataService.GetEntityMongoDB method called.");
            return data;
        }


        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="connectionId">the connectionId</param>
        /// <returns>list of table and schemas</returns>

        public List<string[]> GetPrivilegeEntity(int connectionId)
        {

            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };

            List<ConnectionAllFormDataInformation> table = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            table.ForEach(dataBaseData =>
            {
                // Null ServiceId and ServiceName become the text "null" before dispatch; the
                // record is changed in place, so the reassignment yields the same object.
                dataBaseData = CheckServiceIdServiceName(dataBaseData);
                // Matching is exact and case-sensitive; a record whose type matches none of the
                // four cases adds nothing, so the result can be shorter than the record list.
                switch (dataBaseData.DataBaseType)
                {
                    case "SQLServer":
                        rowName = GetEntityPrevilegeSQLServer(dataBaseData);
                        termsList.Add(rowName);
                        break;
                    case "Oracle":
                        rowName = GetEntityPrevilegeOracle(dataBaseData);
                        termsList.Add(rowName);
                        break;
                    case "MySQL":
                        // The MySQL worker reports failure as "Error", while the SQL Server,
                        // Oracle and Snowflake workers put the exception message in the single
                        // element.
                        rowName = GetEntityPreviliegeMySQL(dataBaseData);
                        termsList.Add(rowName);
                        break;
                    case "SnowflakeDB":
                        rowName = GetEntityPrevilegeSnowflake(dataBaseData);
                        termsList.Add(rowName);
                        break;
                }
            });

            return termsList;

        }
        /// <summary>
        /// Replaces a null ServiceId or ServiceName with the string "null" so formatted entries
        /// show that word instead of an empty value; it mutates and returns the same instance, so
        /// the caller's record changes as well.
        /// </summary>
        private ConnectionAllFormDataInformation CheckServiceIdServiceName(ConnectionAllFormDataInformation dataBaseData)
        {
            if (dataBaseData.ServiceId == null)
                dataBaseData.ServiceId = "null";
            if (dataBaseData.ServiceName == null)
                dataBaseData.ServiceName = "null";
            return dataBaseData;
        }

        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>
        public string[] GetEntityPreviliegeMySQL(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityPreviliegeMySQL method calling.");
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            try
            {
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                using (MySqlConnection con = new MySqlConnection(Connectionstring))
                {
                    // DISTINCT lists each grantee once even when it holds privileges on many
                    // tables.
                    using (MySqlCommand cmd = new MySqlCommand("Select distinct GRANTEE as USER_NAME from INFORMATION_SCHEMA.TABLE_PRIVILEGES", con))
                    {
                        // The connection opened here stays open for the second command block,
                        // which runs without reopening it.
                        con.Open();
                        MySqlDataReader reader;
                        reader = cmd.ExecuteReader();
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTableValue.Load(reader);
                        }
                        reader.Close();
                    }
                    // This block builds the result: it runs the query once to count rows and again
                    // to read them.
                    using (MySqlCommand cmd = new MySqlCommand("Select distinct GRANTEE as USER_NAME from INFORMATION_SCHEMA.TABLE_PRIVILEGES", con))
                    {
                        MySqlDataReader reader;
                        reader = cmd.ExecuteReader();
                        // The reader gives no row count up front, so rows are counted first to
                        // size the array exactly; if a row were added between the two runs,
                        // writing past the end would throw and the result would be {"Error"}.
                        int totalRows = 0;
                        while (reader.Read())
                        {
                            totalRows++;
                        }
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        data = new string[totalRows];
                        int row = 0;
                        var temp = new object();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var rowValue = string.Empty;
                                // Each column rebuilds rowValue rather than appending to it, so
                                // the entry reflects the last column; with this single-column
                                // query that is USER_NAME.
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string type = reader.GetName(i);
                                    // GetString throws on a database NULL, which sends the whole
                                    // call to the catch.
                                    string typeValue = reader.GetString(i);
                                    rowValue = ("{" + type + ":\"" + typeValue + "\", Database :\""
                                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"");
                                }
                                // The closing brace is added once per row after the column loop,
                                // giving for example {USER_NAME:"…", Database :"sales", …,
                                // ServiceName:"null"} when ServiceName was null.
                                rowValue += ("}");
                                data[row] = rowValue.ToString();
                                row++;
                            }
                        }
                        reader.Close();
                    }
                    con.Dispose();
                }
            }
            catch
            {
                // The catch has no exception variable, so the caller sees only "Error" and never
                // the driver's message.
                data = DataErrorValue;
            }
            _logger.Debug("AppDataService.GetEntityPreviliegeMySQL method called.");
            return data;
        }

        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>
        public string[] GetEntityPrevilegeOracle(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            var temp = (false).ToString();
            try
            {
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                using (OracleConnection con = new OracleConnection(Connectionstring))
                {
                    // Reads OWNER from TABLE_PRIVILEGES, renamed USER_NAME; without DISTINCT an
                    // owner appears once for every privilege row.
                    using (OracleCommand cmd = new OracleCommand("select OWNER as USER_NAME from TABLE_PRIVILEGES", con))
                    {
                        con.Open();
                        OracleDataReader reader;
                        reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTableValue.Load(reader);
                        }
                        reader.Close();
                    }
                    using (OracleCommand cmd = new OracleCommand("select OWNER as USER_NAME from TABLE_PRIVILEGES", con))
                    {
                        // The first block leaves the connection open, so this reopen runs only if
                        // the connection was closed in between.
                        if (con.State == ConnectionState.Closed)
                        {
                            con.Open();
                        }
                        OracleDataReader reader;
                        // A first execution counts rows to size the array, and the second
                        // execution fills it in the same row order.
                        reader = cmd.ExecuteReader();
                        int totalRows = 0;
                        while (reader.Read())
                        {
                            totalRows++;
                        }
                        reader.Close();
                        reader = cmd.ExecuteReader();
                        data = new string[totalRows];
                        int row = 0;
                        int i = 0;
                        if (reader.HasRows)
                        {

                            while (reader.Read())
                            {
                                var value = string.Empty;
                                for (int i1 = 0; i1 < reader.FieldCount; i1++)
                                {
                                    string type = reader.GetName(i1);
                                    string typeValue = reader.GetString(i1);
                                    // Oracle entries list ServiceName and ServiceId twice, with
                                    // spaced keys and again in the trailing pair shared with the
                                    // other engines, and they have no Authentication key.
                                    value = ("{" + type + ":\"" + typeValue + "\",Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\""
                                        + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\""
                                        + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\", ServiceName :\"" + dataValue.ServiceName + "\", ServiceId :\"" + dataValue.ServiceId + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"");
                                }
                                value += ("}");
                                data[row] = value.ToString();
                                i++;
                                row++;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The driver's message replaces "Error" as the single element; the array is built
                // fresh on each call, so the change does not carry over to later calls.
                DataErrorValue[0] = exception.Message;
                data = DataErrorValue;
            }
            return data;
        }

        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>

        public string[] GetEntityPrevilegeSQLServer(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            try
            {
                var reader = new DataTable();
                _logger.Debug("AppDataService.GetEntityPrevilegeSQLServer method calling.");
                using (SqlConnection sqConnection = new SqlConnection())
                {
                    // The connection string must be set before Open; the connection is disposed
                    // when the using block ends.
                    sqConnection.ConnectionString = _commonService.GetConnectionString(dataValue);
                    sqConnection.Open();
                    // The batch switches to the record's database first, because
                    // INFORMATION_SCHEMA views cover only the current database; doubling each ]
                    // keeps the name inside the brackets, so a]b becomes [a]]b].
                    using (SqlCommand sqlCommand = new SqlCommand($"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; Select distinct GRANTEE as USER_NAME from INFORMATION_SCHEMA.TABLE_PRIVILEGES", sqConnection))
                    {
                        SqlDataReader sqlDataReader;
                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            dataTableValue.Load(sqlDataReader);
                        }
                        sqlDataReader.Close();
                    }
                    using (SqlCommand sqlCommand = new SqlCommand($"use [{dataValue.DatabaseName?.Replace("]", "]]")}]; Select distinct GRANTEE as USER_NAME from INFORMATION_SCHEMA.TABLE_PRIVILEGES", sqConnection))
                    {
                        SqlDataReader sqlDataReader;
                        // Every ExecuteReader reruns the whole batch, including the database
                        // switch; this first run only counts rows to size the array.
                        sqlDataReader = sqlCommand.ExecuteReader();
                        int totalRows = 0;
                        while (sqlDataReader.Read())
                        {
                            totalRows++;
                        }
                        sqlDataReader.Close();
                        sqlDataReader = sqlCommand.ExecuteReader();
                        data = new string[totalRows];
                        int i = 0;
                        int row = 0;
                        if (sqlDataReader.HasRows)
                        {
                            while (sqlDataReader.Read())
                            {
                                var value = string.Empty;
                                for (int i1 = 0; i1 < sqlDataReader.FieldCount; i1++)
                                {
                                    string type = sqlDataReader.GetName(i1);
                                    string typeValue = sqlDataReader.GetString(i1);
                                    // The layout matches the MySQL entry plus an Authentication
                                    // key that holds the authentication type.
                                    value = ("{" + type + ":\"" + typeValue + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\""
                                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"");
                                }
                                value += ("}");
                                data[row] = value.ToString();
                                i++;
                                row++;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception message is passed back as the only element, so the caller can show
                // why the listing failed.
                DataErrorValue[0] = exception.Message;
                data = DataErrorValue;
            }
            return data;
        }

        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>
        public string[] GetEntityPrevilegeSnowflake(ConnectionAllFormDataInformation dataValue)
        {
            string[] dataname = new string[] { };
            string[] data = new string[] { };
            string[] DataName = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            var temp = string.Empty;
            var temp2 = (false).ToString();
            try
            {
                _logger.Debug("AppDataService.GetEntityPrevilegeSnowflake method calling.");
                using (SnowflakeDbConnection conn = new SnowflakeDbConnection())
                {
                    var Conectstring = _commonService.GetConnectionString(dataValue);
                    conn.ConnectionString = Conectstring;
                    // One session serves both command blocks below; its state, including the
                    // warehouse, lasts until the using block disposes the connection.
                    conn.Open();
                    var dataTableValue1 = new DataTable();
                    using (DbCommand command = conn.CreateCommand())
                    {
                        // The warehouse is chosen before any query runs; how the name is quoted is
                        // left to FormatSnowflakeIdentifier.
                        command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        // This query lists GRANTOR rather than GRANTEE, and only for tables in the
                        // schema bound to the ? placeholder.
                        command.CommandText = @" SELECT DISTINCT GRANTOR as USER_NAME FROM INFORMATION_SCHEMA.TABLE_PRIVILEGES where TABLE_SCHEMA = ?";
                        var schemaParameter = command.CreateParameter();
                        // The placeholder is bound by position through the name "1"; a null
                        // DBSchema is sent as an empty string, so the parameter always has a
                        // value.
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = (object)dataValue.DBSchema ?? string.Empty;
                        command.Parameters.Add(schemaParameter);
                        DbDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTableValue.Load(reader);
                        }
                        reader.Close();
                    }
                    using (DbCommand command = conn.CreateCommand())
                    {
                        // A fresh command repeats the warehouse switch and the schema binding
                        // before its count-then-read pass.
                        command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(dataValue.Warehouse);
                        command.ExecuteNonQuery();
                        command.CommandText = @" SELECT DISTINCT GRANTOR as USER_NAME FROM INFORMATION_SCHEMA.TABLE_PRIVILEGES where TABLE_SCHEMA = ?";
                        var schemaParameter = command.CreateParameter();
                        schemaParameter.ParameterName = "1";
                        schemaParameter.DbType = DbType.String;
                        schemaParameter.Value = (object)dataValue.DBSchema ?? string.Empty;
                        command.Parameters.Add(schemaParameter);
                        DbDataReader reader = command.ExecuteReader();
                        int totalRows = 0;
                        while (reader.Read())
                        {
                            totalRows++;
                        }
                        reader.Close();
                        // Rerunning the same command reuses the bound schema parameter, so both
                        // passes use the same filter and should see the same rows.
                        reader = command.ExecuteReader();
                        data = new string[totalRows];
                        int i = 0;
                        int row = 0;
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var value = string.Empty;
                                for (int i1 = 0; i1 < reader.FieldCount; i1++)
                                {
                                    string type = reader.GetName(i1);
                                    string typeValue = reader.GetString(i1);
                                    // Snowflake entries add AccountName, DBSchema, Role and
                                    // Warehouse after the fields shared with the other engines.
                                    value = ("{" + type + ":\"" + typeValue + "\", Authentication :\"" + dataValue.AuthenticationType + "\", Database :\""
                                        + dataValue.DatabaseName + "\", DatabaseType :\"" + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString()
                                        + "\", Username :\"" + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\",AccountName: \"" + dataValue.AccountName + "\",DBSchema: \"" + dataValue.DBSchema + "\",Role: \"" + dataValue.Role + "\",Warehouse: \"" + dataValue.Warehouse + "\"");
                                }
                                value += ("}");
                                data[row] = value.ToString();
                                i++;
                                row++;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // As with Oracle and SQL Server, the exception message becomes the single returned
                // element.
                DataErrorValue[0] = exception.Message;
                data = DataErrorValue;
            }
            return data;
        }



        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="connectionId">the connectionId</param>
        /// <returns>list of table and schemas</returns>
        public List<string[]> GetDomainEntity(int connectionId)
        {
            List<string[]> termsList = new List<string[]>();
            var messageInfo = new MessageInfo();
            string[] rowName = new string[] { };
            List<ConnectionAllFormDataInformation> table = _commonService.GetConnectionInformation(connectionId, _unitOfWork, _logger, _encryptionService);
            table.ForEach(dataBaseData =>
            {
                // Both checks run for each record but a type can match only one, so each SQLServer
                // or Postgre record adds one array and other types add none; only matching records
                // get the "null" defaults.
                if (dataBaseData.DataBaseType == "SQLServer")
                {
                    var data = CheckServiceIdServiceName(dataBaseData);
                    // SQL Server domains are listed by GetEntityDomainSQLServer, which gets the
                    // record after its ServiceId and ServiceName defaults are set.
                    rowName = GetEntityDomainSQLServer(data);
                    termsList.Add(rowName);
                }
                if (dataBaseData.DataBaseType == "Postgre")
                {
                    var data = CheckServiceIdServiceName(dataBaseData);
                    rowName = GetEntityDomainPostgre(data);
                    termsList.Add(rowName);
                }
            });
            return termsList;
        }
        /// <summary>
        /// This method is used to get table and schemas
        /// </summary>
        /// <param name="dataValue">the dataValue</param>
        /// <returns>list of table and schemas</returns>
        public string[] GetEntityDomainPostgre(ConnectionAllFormDataInformation dataValue)
        {
            string[] data = new string[] { };
            string[] DataErrorValue = { "Error" };
            var dataTableValue = new DataTable();
            var temp = (false).ToString();
            try
            {
                _logger.Debug("AppDataService.GetEntityDomainPostgre method calling.");
                string Connectionstring = _commonService.GetConnectionString(dataValue);
                // The connection is not in a using block; Close at the end runs only when the try
                // block finishes without throwing.
                NpgsqlConnection con = new NpgsqlConnection(Connectionstring);
                con.Open();
                // Domains in pg_catalog and information_schema are skipped so only user-defined
                // domains are listed; DISTINCT folds same-named domains from different schemas
                // into one entry.
                using (NpgsqlCommand cmd = new NpgsqlCommand("select distinct DOMAIN_NAME from INFORMATION_SCHEMA.DOMAINS where domain_schema NOT IN ('pg_catalog', 'information_schema')", con))
                {
                    NpgsqlDataReader reader;
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        dataTableValue.Load(reader);
                    }
                    reader.Close();
                }
                using (NpgsqlCommand cmd = new NpgsqlCommand("select distinct DOMAIN_NAME from INFORMATION_SCHEMA.DOMAINS where domain_schema NOT IN ('pg_catalog', 'information_schema')", con))
                {
                    NpgsqlDataReader reader;
                    reader = cmd.ExecuteReader();
                    // Rows are counted in a first execution so the array can be sized before the
                    // second execution reads them.
                    int totalRows = 0;
                    while (reader.Read())
                    {
                        totalRows++;
                    }
                    reader.Close();
                    reader = cmd.ExecuteReader();
                    data = new string[totalRows];
                    int row = 0;
                    int i = 0;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var value = string.Empty;
                            for (int i1 = 0; i1 < reader.FieldCount; i1++)
                            {
                                string type = reader.GetName(i1);
                                string typeValue = reader.GetString(i1);
                                // PostgreSQL folds the unquoted column name to lower case, so
                                // upper-casing it makes the key DOMAIN_NAME, for example
                                // {DOMAIN_NAME : "postal_code", Database :"…", …}.
                                value = ("{" + type.ToUpper() + " : \"" + typeValue + "\", Database :\"" + dataValue.DatabaseName + "\", DatabaseType :\""
                                    + dataValue.DataBaseType + "\", PortNumber :\"" + dataValue.PortNumber.ToString() + "\", Username :\""
                                    + dataValue.Username + "\", ServerName :\"" + dataValue.ServerName + "\", Userpassword :\"" + dataValue.Userpassword + "\",AuthenticationType:\"" + dataValue.AuthenticationType + "\",ServiceId:\"" + dataValue.ServiceId + "\",ServiceName:\"" + dataValue.ServiceName + "\"");
                            }
                            value += ("}");
                            data[row] = value.ToString();
                            i++;
                            row++;
                        }
                    }
                }
                con.Close();
            }
            catch (Exception exception)
            {
                // Any failure, including a failed Open, returns {"Error"} with the exception
                // neither logged nor returned.
                data = DataErrorValue;
            }
            return data;
        }
    }
}
