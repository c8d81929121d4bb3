/*
 * Reads the column layout of one table from the database engine named by a type string and returns
 * it as an array of text records, one per column, each built as {KEY : "value", ..., CONSTRAINTS :
 * "...", coordinateY1: "30", id: "0", Property_hie: "", Visible:false}. Each relational branch
 * first loads the table's key or constraint rows into a DataTable. It then runs a column query
 * twice, once to count rows and size the result and once to build records, matching every field
 * value against that DataTable for the CONSTRAINTS text. The MongoDB branch instead hands the
 * collection's description to validateMongoData. Any exception yields a two-item error array, and
 * AddSchemaQueryParameter binds every WHERE value.
 */
using TalsaTix.ETL.Abstractions;
using System;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using Npgsql;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Snowflake.Data.Client;
using MongoDB.Driver;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// dataBaseType picks the branch by exact, case-sensitive match on "MySQL", "Oracle",
        /// "SQLServer", "SnowflakeDB", "Postgre" or "MongoDB"; any other value, null included, goes
        /// to the OLE DB branch. authenticationType is read only by the SQLServer branch,
        /// SericeName and ServiceId only by Oracle, and account, role, schema and Warehouse only by
        /// Snowflake. The return is never null: it holds either the records or the error array, and
        /// for a relational branch it is empty when the column query returns no rows.
        /// </summary>
        public string[] GetDataTable(string authenticationType, string tableName, string dataBaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string SericeName, string ServiceId, string account, string role, string schema, string Warehouse)
        {
            _logger.Debug("AppDataService.GetSchemaTable method calling.");
            string[] newData = new string[0];
            // A caller detects failure by the first item "Error". Every catch except MongoDB's
            // overwrites the second item with the exception's text, so a MongoDB failure returns
            // the fixed pair "Error", "Error2".
            string[] errorData = new string[] { "Error", "Error2" };
            // Nothing assigns this again, so every relational record ends with Property_hie: "".
            string property_hie = "";
            // Holds the constraint rows, which are read later by position. In the MySQL branch
            // drow[0] is the key column, drow[1] the constraint name, drow[2] the referenced
            // column and drow[3] the referenced table. The other relational branches read only
            // positions 0 and 1: column name, then constraint name or type. Snowflake replaces
            // this table with a merged one.
            DataTable dataTable = new DataTable();

            if (dataBaseType == "MySQL")
            {
                try
                {
                    // Builds a semicolon-separated MySQL connection string from server, port,
                    // database, uid and password.
                    string connetionString = string.Format("server=" + serverName + ";port=" + portNumber + ";database=" + databaseName + ";uid=" + username + ";password=" + userpassword + ";");
                    // The connection is created closed; nothing reaches the server until Open
                    // below.
                    MySqlConnection cnn = new MySqlConnection(connetionString);
                    // The using disposes cnn when the block ends. The explicit Dispose at the end
                    // of the block runs first, and disposing a connection twice is allowed.
                    using (cnn)
                    {

                        // KEY_COLUMN_USAGE gives one row per column per key constraint. For
                        // foreign keys REFERENCED_COLUMN_NAME and REFERENCED_TABLE_NAME are
                        // filled; for primary and unique keys they are NULL. MySQL names every
                        // primary key constraint PRIMARY, which the record builder tests for.
                        // Ordering by COLUMN_NAME sets which row is met first when a column
                        // belongs to several constraints.
                        using (MySqlCommand command = new MySqlCommand("SELECT COLUMN_NAME, CONSTRAINT_NAME, REFERENCED_COLUMN_NAME, REFERENCED_TABLE_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_NAME = @tableName and TABLE_SCHEMA=@databaseName order by COLUMN_NAME ;", cnn))
                        {
                            AddSchemaQueryParameter(command, "@tableName", tableName);
                            AddSchemaQueryParameter(command, "@databaseName", databaseName);
                            // Opened once here. The second command below reuses this open
                            // connection, so it must stay open until both readers are done.
                            cnn.Open();
                            MySqlDataReader reader;
                            reader = command.ExecuteReader();
                            // Load runs only when rows exist. Otherwise dataTable stays with no
                            // columns and no rows, the foreach below never enters, and every
                            // record gets CONSTRAINTS : "".
                            if (reader.HasRows)
                            {
                                dataTable.Load(reader);
                            }
                            // A MySqlConnection allows one open reader at a time, so this reader
                            // must be closed before the next command executes.
                            reader.Close();
                        }
                        // Returns one row per column of the table. COLUMN_TYPE is aliased LENGTH
                        // and COLUMN_NAME appears twice. A row's fields therefore arrive as
                        // COLUMN_NAME, LENGTH, TABLE_SCHEMA, TABLE_NAME, ORIGINAL_COLUMN_NAME,
                        // DATA_TYPE, IS_NULLABLE, and that is the key order inside each record.
                        using (MySqlCommand command = new MySqlCommand("SELECT COLUMN_NAME,COLUMN_TYPE as LENGTH,TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME as ORIGINAL_COLUMN_NAME,DATA_TYPE,IS_NULLABLE FROM `INFORMATION_SCHEMA`.`columns` WHERE TABLE_NAME = @tableName and TABLE_SCHEMA=@databaseName order by COLUMN_NAME ;", cnn))
                        {
                            AddSchemaQueryParameter(command, "@tableName", tableName);
                            AddSchemaQueryParameter(command, "@databaseName", databaseName);
                            MySqlDataReader reader1;
                            reader1 = command.ExecuteReader();
                            // The first pass only counts rows so newData can be sized exactly; the
                            // same query is then executed again to read those rows.
                            int col = 0;
                            while (reader1.Read())
                            {
                                col++;
                            }
                            reader1.Close();
                            reader1 = command.ExecuteReader();
                            newData = new string[col];
                            int i = 0;
                            // j feeds coordinateY1 and k feeds id. The first record gets 30 and 0,
                            // the second 60 and 1, the third 90 and 2.
                            int j = 30;
                            int k = 0;
                            string strconstrain = string.Empty;
                            // newconstrain and filstrRef live outside the row loop and are set
                            // only by a REFERENCED_COLUMN_NAME match. They therefore keep the last
                            // referenced column and table seen, and carry them into later fields
                            // and rows.
                            string newconstrain = string.Empty;
                            string filstrRef = string.Empty;
                            object obj = new object();
                            if (reader1.HasRows)
                            {
                                while (reader1.Read())
                                {
                                    string strdata = string.Empty;
                                    // Each field becomes one KEY : "value" pair in the query's
                                    // column order. GetName returns the alias where the query
                                    // gives one, such as LENGTH or ORIGINAL_COLUMN_NAME.
                                    for (int r = 0; r < reader1.FieldCount; r++)
                                    {
                                        string fied = reader1.GetName(r);
                                        // A NULL field becomes an empty string, so its record
                                        // shows "" for it.
                                        if (reader1.IsDBNull(r))
                                        {
                                            obj = string.Empty;
                                        }
                                        else
                                        {
                                            // GetValue returns the provider's own type. The value
                                            // is turned into text when it is concatenated, so a
                                            // number such as 30 is written as "30".
                                            obj = reader1.GetValue(r);
                                        }
                                        // strconstrain is reset for each field, so the CONSTRAINTS
                                        // text depends only on this one field's value. Every field
                                        // value is tried, not just the column name, so a
                                        // TABLE_NAME or DATA_TYPE value equal to a key column's
                                        // name also matches.
                                        strconstrain = string.Empty;
                                        foreach (DataRow drow in dataTable.Rows)
                                        {

                                            // Values are compared case-insensitively after
                                            // trimming. A match on the referenced column does not
                                            // stop the scan, so a later row can replace it. An
                                            // empty field value matches here as well, because the
                                            // NULL REFERENCED_COLUMN_NAME of a primary or unique
                                            // key row reads as an empty string, and the field then
                                            // takes that row's constraint name.
                                            if (obj.ToString().ToUpper().Trim() == drow[2].ToString().ToUpper().Trim())
                                            {
                                                strconstrain = drow[1].ToString();
                                                newconstrain = drow[2].ToString();
                                                filstrRef = drow[3].ToString();
                                            }

                                            // A match on the key column itself wins: it sets the
                                            // constraint name and stops the scan, leaving
                                            // newconstrain and filstrRef as they were.
                                            if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                            {
                                                // Both sides are already equal here, so this test
                                                // only rejects the case where both are empty.
                                                if (!string.IsNullOrEmpty(obj.ToString().ToUpper().Trim()) || !string.IsNullOrEmpty(drow[0].ToString().ToUpper().Trim()))
                                                {
                                                    strconstrain = drow[1].ToString();
                                                    break;
                                                }
                                            }

                                        }

                                        // Only the field aliased as LENGTH is reduced to its
                                        // first run of digits. COLUMN_TYPE "varchar(255)" gives
                                        // 255, and "decimal(10,2)" gives 10. A type with no
                                        // digits, such as "text", gives an empty string.
                                        if (fied.ToUpper().Trim() == "LENGTH")
                                        {
                                            
                                                string numbers = string.Empty; 
                                                int intSpace;
                                                string querynumbers = obj.ToString() ;
                                                for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                                {
                                                    if (Char.IsDigit(querynumbers[intSpace]))
                                                    {
                                                        numbers += querynumbers[intSpace];

                                                    }
                                                    else if (numbers.Length > 0)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (numbers.Length > 0)
                                                {
                                                    // A digit run longer than int can hold is kept
                                                    // as its digit text.
                                                    int number;
                                                    if (int.TryParse(numbers, out number))
                                                    {
                                                        obj = number;
                                                    }
                                                    else
                                                    {
                                                        obj = numbers;
                                                    }
                                                }
                                                else
                                                {
                                                    obj = string.Empty;
                                                }

                                            
                                        }
                                        // When no constraint matched, the field is written as a
                                        // plain pair, and "{" opens the record if this is its
                                        // first pair. Example: {COLUMN_NAME : "id".
                                        if (String.IsNullOrEmpty(strconstrain))
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                            }
                                        }
                                        else
                                        {
                                            // For a PRIMARY match the pair is followed by
                                            // CONSTRAINTS : "PRIMARY". When this is the record's
                                            // first pair, the value is written after a dot, so a
                                            // primary key column id opens as {COLUMN_NAME : ".id",
                                            // CONSTRAINTS : "PRIMARY".
                                            if (strconstrain.Trim().ToUpper() == "PRIMARY")
                                            {
                                                if (string.IsNullOrEmpty(strdata))
                                                {
                                                    strdata = "{" + fied + " : " + "\"."+ obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"" ;
                                                }
                                                else
                                                {
                                                    strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                                }
                                            }
                                            else
                                            {
                                                // Any other constraint is written as its name, the
                                                // referenced column and the referenced table joined
                                                // by commas. A foreign key to customer.id, for
                                                // example, gives CONSTRAINTS :
                                                // "fk_order_customer,id,customer".
                                                if (string.IsNullOrEmpty(strdata))
                                                {
                                                    strdata = "{" + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "," + newconstrain + "," + filstrRef + "\"";
                                                }
                                                else
                                                {
                                                    // When no referenced column is remembered, the pair
                                                    // gets CONSTRAINTS : " " (one space) and is joined
                                                    // with a bare comma instead of ", ".
                                                    if (string.IsNullOrEmpty(newconstrain) && string.IsNullOrEmpty(newconstrain))
                                                    {
                                                        strdata = strdata + "," + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\" " + "\"";
                                                    }
                                                    else
                                                    {
                                                        strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "," + newconstrain + "," + filstrRef + "\"";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // A record can carry several CONSTRAINTS entries, since
                                    // COLUMN_NAME and ORIGINAL_COLUMN_NAME hold the same value and
                                    // both match. This line adds an entry only when none was
                                    // written. strconstrain is then empty, because any match would
                                    // already have written an entry.
                                    if (!strdata.Contains("CONSTRAINTS"))
                                    {
                                        strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                    }
                                    // Closes the record with its layout keys. The second column of
                                    // a table with no constraint ends as ..., CONSTRAINTS :
                                    // "",coordinateY1: "60",id: "1",Property_hie:
                                    // "",Visible:false}.
                                    strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                    j = j + 30;
                                    // i and k advance together, so each record's id equals its
                                    // index in the array.
                                    newData[i] = strdata.ToString();
                                    k++;
                                    i++;


                                }
                            }
                            reader1.Close();
                        }
                        cnn.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in this branch, from connecting to building a record, discards
                    // the records already built. The result is "Error" plus the exception's full
                    // text: type, message and stack trace.
                    errorData[1] = ex.ToString();
                    newData = errorData;
                }
            }
            else if (dataBaseType == "Oracle")
            {
                try
                {
                    // Builds a connect descriptor with host and port in the address list, and both
                    // SERVICE_NAME from SericeName and SID from ServiceId inside CONNECT_DATA.
                    string str = "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=" + serverName + ")(PORT=" + portNumber + ")))(CONNECT_DATA=(SERVICE_NAME = " + SericeName + ")(SID =" + ServiceId + ")));User ID=" + username + ";Password=" + userpassword;
                    using (OracleConnection connection = new OracleConnection(str))
                    {
                        // user_cons_columns lists the constraint columns of tables owned by the
                        // connected user. dataTable gets COLUMN_NAME in position 0 and the
                        // constraint's name, not its type, in position 1. ODP.NET binds parameters
                        // by position unless BindByName is set, so this single parameter fills
                        // :tableName.
                        using (OracleCommand command = new OracleCommand("SELECT COLUMN_NAME,CONSTRAINT_NAME as CONSTRAINTS FROM user_cons_columns WHERE TABLE_NAME = :tableName", connection))
                        {
                            AddSchemaQueryParameter(command, "tableName", tableName);
                            // Opened after the first parameter is bound; both commands share this
                            // connection.
                            connection.Open();
                            OracleDataReader reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                dataTable.Load(reader);
                            }
                            reader.Close();
                        }
                        // DBA_TAB_COLUMNS spans every owner, so a table name found in several
                        // schemas yields rows from each, told apart by TABLE_SCHEMA. Oracle stores
                        // unquoted names in upper case and this filter is exact, so "orders" finds
                        // no rows for ORDERS. With no ORDER BY, records follow the order the
                        // server returns.
                        using (OracleCommand command = new OracleCommand("SELECT TABLE_NAME,COLUMN_NAME,COLUMN_NAME as ORIGINAL_COLUMN_NAME,DATA_TYPE,NULLABLE as IS_NULLABLE,owner as TABLE_SCHEMA FROM DBA_TAB_COLUMNS WHERE TABLE_NAME = :tableName ", connection))
                        {
                            AddSchemaQueryParameter(command, "tableName", tableName);
                            OracleDataReader reader = command.ExecuteReader();
                            // Counts rows to size newData; the command is then executed a second
                            // time to read them.
                            int col = 0;
                            while (reader.Read())
                            {
                                col++;
                            }
                            reader.Close();
                            reader = command.ExecuteReader();
                            newData = new string[col];
                            int i = 0;
                            // coordinateY1 starts at 30 and rises by 30 per record, giving 30, 60,
                            // 90.
                            int j = 30;
                            int k = 0;
                            string strconstrain = string.Empty;
                            object obj = new object();
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    string strdata = string.Empty;
                                    // Fields are read in select order: TABLE_NAME, COLUMN_NAME,
                                    // ORIGINAL_COLUMN_NAME, DATA_TYPE, IS_NULLABLE, TABLE_SCHEMA.
                                    for (int r = 0; r < reader.FieldCount; r++)
                                    {
                                        string fied = reader.GetName(r);
                                        if (reader.IsDBNull(r))
                                        {
                                            obj = string.Empty;
                                        }
                                        else
                                        {
                                            obj = reader.GetValue(r);
                                        }
                                        strconstrain = string.Empty;
                                        // Only the column-name position is tested. The first
                                        // constraint row whose column equals the field value
                                        // supplies the constraint name and ends the scan, so a
                                        // column in two constraints gets whichever row the server
                                        // returned first.
                                        foreach (DataRow drow in dataTable.Rows)
                                        {
                                            if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                            {
                                                // Rejects only the both-empty case, so an empty
                                                // field value never picks up a constraint.
                                                if (!string.IsNullOrEmpty(obj.ToString().ToUpper().Trim()) || !string.IsNullOrEmpty(drow[0].ToString().ToUpper().Trim()))
                                                {
                                                    strconstrain = drow[1].ToString();
                                                    break;
                                                }
                                            }
                                        }

                                        if (fied.ToUpper().Trim() == "LENGTH")
                                        {
                                           
                                                string numbers = string.Empty;
                                                int intSpace;
                                                string querynumbers = obj.ToString();
                                                // This loop keeps every digit in the text, not just
                                                // the first run, so "10,2" would become 102.
                                                for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                                {
                                                    if (Char.IsDigit(querynumbers[intSpace]))
                                                    {
                                                        numbers += querynumbers[intSpace];

                                                    }
                                                }
                                                if (numbers.Length > 0)
                                                {
                                                    // int.Parse throws OverflowException when the digits
                                                    // exceed int's range, and the catch below then
                                                    // returns the error array.
                                                    int number = int.Parse(numbers);
                                                    obj = number;
                                                }
                                                else
                                                {
                                                    obj = string.Empty;
                                                }

                                            
                                        }

                                        // Oracle records place CONSTRAINTS right after the pair
                                        // that matched, and never add a referenced column or
                                        // table.
                                        if (String.IsNullOrEmpty(strconstrain))
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                            }
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                            }
                                        }
                                    }
                                    // Adds CONSTRAINTS : "" only to records in which no field
                                    // matched.
                                    if (!strdata.Contains("CONSTRAINTS"))
                                    {
                                        strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                    }
                                    // Same layout keys as the MySQL branch; the third record, for
                                    // example, ends with coordinateY1: "90",id: "2".
                                    strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                    j = j + 30;
                                    newData[i] = strdata.ToString();
                                    k++;
                                    i++;
                                }
                                reader.Close();
                            }
                            connection.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures here, including a parse overflow or a refused connection, give
                    // "Error" and the exception text.
                    errorData[1] = ex.ToString();
                    newData = errorData;
                }
            }
            else if (dataBaseType == "SQLServer")
            {
               
                try
                {
                    _logger.Debug("AppDataService.GetSchemaTable method calling.");
                    string strdata = string.Empty;
                    SqlDataReader reader;
                    // The connection is created empty so its string can be chosen by
                    // authentication type before Open.
                    using (SqlConnection conn = new SqlConnection())
                    {
                        // Both forms give the port in the server,port form. "windows" adds
                        // Trusted_Connection; SQL Server then uses the process's Windows
                        // identity and ignores the user and password.
                        if (authenticationType == "windows")
                        {
                            conn.ConnectionString = "data source =" + serverName + "," + portNumber + ";Database =" + databaseName + ";User ID = " + username + ";Password = " + userpassword + ";Trusted_Connection=True;"; 
                        }
                        else
                        {
                            conn.ConnectionString = "Data Source =" + serverName + "," + portNumber + ";Database =" + databaseName + ";User ID = " + username + ";Password = " + userpassword;
                        }

                        conn.Open();
                        // CONSTRAINT_COLUMN_USAGE covers columns used by primary, foreign, unique
                        // and check constraints. It is filtered by table name only, so same-named
                        // tables in other schemas add rows. dataTable gets the column name, then
                        // the constraint name.
                        using (SqlCommand command = new SqlCommand("SELECT COLUMN_NAME,CONSTRAINT_NAME FROM INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE WHERE TABLE_NAME =@tableName order by COLUMN_NAME;", conn))
                        {
                            AddSchemaQueryParameter(command, "@tableName", tableName);
                            // A SqlConnection without MARS allows one open reader at a time, so
                            // each reader is closed before the next ExecuteReader.
                            reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                dataTable.Load(reader);
                            }
                            reader.Close();
                        }

                        // Fields arrive as LENGTH, COLUMN_NAME, ORIGINAL_COLUMN_NAME, DATA_TYPE,
                        // IS_NULLABLE, TABLE_SCHEMA, TABLE_NAME, so each record opens with {LENGTH
                        // : ...}. The value labelled TABLE_SCHEMA is TABLE_CATALOG, which is the
                        // database name.
                        using (SqlCommand command = new SqlCommand("SELECT CHARACTER_MAXIMUM_LENGTH as LENGTH,COLUMN_NAME,COLUMN_NAME as ORIGINAL_COLUMN_NAME,DATA_TYPE,IS_NULLABLE,TABLE_CATALOG as TABLE_SCHEMA ,TABLE_NAME  FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName order by COLUMN_NAME;", conn))
                        {                            
                            AddSchemaQueryParameter(command, "@tableName", tableName);
                            reader = command.ExecuteReader();
                            // The counting pass sizes newData before the command is executed again
                            // below.
                            int col = 0;
                            while (reader.Read())
                            {
                                col++;
                            }
                            reader.Close();

                            reader = command.ExecuteReader();
                            newData = new string[col];
                            int i = 0;
                            int j = 30;
                            int k = 0;
                            string strconstrain = string.Empty;
                            object obj = new object();
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    strdata = string.Empty;
                                    for (int r = 0; r < reader.FieldCount; r++)
                                    {
                                        string fied = reader.GetName(r);
                                        if (reader.IsDBNull(r))
                                        {
                                            obj = string.Empty;
                                        }
                                        else
                                        {
                                            obj = reader.GetValue(r);
                                        }
                                        strconstrain = string.Empty;
                                        foreach (DataRow drow in dataTable.Rows)
                                        {

                                            // Field values are matched against the constraint's
                                            // column name; the first hit in COLUMN_NAME order
                                            // supplies the constraint name.
                                            if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                            {
                                                if (!string.IsNullOrEmpty(obj.ToString().ToUpper().Trim()) || !string.IsNullOrEmpty(drow[0].ToString().ToUpper().Trim()))
                                                {
                                                    strconstrain = drow[1].ToString();
                                                    break;
                                                }
                                            }

                                        }

                                        // CHARACTER_MAXIMUM_LENGTH is a number, or NULL for types
                                        // without a character length, which arrives as "" and
                                        // stays "". For varchar(max) SQL Server reports -1; the
                                        // minus sign is skipped, so the record shows 1.
                                        if (fied.ToUpper().Trim() == "LENGTH")
                                        {
                                           
                                                string numbers = string.Empty;
                                                int intSpace;
                                                string querynumbers = obj.ToString();
                                                for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                                {
                                                    if (Char.IsDigit(querynumbers[intSpace]))
                                                    {
                                                        numbers += querynumbers[intSpace];

                                                    }
                                                }
                                                if (numbers.Length > 0)
                                                {
                                                    int number = int.Parse(numbers);
                                                    obj = number;
                                                }
                                                else
                                                {
                                                    obj = string.Empty;
                                                }

                                            
                                        }

                                        // A matched field gets its CONSTRAINTS entry right after
                                        // it. Several fields can match, for example COLUMN_NAME
                                        // and ORIGINAL_COLUMN_NAME with the same value.
                                        if (string.IsNullOrEmpty(strconstrain))
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                            }
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";

                                            }
                                        }
                                    }
                                    if (!strdata.Contains("CONSTRAINTS"))
                                    {
                                        strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                    }
                                    // Each record receives its own coordinateY1 and id; the first
                                    // record of this branch ends with coordinateY1: "30",id: "0".
                                    strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                    j = j + 30;
                                    newData[i] = strdata.ToString();
                                    k++;
                                    i++;
                                }
                            }
                            reader.Close();
                            _logger.Debug("AppDataService.GetSchemaTable method called.");
                        }
                        conn.Dispose();

                    }
                }
                catch (Exception exc)
                {
                    // Any failure returns "Error" and the exception text; records already built
                    // are dropped.
                    errorData[1] = exc.ToString();
                    newData = errorData;
                    
                }
            }
            else if (dataBaseType == "SnowflakeDB")
            {
                try
                {
                    _logger.Debug("AppDataService.GetSchemaTable snowflake method calling.");
                    // The connection string carries account, user, password, ROLE, db and schema.
                    // The warehouse is not part of it and is chosen per command below.
                    using (var conn = new SnowflakeDbConnection())
                    {
                        string connectionStr = "account=" + account + ";user=" + username + ";password=" + userpassword + ";ROLE=" + role + ";db=" + databaseName + ";schema=" + schema;
                        conn.ConnectionString = connectionStr;
                        conn.Open();
                        DataTable dtcolumn = new DataTable();
                        using (var command = conn.CreateCommand())
                        {
                            // Each of the three commands selects the warehouse on the session
                            // before its query. Warehouse is passed through
                            // FormatSnowflakeIdentifier because an identifier cannot be a bound
                            // parameter.
                            command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(Warehouse);
                            command.ExecuteNonQuery();
                            // The two ? markers are filled in order by the parameters named "1"
                            // and "2": table name, then schema. Unlike the other branches, this
                            // filter includes the schema.
                            command.CommandText = "select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS WHERE Table_Name=? AND TABLE_SCHEMA=? ";
                            AddSchemaQueryParameter(command, "1", tableName);
                            AddSchemaQueryParameter(command, "2", schema);

                            var reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                // dtcolumn gets a single COLUMN_NAME column with one row per
                                // column of the table.
                                dtcolumn.Load(reader);
                            }
                            reader.Close();
                        }
                        DataTable dtConstraints = new DataTable();
                        using (var command = conn.CreateCommand())
                        {
                            command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(Warehouse);
                            command.ExecuteNonQuery();
                            
                            // Reads each constraint's type, such as PRIMARY KEY or FOREIGN KEY,
                            // under the name CONSTRAINT_NAME. This view has no column names, so
                            // these rows are not tied to any column.
                            command.CommandText = "SELECT CONSTRAINT_TYPE as CONSTRAINT_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE Table_Name=? AND TABLE_SCHEMA=? ";
                            AddSchemaQueryParameter(command, "1", tableName);
                            AddSchemaQueryParameter(command, "2", schema);
                            var reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                dtConstraints.Load(reader);
                            }
                            reader.Close();
                        }
                        // Copy keeps dtcolumn's rows and its COLUMN_NAME column. Merge adds the
                        // CONSTRAINT_NAME column and appends the constraint rows. Column-name rows
                        // then hold NULL in CONSTRAINT_NAME and constraint rows hold NULL in
                        // COLUMN_NAME, with positions 0 and 1 as the loop below reads them.
                        dataTable = dtcolumn.Copy();
                        dataTable.Merge(dtConstraints);

                        using (var command = conn.CreateCommand())
                        {
                            command.CommandText = "USE WAREHOUSE " + FormatSnowflakeIdentifier(Warehouse);
                            command.ExecuteNonQuery();
                            // Uses the same column list and aliases as the SQLServer branch, so
                            // records open with {LENGTH : ...} and TABLE_SCHEMA holds the database
                            // name.
                            command.CommandText = "SELECT CHARACTER_MAXIMUM_LENGTH as LENGTH,COLUMN_NAME,COLUMN_NAME as ORIGINAL_COLUMN_NAME,DATA_TYPE,IS_NULLABLE,TABLE_CATALOG as TABLE_SCHEMA ,TABLE_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = ? AND TABLE_SCHEMA=? order by COLUMN_NAME;";
                            AddSchemaQueryParameter(command, "1", tableName);
                            AddSchemaQueryParameter(command, "2", schema);
                            var reader = command.ExecuteReader();
                            int col = 0;
                            while (reader.Read())
                            {
                                col++;
                            }
                            reader.Close();

                            reader = command.ExecuteReader();
                            // The array is sized from the counting pass, and the rows are read
                            // again in COLUMN_NAME order.
                            newData = new string[col];
                            int i = 0;
                            int j = 30;
                            int k = 0;
                            string strconstrain = string.Empty;
                            object obj = new object();
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    string strdata = string.Empty;
                                    for (int r = 0; r < reader.FieldCount; r++)
                                    {
                                        string fied = reader.GetName(r);
                                        if (reader.IsDBNull(r))
                                        {
                                            obj = string.Empty;
                                        }
                                        else
                                        {
                                            obj = reader.GetValue(r);
                                        }
                                        strconstrain = string.Empty;
                                        foreach (DataRow drow in dataTable.Rows)
                                        {

                                            // A column-name match lands on a row copied from
                                            // dtcolumn, whose CONSTRAINT_NAME is NULL, so drow[1]
                                            // reads as an empty string and strconstrain stays
                                            // empty. Constraint rows have an empty drow[0] and
                                            // could only equal an empty field, which the check
                                            // below rejects.
                                            if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                            {
                                                if (!string.IsNullOrEmpty(obj.ToString().ToUpper().Trim()) || !string.IsNullOrEmpty(drow[0].ToString().ToUpper().Trim()))
                                                {
                                                    strconstrain = drow[1].ToString();
                                                    break;
                                                }
                                            }

                                        }

                                        // CHARACTER_MAXIMUM_LENGTH is NULL for non-text types,
                                        // giving "". A default VARCHAR reports 16777216, which
                                        // fits in int and passes through unchanged.
                                        if (fied.ToUpper().Trim() == "LENGTH")
                                        {
                                            
                                                string numbers = string.Empty;
                                                int intSpace;
                                                string querynumbers = obj.ToString();
                                                for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                                {
                                                    if (Char.IsDigit(querynumbers[intSpace]))
                                                    {
                                                        numbers += querynumbers[intSpace];

                                                    }
                                                }
                                                if (numbers.Length > 0)
                                                {
                                                    int number = int.Parse(numbers);
                                                    obj = number;
                                                }
                                                else
                                                {
                                                    obj = string.Empty;
                                                }

                                           
                                        }

                                        if (string.IsNullOrEmpty(strconstrain))
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                            }
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(strdata))
                                            {
                                                strdata = "{" + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                            }
                                            else
                                            {
                                                strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";

                                            }
                                        }
                                    }
                                    // As in the other branches, records without any CONSTRAINTS
                                    // entry get CONSTRAINTS : "" here.
                                    if (!strdata.Contains("CONSTRAINTS"))
                                    {
                                        strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                    }
                                    strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                    j = j + 30;
                                    newData[i] = strdata.ToString();
                                    k++;
                                    i++;
                                }
                            }
                            reader.Close();
                            _logger.Debug("AppDataService.GetSchemaTable method called.");
                        }
                        conn.Dispose();
                    }
                }
                catch (Exception e)
                {
                    // Failures while connecting, switching warehouse or reading give "Error" and
                    // the exception text.
                    errorData[1] = e.ToString();
                    newData = errorData;
                }

            }
            else if (dataBaseType == "Postgre")
            {
                try
                {

                    _logger.Debug("AppDataService.GetSchemaTable method calling.");
                    // The connection is disposed only when no exception occurs.
                    NpgsqlConnection con = new NpgsqlConnection("Host = " + serverName + ";" + "Port = " + portNumber + ";" + "Username = " + username + "; Password =" + userpassword + "; Database = " + databaseName);
                    con.Open();
                    // Uses KEY_COLUMN_USAGE, which lists primary, unique and foreign key columns.
                    // It is filtered by table name only, and the constraint name, aliased
                    // CONSTRAINTS, lands in position 1.
                    using (NpgsqlCommand command = new NpgsqlCommand("SELECT column_name as COLUMN_NAME,constraint_name as CONSTRAINTS FROM information_schema.KEY_COLUMN_USAGE where TABLE_NAME=@tableName order by COLUMN_NAME", con))
                    {
                        AddSchemaQueryParameter(command, "@tableName", tableName);
                        NpgsqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }
                    // Aliases in double quotes keep their upper case, so GetName returns
                    // TABLE_NAME, COLUMN_NAME and the rest as written. udt_name, the internal type
                    // name such as varchar or int4, is aliased LENGTH. Fields arrive as
                    // TABLE_NAME, COLUMN_NAME, ORIGINAL_COLUMN_NAME, LENGTH, TABLE_SCHEMA,
                    // IS_NULLABLE, DATA_TYPE.
                    using (NpgsqlCommand command = new NpgsqlCommand("SELECT table_name\"TABLE_NAME\",column_name \"COLUMN_NAME\",column_name \"ORIGINAL_COLUMN_NAME\" ,udt_name \"LENGTH\",table_schema\"TABLE_SCHEMA\" ,is_nullable \"IS_NULLABLE\" ,data_type \"DATA_TYPE\"  FROM information_schema.columns WHERE table_name=@tableName order by COLUMN_NAME", con))
                    {
                        AddSchemaQueryParameter(command, "@tableName", tableName);
                        NpgsqlDataReader reader1 = command.ExecuteReader();
                        int col = 0;
                        while (reader1.Read())
                        {
                            col++;
                        }
                        reader1.Close();

                        // The second execution reads the rows counted by the first pass.
                        reader1 = command.ExecuteReader();
                        newData = new string[col];
                        int i = 0;
                        // This branch starts coordinateY1 at 0 and steps by 45, giving 0, 45, 90.
                        int j = 0;
                        int k = 0;
                        string strconstrain = string.Empty;
                        object obj = new object();
                        if (reader1.HasRows)
                        {
                            while (reader1.Read())
                            {
                                string strdata = string.Empty;
                                for (int r = 0; r < reader1.FieldCount; r++)
                                {
                                    string fied = reader1.GetName(r);
                                    if (reader1.IsDBNull(r))
                                    {
                                        obj = string.Empty;
                                    }
                                    else
                                    {
                                        obj = reader1.GetValue(r);
                                    }

                                    // A value containing a double quote is cut down. For the text
                                    // "Order" with quotes at both ends (length 7), index is 0, the
                                    // next quote from position 2 is at 6, and Substring(1, 5)
                                    // gives Order. From here on every field value is a string.
                                    string objdata = obj.ToString();
                                    if (objdata.ToString().Contains('"'))
                                    {

                                        int index = objdata.IndexOf('"');
                                        int indexnext = objdata.IndexOf('"', 2);
                                        objdata = objdata.Substring(index + 1, indexnext - 1);
                                    }
                                    obj = objdata;


                                    strconstrain = string.Empty;
                                    foreach (DataRow drow in dataTable.Rows)
                                    {

                                        // There is no emptiness guard here. The first constraint
                                        // row whose column equals the field value supplies the
                                        // name and ends the scan.
                                        if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                        {
                                            strconstrain = drow[1].ToString();
                                            break;
                                        }

                                    }

                                    // All digits of udt_name are kept: int4 gives 4, int8 and
                                    // float8 give 8, and varchar or text give "". LENGTH here
                                    // therefore follows the type name, not a declared length.
                                    if (fied.ToUpper().Trim() == "LENGTH")
                                    {
                                        
                                            string numbers = string.Empty;
                                            int intSpace;
                                            string querynumbers = obj.ToString();
                                            for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                            {
                                                if (Char.IsDigit(querynumbers[intSpace]))
                                                {
                                                    numbers += querynumbers[intSpace];

                                                }
                                            }
                                            if (numbers.Length > 0)
                                            {
                                                int number = int.Parse(numbers);
                                                obj = number;
                                            }
                                            else
                                            {
                                                obj = string.Empty;
                                            }

                                        
                                    }

                                    // A matched field gets CONSTRAINTS with the constraint name
                                    // alone, written right after its pair.
                                    if (string.IsNullOrEmpty(strconstrain))
                                    {
                                        if (string.IsNullOrEmpty(strdata))
                                        {
                                            strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                        }
                                        else
                                        {
                                            strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(strdata))
                                        {
                                            strdata = "{" + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                        }
                                        else
                                        {
                                            strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                        }
                                    }
                                }
                                if (!strdata.Contains("CONSTRAINTS"))
                                {
                                    strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                }
                                // Closes the record; the second record of this branch ends with
                                // coordinateY1: "45",id: "1".
                                strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                j = j + 45;
                                newData[i] = strdata.ToString();
                                k++;
                                i++;
                            }
                        }
                        reader1.Close();
                    }
                    con.Dispose();
                }
                catch (Exception ex)
                {
                    // Failures, including a parse overflow in the LENGTH step, give "Error" and
                    // the exception text.
                    errorData[1] = ex.ToString();
                    newData = errorData;
                }
            }
            else if (dataBaseType == "MongoDB")
            {
                try
                {
                    // strName carries the single JSON reply into validateMongoData.
                    List<string> strName = new List<string>();
                    string strdata = string.Empty;
                    var client = new MongoClient("mongodb://" + serverName + ":" + portNumber);
                    var database = client.GetDatabase(databaseName);

                    //Document for specific table
                    var filtertable = new BsonDocument { { "name", tableName } };
                    // listCollections with a name filter returns a cursor document whose first
                    // batch describes at most the one matching collection, including its options.
                    var command = new BsonDocument { { "listCollections", 1 }, { "filter", filtertable } };
                    var result = database.RunCommand<BsonDocument>(command);
                    // The reply is serialized as JSON text before it is passed on.
                    string data = result.ToJson();
                    strName.Add(data);
                    List<string> ConvertedResult = validateMongoData(strName, tableName);
                    // Duplicate strings are dropped before the array is sized.
                    var keys = ConvertedResult.Distinct().ToArray();
                    newData = new string[keys.Length];
                    string dataTypeName = "bsonType";
                    for (int i = 0; i < keys.Length; i++)
                    {
                        // Each entry is followed by DataBase, DATA_TYPE fixed at "bsonType", and
                        // TABLE_SCHEMA set to the database name, then a closing brace. No
                        // coordinateY1, id, Property_hie or Visible keys are added in this branch.
                        strdata = keys[i] + ",DataBase: " + "\"" + dataBaseType + "\"" + ",DATA_TYPE: " + "\"" + dataTypeName + "\"" + ",TABLE_SCHEMA: " + "\"" + databaseName + "\"}";
                        newData[i] = strdata.ToString();
                    }

                }
                catch (Exception)
                {
                    // The exception is not kept, so a MongoDB failure returns exactly "Error",
                    // "Error2".
                    newData = errorData;
                }
            }
            else
            {
                try
                {
                    // Opens an OLE DB connection through the IBMDADB2 provider: Data Source names
                    // the database and Location gives server:port. Disposal at the end runs only
                    // when no exception occurs.
                    OleDbConnection conn = new OleDbConnection("Provider=IBMDADB2.IBMDBCL1;Data Source=" + databaseName + ";User ID=" + username + ";PWD=" + userpassword + ";Location=" + serverName + ":" + portNumber);
                    conn.Open();
                    // Joins key columns with table constraints on constraint name, giving each key
                    // column's COLNAME and its constraint TYPE code. Only KEYCOLUSE is filtered by
                    // table name.
                    using (OleDbCommand command = new OleDbCommand("SELECT " +
                    "SYSCAT.KEYCOLUSE.COLNAME, SYSCAT.TABCONST. TYPE FROM " +
                        "SYSCAT.KEYCOLUSE, SYSCAT.TABCONST " +
                        "WHERE " +
                        " SYSCAT.KEYCOLUSE.CONSTNAME = SYSCAT.TABCONST.CONSTNAME " +
                        "AND(SYSCAT.KEYCOLUSE.TABNAME = ?)", conn))
                    {
                        // OLE DB binds ? markers by position, so the parameter name plays no part
                        // in matching.
                        AddSchemaQueryParameter(command, "tableName", tableName);
                        OleDbDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            dataTable.Load(reader);
                        }
                        reader.Close();
                    }
                    // SYSIBM.SYSCOLUMNS is filtered by table name but not by creator, so
                    // same-named tables under different creators all contribute rows. Fields
                    // arrive as LENGTH, COLUMN_NAME, ORIGINAL_COLUMN_NAME, TABLE_NAME, DATA_TYPE,
                    // IS_NULLABLE, TABLE_SCHEMA, with no ORDER BY; NULLS comes through as Y or N.
                    using (OleDbCommand command = new OleDbCommand("SELECT LENGTH,NAME as COLUMN_NAME,NAME as ORIGINAL_COLUMN_NAME, TBNAME as TABLE_NAME, COLTYPE as DATA_TYPE, NULLS as IS_NULLABLE,TBCREATOR as TABLE_SCHEMA FROM SYSIBM.SYSCOLUMNS WHERE TBNAME = ?", conn))
                    {
                        AddSchemaQueryParameter(command, "tableName", tableName);
                        OleDbDataReader reader1 = command.ExecuteReader();
                        int col = 0;

                        while (reader1.Read())
                        {
                            col++;
                        }
                        reader1.Close();
                        reader1 = command.ExecuteReader();
                        newData = new string[col];
                        int i = 0;
                        // coordinateY1 starts at 30 and rises by 30 per record, as in the MySQL
                        // branch.
                        int j = 30;
                        int k = 0;
                        string strconstrain = string.Empty;
                        object obj = new object();
                        if (reader1.HasRows)
                        {
                            while (reader1.Read())
                            {
                                string strdata = string.Empty;
                                for (int r = 0; r < reader1.FieldCount; r++)
                                {
                                    string fied = reader1.GetName(r);
                                    if (reader1.IsDBNull(r))
                                    {
                                        obj = string.Empty;
                                    }
                                    else
                                    {
                                        obj = reader1.GetValue(r);
                                    }

                                    strconstrain = string.Empty;
                                    foreach (DataRow drow in dataTable.Rows)
                                    {

                                        // Field values are matched against COLNAME; the first hit
                                        // sets strconstrain to that constraint's TYPE code and
                                        // ends the scan.
                                        if (obj.ToString().ToUpper().Trim() == drow[0].ToString().ToUpper().Trim())
                                        {
                                            if (!string.IsNullOrEmpty(obj.ToString().ToUpper().Trim()) || !string.IsNullOrEmpty(drow[0].ToString().ToUpper().Trim()))
                                            {
                                                strconstrain = drow[1].ToString();
                                                break;
                                            }
                                        }

                                    }

                                    // LENGTH is numeric here, so its text is all digits and passes
                                    // through unchanged, for example 50 stays 50.
                                    if (fied.ToUpper().Trim() == "LENGTH")
                                    {
                                       
                                            string numbers = string.Empty;
                                            int intSpace;
                                            string querynumbers = obj.ToString();
                                            for (intSpace = 0; intSpace < querynumbers.Length; intSpace++)
                                            {
                                                if (Char.IsDigit(querynumbers[intSpace]))
                                                {
                                                    numbers += querynumbers[intSpace];

                                                }
                                            }
                                            if (numbers.Length > 0)
                                            {
                                                int number = int.Parse(numbers);
                                                obj = number;
                                            }
                                            else
                                            {
                                                obj = string.Empty;
                                            }

                                        
                                    }
                                    if (string.IsNullOrEmpty(strconstrain))
                                    {
                                        if (string.IsNullOrEmpty(strdata))
                                        {
                                            strdata = "{" + fied + " : " + "\"" + obj + "\"";
                                        }
                                        else
                                        {
                                            strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"";
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(strdata))
                                        {
                                            // When the first pair carries a constraint, its value
                                            // is written as the database name, a dot and the
                                            // value; database SALES and value ID give "SALES.ID".
                                            strdata = "{" + fied + " : " + "\"" + databaseName + "." + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                        }
                                        else
                                        {
                                            strdata = strdata + ", " + fied + " : " + "\"" + obj + "\"" + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                        }
                                    }
                                }
                                // Records in which no field matched get CONSTRAINTS : "" before
                                // the layout keys.
                                if (!strdata.Contains("CONSTRAINTS"))
                                {
                                    strdata = strdata + ", CONSTRAINTS : " + "\"" + strconstrain + "\"";
                                }
                                strdata = strdata + ",coordinateY1: " + "\"" + j + "\"" + ",id: " + "\"" + k + "\"" + ",Property_hie: " + "\"" + property_hie + "\"" + ",Visible:false}";
                                j = j + 30;
                                newData[i] = strdata.ToString();
                                k++;
                                i++;
                            }
                        }
                        reader1.Close();
                    }
                    conn.Dispose();
                }
                catch (Exception ex)
                {
                    // Failures give "Error" and the exception text, and the records already built
                    // are dropped.
                    errorData[1] = ex.ToString();
                    newData = errorData;
                }
            }
            // Every path reaches this point, returning either the built records or the error
            // array.
            _logger.Debug("AppDataService.GetSchemaTable method called.");
            return newData;
        }

        private static void AddSchemaQueryParameter(DbCommand command, string name, string value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            // Every value is bound as a string, whatever column it is compared with.
            parameter.DbType = DbType.String;
            // A null value is bound as an empty string. A null tableName therefore filters on
            // TABLE_NAME = '', and when no such table exists a relational branch returns an empty
            // array.
            parameter.Value = value ?? string.Empty;
            command.Parameters.Add(parameter);
        }
    }
}
