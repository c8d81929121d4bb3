/*
 * Handles three jobs for templates. It saves and deletes the options attached to template
 * controls. It reads lists of values from an external SQL Server, MySQL, Oracle or IBM DB2 server
 * to fill those controls. It also looks up project names and default templates. GetAllDatabaseData
 * picks a query from whichever of Database, Table and TableColumn are set, so a caller can step
 * from databases to tables to columns to distinct column values. For "single" controls it checks
 * the one returned value with IsStrValid. Repository work goes through the shared _unitOfWork.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.Tool.Core.DynamicTemplate
{
    public partial class TemplateService : ITemplateService
    {
        /// <summary>
        /// Stores one TemplateControlOption row per element of strOptions, using each element's
        /// "value" property as the option text. Every element must be a JSON object that has
        /// "value", or the cast or the ToString call throws. Save runs after every insert, so rows
        /// inserted before a failing element stay stored.
        /// </summary>
        private void SaveTemplateControlOption(dynamic strOptions, long templateControlId)
        {
            // An empty JSON array prints as "[]", so an empty option list skips the loop and
            // writes nothing.
            if (strOptions.ToString() != "[]")
            {
                foreach (var jItem in strOptions)
                {
                    JObject joption = (JObject)jItem;
                    var templateControlOption = new TemplateControlOption
                    {
                        TemplateControlId = templateControlId,
                        ControlOption = joption.GetValue("value").ToString()

                    };
                    _unitOfWork.GetRepository<TemplateControlOption>().Insert(templateControlOption);
                    _unitOfWork.Save();
                }
            }
        }

        /// <summary>
        /// Removes every control of the template together with the options of each control, so no
        /// option rows are left pointing at a deleted control. Neither delete method calls
        /// _unitOfWork.Save. It returns true in all cases, including when the template has no
        /// controls.
        /// </summary>
        private bool DeleteTemplateControls(long templateId)
        {
            var templateControlDetails = _unitOfWork.GetRepository<TemplateControl>().Queryable()
                .Where(x => x.TemplateId == templateId);
            // ToList loads the matching controls before any delete is issued, so the query is not
            // enumerated while its rows are being removed.
            templateControlDetails.ToList().ForEach(templateControlDetail =>
            {
                // A control's options are deleted before the control itself.
                DeleteTemplateControlOptions(templateControlDetail.TemplateControlId);
                _unitOfWork.GetRepository<TemplateControl>().Delete(templateControlDetail);
            });
            return true;
        }

        /// <summary>
        /// Deletes all options whose TemplateControlId matches. It returns true even when none
        /// exist.
        /// </summary>
        private bool DeleteTemplateControlOptions(long templateControlId)
        {
            var templateOptions = _unitOfWork.GetRepository<TemplateControlOption>().Queryable()
                                          .Where(x => x.TemplateControlId == templateControlId);
            templateOptions.ToList().ForEach(t =>
            {
                _unitOfWork.GetRepository<TemplateControlOption>().Delete(t);
            });
            return true;
        }

        /// <summary>
        /// Connects using the details the caller supplies and returns one string per row from the
        /// first column of the chosen query. IsValid and Message report success or the reason for
        /// failure. Any exception inside a branch is caught, and its message becomes the result
        /// Message. A DbType other than the four handled leaves messageInfo as constructed and Data
        /// empty.
        /// </summary>
        public TemplateDatabaseResult GetAllDatabaseData(DatabaseDetail databaseDetail)
        {
            _logger.Debug("TemplateService.CheckConnection method calling.");
            List<String> outputStringList = new List<String>();
            MessageInfo messageInfo = new MessageInfo();

            if (databaseDetail.DbType == "SQL")
            {
                try
                {
                    // The connection string is built with SqlConnectionStringBuilder rather than
                    // joined by hand, so a server name or password containing ';' or '=' cannot
                    // add extra keywords.
                    var sqlBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                    sqlBuilder.DataSource = databaseDetail.DataBaseServer ?? "";
                    // InitialCatalog makes the given database the connection's default, which lets
                    // the distinct-values query below name the table without a database prefix.
                    if (databaseDetail.Database != null)
                        sqlBuilder.InitialCatalog = databaseDetail.Database;
                    if (databaseDetail.AuthMode == "Windows")
                        sqlBuilder.IntegratedSecurity = true; // for windows auth
                    sqlBuilder.UserID = databaseDetail.DbUser ?? ""; // for login
                    sqlBuilder.Password = databaseDetail.DbPwd ?? ""; // for login
                    string connectionString = sqlBuilder.ConnectionString;
                    using (var con = new System.Data.SqlClient.SqlConnection(connectionString))
                    {
                        con.Open();
                        string query = "";
                        // The query is chosen step by step, and each later match overrides an
                        // earlier one. With no Database it lists databases. Database alone lists
                        // tables. Database plus Table lists columns. Adding TableColumn gives that
                        // column's distinct values. A non-null SqlQuery overrides all of these,
                        // but only when Database is also set. Example: Database="Sales",
                        // Table="Orders", TableColumn=null selects the column list with
                        // @database=Sales and @table=Orders.
                        query = "SELECT name FROM sys.databases";
                        if (databaseDetail.Database != null && databaseDetail.Table == null && databaseDetail.TableColumn == null)
                            query = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG=@database"; // Table
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn == null)
                            query = "SELECT COLUMN_NAME  FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG=@database AND TABLE_NAME=@table"; // Column
                        // Identifiers cannot be bound as parameters, so the table and column names
                        // are bracket-quoted by QuoteSqlServerIdentifier before being joined into
                        // the text.
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn != null)
                            query = "SELECT distinct " + QuoteSqlServerIdentifier(databaseDetail.TableColumn) + "  FROM " + QuoteSqlServerIdentifier(databaseDetail.Table);
                        if (databaseDetail.Database != null && databaseDetail.SqlQuery != null)
                            query = databaseDetail.SqlQuery;

                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(query, con);
                        // The @database and @table values are bound whenever the chosen text is
                        // not the caller's own SqlQuery, and are bound as empty strings when null.
                        // They are never bound to a custom query.
                        if (query != databaseDetail.SqlQuery)
                        {
                            cmd.Parameters.AddWithValue("@database", databaseDetail.Database ?? "");
                            cmd.Parameters.AddWithValue("@table", databaseDetail.Table ?? "");
                        }
                        // A "single" control needs exactly one value. Filling a DataTable gives
                        // the full row and column counts before any check. Zero rows gives "No
                        // data to show". The column count is checked before the row count. One row
                        // and one column then passes to IsStrValid. Example: one cell "42" with
                        // controlDataType "Numeric" gives IsValid true and Data ["42"].
                        if (databaseDetail.controlType == "single")
                        {
                            System.Data.SqlClient.SqlDataAdapter sda = new System.Data.SqlClient.SqlDataAdapter();
                            System.Data.DataTable dt = new System.Data.DataTable();
                            sda.SelectCommand = cmd;
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Columns.Count > 1)
                                {
                                    messageInfo.IsValid = false;
                                    messageInfo.Message = "Query is returning more than one column";
                                }
                                else
                                {
                                    if (dt.Rows.Count > 1)
                                    {
                                        messageInfo.IsValid = false;
                                        messageInfo.Message = "Query is returning more than one value";
                                    }
                                    else
                                    {
                                        if (IsStrValid(dt.Rows[0][0].ToString(), databaseDetail.controlDataType))
                                        {
                                            messageInfo.IsValid = true;
                                            outputStringList.Add(dt.Rows[0][0].ToString());
                                        }
                                        else
                                        {
                                            messageInfo.IsValid = false;
                                            messageInfo.Message = "Value does not match with datatype";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                messageInfo.IsValid = false;
                                messageInfo.Message = "No data to show";
                            }

                        }
                        else
                        {
                            // For every other control type, each row's first field is collected.
                            // IsValid is set to true on each row read.
                            using (System.Data.SqlClient.SqlDataReader myReader = cmd.ExecuteReader())
                            {
                                if (myReader.HasRows)
                                {
                                    while (myReader.Read())
                                    {
                                        messageInfo.IsValid = true;
                                        // The field count is the same for every row, so a
                                        // multi-column result is rejected on the first row. The
                                        // loop then breaks with Data still empty.
                                        if (myReader.VisibleFieldCount > 1)
                                        {
                                            messageInfo.IsValid = false;
                                            messageInfo.Message = "Please select only one column";
                                            break;
                                        }
                                        else
                                            outputStringList.Add(myReader[0].ToString());
                                    }
                                }
                                else
                                {
                                    messageInfo.IsValid = false;
                                    messageInfo.Message = "No data to show";
                                }
                            }
                        }
                        con.Close();
                        con.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    messageInfo.IsValid = false;
                    messageInfo.Message = ex.Message.ToString();
                }
            }

            else if (databaseDetail.DbType == "MySQL")
            {
                try
                {
                    var mySqlBuilder = new MySqlConnectionStringBuilder();
                    mySqlBuilder.Server = databaseDetail.DataBaseServer ?? "";
                    // Port is set through the indexer, so the builder handles the keyword and
                    // checks the value when it is assigned.
                    mySqlBuilder["Port"] = databaseDetail.Port;
                    mySqlBuilder.UserID = databaseDetail.DbUser ?? "";
                    mySqlBuilder.Password = databaseDetail.DbPwd ?? "";
                    string connectionString = mySqlBuilder.ConnectionString;
                    using (var con = new MySqlConnection(connectionString))
                    {
                        con.Open();
                        // IsValid is set to true as soon as the connection opens. The branches
                        // below overwrite it, and so does the catch block if the query then fails.
                        messageInfo.IsValid = true;

                        // Same step-by-step query choice as the SQL Server branch, applied to
                        // MySQL's information_schema, where table_schema holds the database name.
                        string query = "select SCHEMA_NAME from information_schema.SCHEMATA;";
                        if (databaseDetail.Database != null && databaseDetail.Table == null && databaseDetail.TableColumn == null)
                            query = "SELECT Table_name as TablesName from INFORMATION_SCHEMA.TABLES where table_schema =@database";
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn == null)
                            query = "SELECT COLUMN_NAME  FROM INFORMATION_SCHEMA.COLUMNS WHERE table_schema=@database AND TABLE_NAME=@table"; // Column
                        // No database is set on the MySQL connection, so the table is qualified
                        // with the backtick-quoted database name for the distinct-values query to
                        // find it.
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn != null)
                            query = "SELECT distinct " + QuoteMySqlIdentifier(databaseDetail.TableColumn) + "  FROM " + QuoteMySqlIdentifier(databaseDetail.Database) + "." + QuoteMySqlIdentifier(databaseDetail.Table);
                        if (databaseDetail.Database != null && databaseDetail.SqlQuery != null)
                            query = databaseDetail.SqlQuery;

                        MySqlCommand cmd = new MySqlCommand(query, con);
                        // The parameters are bound only when the built-in text is used, as in the
                        // SQL Server branch.
                        if (query != databaseDetail.SqlQuery)
                        {
                            cmd.Parameters.AddWithValue("@database", databaseDetail.Database ?? "");
                            cmd.Parameters.AddWithValue("@table", databaseDetail.Table ?? "");
                        }
                        // Same single-value checks as the SQL Server branch: at least one row,
                        // then one column, then one row, then the datatype test.
                        if (databaseDetail.controlType == "single")
                        {
                            MySqlDataAdapter sda = new MySqlDataAdapter();
                            System.Data.DataTable dt = new System.Data.DataTable();
                            sda.SelectCommand = cmd;
                            sda.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Columns.Count > 1)
                                {
                                    messageInfo.IsValid = false;
                                    messageInfo.Message = "Query is returning more than one column";
                                }
                                else
                                {
                                    if (dt.Rows.Count > 1)
                                    {
                                        messageInfo.IsValid = false;
                                        messageInfo.Message = "Query is returning more than one value";
                                    }
                                    else
                                    {
                                        if (IsStrValid(dt.Rows[0][0].ToString(), databaseDetail.controlDataType))
                                        {
                                            messageInfo.IsValid = true;
                                            outputStringList.Add(dt.Rows[0][0].ToString());
                                        }
                                        else
                                        {
                                            messageInfo.IsValid = false;
                                            messageInfo.Message = "Value does not match with datatype";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                messageInfo.IsValid = false;
                                messageInfo.Message = "No data to show";
                            }
                        }
                        else
                        {
                            // Collects the first field of each row. A result with more than one
                            // column is rejected on the first row, leaving Data empty.
                            using (MySqlDataReader myReader = cmd.ExecuteReader())
                            {
                                if (myReader.HasRows)
                                {
                                    while (myReader.Read())
                                    {
                                        messageInfo.IsValid = true;
                                        if (myReader.VisibleFieldCount > 1)
                                        {
                                            messageInfo.IsValid = false;
                                            messageInfo.Message = "Please select only one column";
                                            break;
                                        }
                                        else
                                            outputStringList.Add(myReader[0].ToString());
                                    }
                                }
                                else
                                {
                                    messageInfo.IsValid = false;
                                    messageInfo.Message = "No data to show";
                                }
                            }
                        }
                        con.Close();
                        con.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    messageInfo.IsValid = false;
                    messageInfo.Message = ex.Message.ToString();
                }
            }

            else if (databaseDetail.DbType == "Oracle")
            {
                try
                {
                    var oracleBuilder = new OracleConnectionStringBuilder();
                    // The data source is written as a TCP connect descriptor built from the server
                    // and port, with a fixed SERVICE_NAME of ORACLE.
                    oracleBuilder.DataSource = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)" +
                                                "(HOST=" + databaseDetail.DataBaseServer + ")" +
                                                "(PORT=" + databaseDetail.Port + "))" +
                                                "(CONNECT_DATA=(SERVICE_NAME=ORACLE)))";
                    oracleBuilder.UserID = databaseDetail.DbUser ?? "";
                    oracleBuilder.Password = databaseDetail.DbPwd ?? "";
                    string connectionString = oracleBuilder.ConnectionString;

                    using (var con = new OracleConnection(connectionString))
                    {
                        con.Open();


                        // On Oracle, Database is used as the schema owner. The default query lists
                        // owners from dba_tables. The branch has no SqlQuery override and no
                        // "single" handling, so every row's first field is returned.
                        string query = "SELECT DISTINCT owner FROM dba_tables";
                        if (databaseDetail.Database != null && databaseDetail.Table == null && databaseDetail.TableColumn == null)
                            query = "SELECT table_name FROM dba_tables WHERE owner = :ownerName"; // Table
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn == null)
                            query = "SELECT column_name FROM dba_tab_columns WHERE owner = :ownerName AND table_name = :tableName"; // Column
                        // Identifiers quoted by QuoteOracleIdentifier are matched
                        // case-sensitively, so owner, table and column must be given in the case
                        // the data dictionary stores.
                        if (databaseDetail.Database != null && databaseDetail.Table != null && databaseDetail.TableColumn != null)
                            query = "SELECT DISTINCT " + QuoteOracleIdentifier(databaseDetail.TableColumn) + " FROM " + QuoteOracleIdentifier(databaseDetail.Database) + "." + QuoteOracleIdentifier(databaseDetail.Table);

                        using (var oracleCommand = new OracleCommand(query, con))
                        {
                            // Oracle binds by the ":name" markers, so a parameter is added only
                            // when its marker appears in the chosen text. The owner-list query
                            // therefore gets no parameters.
                            if (query.Contains(":ownerName"))
                                oracleCommand.Parameters.Add(new OracleParameter("ownerName", databaseDetail.Database));
                            if (query.Contains(":tableName"))
                                oracleCommand.Parameters.Add(new OracleParameter("tableName", databaseDetail.Table));
                            OracleDataReader dr = oracleCommand.ExecuteReader();

                            while (dr.Read())
                            {
                                outputStringList.Add(dr[0].ToString());
                            }
                            dr.Close();
                        }
                        // IsValid is true whenever the query runs without an exception, even if it
                        // returned no rows.
                        messageInfo.IsValid = true;
                        con.Close();
                        con.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    messageInfo.IsValid = false;
                    messageInfo.Message = ex.Message.ToString();
                }
            }

            else if (databaseDetail.DbType == "IBMDB2")
            {
                try
                {
                    // For DB2, only a connection test is made: no query runs and Data stays empty.
                    // Location is written as "server:port", for example "db01:50000".
                    var oleDbBuilder = new System.Data.OleDb.OleDbConnectionStringBuilder();
                    oleDbBuilder.Provider = "IBMDADB2.IBMDBCL1";
                    oleDbBuilder["User ID"] = databaseDetail.DbUser ?? "";
                    oleDbBuilder["PWD"] = databaseDetail.DbPwd ?? "";
                    oleDbBuilder["Location"] = databaseDetail.DataBaseServer + ":" + databaseDetail.Port;
                    string connectionString = oleDbBuilder.ConnectionString;
                    System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(connectionString);
                    cn.Open();
                    messageInfo.IsValid = true;
                    cn.Close();
                    cn.Dispose();
                }
                catch (Exception ex)
                {
                    messageInfo.IsValid = false;
                    messageInfo.Message = ex.Message.ToString();
                }
            }
            _logger.Debug("TemplateService.CheckConnection method called.");
            // Data is the collected list in every case. It is empty whenever no rows were
            // gathered, including on failure.
            return new TemplateDatabaseResult { IsValid = messageInfo.IsValid, Message = messageInfo.Message, Data = outputStringList };
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket, so "a]b" becomes "[a]]b]" and
        /// cannot end the identifier early. A null name throws, which is why each caller is reached
        /// only after its null checks.
        /// </summary>
        private static string QuoteSqlServerIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Wraps a name in backticks and doubles any backtick inside it, so "my`col" becomes
        /// "`my``col`".
        /// </summary>
        private static string QuoteMySqlIdentifier(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any embedded quote, so a"b becomes "a""b".
        /// </summary>
        private static string QuoteOracleIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns whether inputString fits matchType. "Numeric" is decided by IsDecimalFormat, and
        /// every other type by a regular expression. A matchType not listed keeps the starting
        /// pattern, which allows letters and spaces only and needs at least one character.
        /// </summary>
        public bool IsStrValid(string inputString, string matchType)
        {
            Regex regex = new Regex(@"^[a-zA-Z ]+$");

            bool isNum = false;
            switch (matchType)
            {

                // "Alpha" uses '*' where the starting pattern uses '+', so an empty string passes.
                // For example, "" and "New York" pass but "R2" fails.
                case "Alpha": regex = new Regex(@"^[a-zA-Z ]*$"); break;
                // The (?!\s*$) look-ahead rejects values that are empty or made only of
                // whitespace. The same guard appears in the FreeText and Date patterns.
                case "AlphaNumeric": regex = new Regex(@"^(?!\s*$)[a-zA-Z [a-zA-Z0-9-_.]+$"); break;
                case "Numeric": isNum = IsDecimalFormat(inputString); break;
                case "FreeText": regex = new Regex(@"^(?!\s*$)[ a-zA-Z0-9\b_@./#&+-]+$"); break;
                // "Date" uses the same character pattern as "FreeText", so the value is checked
                // for allowed characters and is not parsed as a date.
                case "Date": regex = new Regex(@"^(?!\s*$)[ a-zA-Z0-9\b_@./#&+-]+$"); break;
            }
            // isNum is only set in the "Numeric" case, so this split makes sure the regex result
            // is used for every other type.
            if (matchType != "Numeric")
            {
                if (regex.IsMatch(inputString))
                    return true;
                else
                    return false;
            }
            else
                return isNum;
        }

        /// <summary>
        /// Accepts anything Decimal.TryParse accepts under the current culture. Example: "12.5"
        /// returns true and "abc" returns false. The parsed value is discarded.
        /// </summary>
        private bool IsDecimalFormat(string input)
        {
            Decimal dummy;

            return Decimal.TryParse(input, out dummy);
        }

        /// <summary>
        /// Returns the names of projects assigned to the given template, found by joining templates
        /// to ProjectTemplate rows with IsAssigned set and then to projects. There is one entry per
        /// matching ProjectTemplate row, so a project linked twice appears twice.
        /// </summary>
        private IEnumerable<ProjectDetail> GetAllProjectName(long templateId)
        {
            _logger.Debug("TemplateService.GetAllProjectName method calling.");
            var templateDetails = _unitOfWork.GetRepository<Template>().Queryable();
            var projectTemplate = _unitOfWork.GetRepository<ProjectTemplate>().Queryable()
                                         .Where(x => x.TemplateId == templateId && x.IsAssigned);
            var projectDetails = _unitOfWork.GetRepository<Project>().Queryable();

            // The joins are built over IQueryable sources. ToList runs the whole query once here
            // and returns a materialised list.
            var templateProjectDetail = (from t in templateDetails
                                         join pt in projectTemplate on t.TemplateId equals pt.TemplateId
                                         join p in projectDetails on pt.ProjectId equals p.ProjectId
                                         select new ProjectDetail { ProjectName = p.ProjectName }
                                          ).ToList();
            _logger.Debug("TemplateService.GetAllProjectName method called.");
            return templateProjectDetail;
        }

        /// <summary>
        /// Finds a template of the given type that is default, active and not deleted. On success,
        /// Message carries the template's name and Id carries its id. When none matches, only
        /// IsValid is set to false.
        /// </summary>
        public MessageInfo GetDefaultTemplate(int templateTypeId)
        {
            _logger.Debug("TemplateService.GetDefaultTemplate method calling.");
            MessageInfo messageInfo = new MessageInfo();
            // No ordering is applied, so if several templates match, the one returned is whichever
            // the query yields first.
            Template template = _unitOfWork.GetRepository<Template>().Queryable().Where(x => x.IsDefault == true && x.IsActive == true && x.IsDeleted == false && x.TemplateTypeId==templateTypeId).FirstOrDefault();
            if (template == null)
            {
                messageInfo.IsValid = false;
            }
            else
            {
                messageInfo.IsValid = true;
                messageInfo.Message = template.TemplateName;
                messageInfo.Id = template.TemplateId;
            }
            _logger.Debug("TemplateService.GetDefaultTemplate method called.");
            return messageInfo;
        }
    }
}
