/*
 * Tests the schema-compare routes and the schema, file, data and row-count test-case routes. The
 * first constructor to run makes SourceDb on the server ApiFixture.Execute reaches (tables, index,
 * view, trigger, procedure, event) and on local PostgreSQL (domain, table, view, function). It
 * then registers one saved connection for each, kept in static fields so later instances skip
 * setup. Helpers build live-detail request bodies, unwrap grid replies that hold JSON as a string,
 * and make a schema test case whose three ids the snapshot tests chain together. Tests that change
 * the source or add objects restore them in finally blocks, so other tests see the starting
 * schema.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// Schema compare and the schema, file, data and row-count test cases,
    /// over a small MariaDB and PostgreSQL source database made here.
    /// </summary>
    [Collection("api")]
    public class EtlSchemaJobTests
    {
        /// <summary>
        /// One name serves both servers. A DatabaseName setting of "etl" gives "etl_src".
        /// </summary>
        private static readonly string SourceDb = ConfigurationManager.AppSettings["DatabaseName"] + "_src";
        /// <summary>
        /// Zero means setup has not finished. Both fields are static, so every instance of the
        /// class shares them.
        /// </summary>
        private static int _myConnection, _pgConnection;
        private readonly ApiFixture _api;

        public EtlSchemaJobTests(ApiFixture api)
        {
            _api = api;
            // _myConnection is only set after every other step. If setup throws part way, the
            // field stays 0 and the next test's constructor starts again from the drop.
            if (_myConnection != 0)
                return;
            // Dropping first makes each run start from an empty source database.
            ApiFixture.Execute("DROP DATABASE IF EXISTS " + SourceDb);
            ApiFixture.Execute("CREATE DATABASE " + SourceDb);
            // Each statement is sent in its own Execute call, in this order. The view and foreign
            // key need both tables to exist first.
            foreach (var sql in new[] {
                "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(50))",
                "CREATE TABLE orders (id INT PRIMARY KEY, customer_id INT, amount DECIMAL(10,2), FOREIGN KEY (customer_id) REFERENCES customer(id))",
                "CREATE INDEX ix_amount ON orders(amount)",
                "CREATE VIEW v_orders AS SELECT o.id, c.name FROM orders o JOIN customer c ON c.id = o.customer_id",
                "CREATE TRIGGER trg_customer BEFORE INSERT ON customer FOR EACH ROW SET NEW.name = UPPER(NEW.name)",
                "CREATE PROCEDURE p_count(IN minimum DECIMAL(10,2)) SELECT COUNT(*) FROM orders WHERE amount >= minimum",
                "CREATE EVENT ev_cleanup ON SCHEDULE EVERY 1 DAY DO DELETE FROM orders WHERE amount < 0" })
                ApiFixture.Execute(sql, SourceDb);
            // PostgreSQL cannot drop or create the database a session is using, so this step goes
            // through "postgres".
            PgExecute("postgres", "DROP DATABASE IF EXISTS " + SourceDb, "CREATE DATABASE " + SourceDb);
            // The domain posint is used as the key type of orders. This gives the domain list and
            // the domain detail route a real object.
            PgExecute(SourceDb, "CREATE DOMAIN posint AS integer CHECK (VALUE > 0)", "CREATE TABLE orders (id posint PRIMARY KEY, amount numeric(10,2))",
                "CREATE VIEW v_orders AS SELECT id FROM orders", "CREATE FUNCTION f_double(x integer) RETURNS integer AS 'SELECT x * 2' LANGUAGE SQL");
            // These run last, so _myConnection becomes non-zero only once both databases are
            // ready.
            _myConnection = Connection("MySQL", 3306);
            _pgConnection = Connection("Postgre", 5432);
        }

        /// <summary>
        /// All statements share one connection and run in the order given, each as its own command.
        /// </summary>
        private static void PgExecute(string database, params string[] sqls)
        {
            using (var connection = new NpgsqlConnection("Host=localhost;Port=5432;Username=talsatix;Password=talsatix;Database=" + database))
            {
                connection.Open();
                foreach (var sql in sqls)
                    new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        // A source and a tested database connection, made through their own routes.
        private int Connection(string kind, int port, string server = "localhost")
        {
            // Eight hex digits of a Guid keep the name short while avoiding the unique-name check
            // between runs.
            var name = "src" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _api.Post("Etl/Source/save", new { sourceName = name, ProjectId = 1, Environment = "test", sourcetypeDatabase = "Database", DatabaseDetails = kind });
            // The source save returns no id, so the id is found by its name in the full source
            // list.
            var sourceId = (int)_api.Get("Etl/Source/getAllSource").First(s => (string)s["sourceName"] == name)["SourceId"];
            var id = (int)_api.Post("Etl/Connection/ConnectionSQL/save", new { ConnectionName = name, SourceID = sourceId, SourceDatabase = kind, Status = "Authentication-Pass" })["Id"];
            _api.Post("Etl/Connection/connectionDetail_sqlForm/save", new { ConnectionId = id, ServerName = server, PortNumber = port, DatabaseName = SourceDb, Username = "talsatix", Userpassword = "talsatix" });
            return id;
        }

        // The live-detail routes read the object's name from ViewName or TableName, by database kind.
        private object My(string name, object more = null) => Body(new { DataBaseType = "MySQL", ServerName = "localhost", PortNumber = 3306, DatabaseName = SourceDb, Username = "talsatix", Userpassword = "talsatix", ViewName = name, TableName = name }, more);

        /// <summary>
        /// Same shape as My, but with no extra fields merged in. The anonymous object is serialised
        /// as it stands.
        /// </summary>
        private object Pg(string name) => new { DataBaseType = "Postgre", ServerName = "localhost", PortNumber = 5432, DatabaseName = SourceDb, Username = "talsatix", Userpassword = "talsatix", ViewName = name, TableName = name };

        /// <summary>
        /// JObject.Merge adds the properties of more and overwrites those with the same name. By
        /// default it concatenates arrays. My("v_orders", new { SchemaEntity = ..., Table_Name =
        /// ... }) thus yields the connection fields plus those two arrays.
        /// </summary>
        private static object Body(object connection, object more)
        {
            var body = JObject.FromObject(connection);
            if (more != null)
                body.Merge(JObject.FromObject(more));
            return body;
        }

        /// <summary>
        /// Grid routes return an array whose first element is a JSON text. For example,
        /// ["[{\"COLUMN_NAME\":\"id\"}]"] parses to a one-row JArray, and ["[]"] parses to an empty
        /// one.
        /// </summary>
        private static JArray Rows(JToken gridResult) => JArray.Parse((string)gridResult[0]);

        /// <summary>
        /// "TC" plus ten hex digits makes a 12-character case id that is new on each call.
        /// </summary>
        private static string CaseId() => "TC" + Guid.NewGuid().ToString("N").Substring(0, 10);

        // A schema test case on the MariaDB connection; returns (mapping, schema validation, schema detail).
        private Tuple<int, int, int> SchemaCase(string caseId)
        {
            // The save replies with the schema detail's Id. The mapping id has to be found
            // afterwards through the catalogue, matched on TestCaseId.
            var detailsId = (int)_api.Post("Etl/appData/schemaValidation/save", new { ProjectId = 1, ValidationType = "Schema Validation", CaseId = caseId, CaseName = "schema", SourceId = 1, ConnectionId = _myConnection.ToString() })["Id"];
            var mappingId = (int)_api.Get("Etl/appData/getAllValidations").First(v => (string)v["TestCaseId"] == caseId)["Id"];
            // The first schema validation detail under the mapping is the one this save made.
            var validationId = (int)_api.Get("Etl/appData/getSchemaValidationdetail/" + mappingId)[0]["Id"];
            return Tuple.Create(mappingId, validationId, detailsId);
        }

        private void SaveView(int detailsId)
        {
            // The live row for v_orders is read, then merged with the schema detail id, name and
            // entity kind that the save route needs.
            var view = (JObject)Rows(_api.Post("Etl/appData/getViewGridData", My("v_orders")))[0];
            view.Merge(JObject.FromObject(new { id = detailsId, ViewName = "v_orders", Entity = "View" }));
            Assert.True((bool)_api.Post("Etl/appData/gridData/saveEntity", view)["IsValid"]);
        }

        [Fact]
        public void ListsTheObjectsOfASavedConnection()
        {
            // The first element of the entity reply holds the object strings, which are joined so
            // Contains can search them all at once.
            string Names(string kind, int connection) => string.Join(" ", _api.Get("Etl/appData/get" + kind + "Entity/" + connection)[0]);
            // Each kind of object goes through its own get{Kind}Entity route on the saved
            // connection.
            Assert.Contains("\"orders\"", Names("Table", _myConnection));
            Assert.Contains("\"v_orders\"", Names("View", _myConnection));
            Assert.Contains("\"trg_customer\"", Names("Trigger", _myConnection));
            Assert.Contains("\"p_count\"", Names("Routine", _myConnection));
            Assert.Contains("\"ev_cleanup\"", Names("Event", _myConnection));
            // PostgreSQL lists hold the database's own objects, not the system catalogs' or a view's base tables.
            string[] PgNames(string kind) => Regex.Matches(Names(kind, _pgConnection), "_NAME : (\\S+),").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            // Only the domain made in setup is expected. Equal on the whole array rules out extra
            // entries.
            Assert.Equal(new[] { "\"posint\"" }, PgNames("Domain"));
            // The PostgreSQL table list includes the view next to the table.
            Assert.Equal(new[] { "\"orders\"", "\"v_orders\"" }, PgNames("Table"));
            Assert.Equal(new[] { "\"v_orders\"" }, PgNames("View"));
            Assert.Equal(new[] { "\"f_double\"" }, PgNames("Routine"));
            // Connection id 0 has no saved details, so the list is empty.
            Assert.Empty(_api.Get("Etl/appData/getTableEntity/0"));
        }

        [Fact]
        public void ReadsTheLiveDetailsOfEachObject()
        {
            // Columns come back in the order the table declares them.
            Assert.Equal(new[] { "id", "customer_id", "amount" }, Rows(_api.Post("Etl/appData/getTableGridData", My("orders"))).Select(c => (string)c["COLUMN_NAME"]));
            Assert.Contains(Rows(_api.Post("Etl/appData/getTableGridDataIndex", My("orders"))), i => (string)i["INDEX_NAME"] == "ix_amount");
            // The trigger fires before INSERT, so EVENT_MANIPULATION reads INSERT.
            Assert.Equal("INSERT", (string)Rows(_api.Post("Etl/appData/getTriggerGridData", My("trg_customer")))[0]["EVENT_MANIPULATION"]);
            Assert.Equal("minimum", (string)Rows(_api.Post("Etl/appData/getRoutineParaGridData", My("p_count")))[0]["PARAMETER_NAME"]);
            // The event runs EVERY 1 DAY, so its interval field is DAY.
            Assert.Equal("DAY", (string)Rows(_api.Post("Etl/appData/getEventGridData", My("ev_cleanup")))[0]["INTERVAL_FIELD"]);
            // The domain's base type is integer.
            Assert.Equal("integer", (string)Rows(_api.Post("Etl/appData/getDomainSchGridData", Pg("posint")))[0]["DATA_TYPE"]);
            // The function's one parameter is x.
            Assert.Equal("x", (string)Rows(_api.Post("Etl/appData/getRoutineParaGridData", Pg("f_double")))[0]["PARAMETER_NAME"]);
            // A missing table gives an empty grid text, "[]", rather than an error.
            Assert.Equal("[]", (string)_api.Post("Etl/appData/getTableGridData", My("no_such_table"))[0]);
        }

        [Fact]
        public void SavesTheExpectedSnapshot()
        {
            var schema = SchemaCase(CaseId());
            // The view is saved first, so the table save below adds a second entity to the same
            // schema detail.
            SaveView(schema.Item3);
            var column = (JObject)Rows(_api.Post("Etl/appData/getTableGridData", My("orders")))[0];
            // The column row gets the schema detail id and names, plus a constraint name and two
            // storage values. These come back later through the index detail.
            column.Merge(JObject.FromObject(new { Id = schema.Item3, TableName = "orders", Entity = "Table", CONSTRAINT_NAME = "PRIMARY", INI_TRANS = "2", INITIAL_EXTENT = "65536" }));
            Assert.True((bool)_api.Post("Etl/appData/gridData/saveTableEntity", column)["IsValid"]);
            var entities = _api.Get("Etl/appData/getSchemaValidationTabledetail/" + schema.Item2);
            // The entities are sorted so the comparison does not depend on the order the route
            // returns.
            Assert.Equal(new[] { "Table orders", "View v_orders" }, entities.Select(e => e["Entity"] + " " + e["EntityName"]).OrderBy(e => e));
            var table = entities.First(e => (string)e["Entity"] == "Table")["SchemaEntityId"];
            // Saved column details are read by entity id. Only the first column was saved, so
            // Single holds.
            var saved = _api.Post("Etl/appData/getSelectedDataDetail", new { SchemaEntity = new[] { new { SchemaEntityId = table } } });
            Assert.Equal("id int(11)", saved.Single()["COLUMN_NAME"] + " " + saved.Single()["COLUMN_TYPE"]);
            var index = _api.Post("Etl/appData/getSelectedIndexDataDetail", new { SchemaEntity = new[] { new { SchemaEntityId = table } } }).Single();
            // The storage values merged in at save come back on the saved index detail.
            Assert.Equal("2 65536", index["INI_TRANS"] + " " + index["INITIAL_EXTENT"]);
            // A save that fails (no schema details 0) is reported as failed.
            Assert.False((bool)_api.Post("Etl/appData/saveSchemaTableEntityDetail/save", new[] { new { Id = 0, Entity = "Table", EntityName = "orders" } })["IsValid"]);
            // Schema detail 0 does not exist, so the index save is reported as failed as well.
            Assert.False((bool)_api.Post("Etl/appData/saveSchemaTableIndexEntityDetail/save", new[] { new { Id = 0, Entity = "Index", EntityName = "ix_amount" } })["IsValid"]);
        }

        [Fact]
        public void LoadsTheSnapshotAndComparesItWithTheChangedSource()
        {
            var schema = SchemaCase(CaseId());
            SaveView(schema.Item3);
            // Only the view was saved, so this case has exactly one entity.
            var entity = _api.Get("Etl/appData/getSchemaValidationTabledetail/" + schema.Item2).Single()["SchemaEntityId"];
            var selected = new { SchemaEntity = new[] { new { SchemaEntityId = entity } } };
            // The saved view definition quotes table names with backquotes.
            Assert.Contains("`orders`", (string)_api.Post("Etl/appData/getSelectedViewData", selected).Single()["VIEW_DEFINITION"]);
            // The compare posts the live view with the saved entity and a one-entry Table_Name
            // list, and parses the single JSON reply. While the saved snapshot and the live view
            // agree, the reply carries EntityName.
            Func<JToken> compare = () => JToken.Parse((string)_api.Post("Etl/appData/getViewGridData", My("v_orders", new { selected.SchemaEntity, Table_Name = new[] { new { ViewName = "v_orders", TableName = "v_orders" } } })).Single());
            Assert.Equal("v_orders", (string)compare()["EntityName"]);
            // Adding a column changes the live view, so it no longer matches the snapshot.
            ApiFixture.Execute("CREATE OR REPLACE VIEW v_orders AS SELECT o.id, c.name, o.amount FROM orders o JOIN customer c ON c.id = o.customer_id", SourceDb);
            try
            {
                // After the change the compare gives no EntityName.
                Assert.Null((string)compare()["EntityName"]);
            }
            finally
            {
                // The finally block restores the view's first definition, because the other tests
                // save and read it.
                ApiFixture.Execute("CREATE OR REPLACE VIEW v_orders AS SELECT o.id, c.name FROM orders o JOIN customer c ON c.id = o.customer_id", SourceDb);
            }
        }

        [Fact]
        public void SchemaTestCaseIsSavedReadUpdatedAndPasted()
        {
            var caseId = CaseId();
            var schema = SchemaCase(caseId);
            SaveView(schema.Item3);
            // A second save with the same CaseId is refused by message.
            Assert.Equal("Test Case Id already exist", (string)_api.Post("Etl/appData/schemaValidation/save", new { ProjectId = 1, ValidationType = "Schema Validation", CaseId = caseId, SourceId = 1 })["Message"]);
            // The update/other route changes case fields such as the name without touching the
            // schema detail.
            Assert.True((bool)_api.Post("Etl/appData/schemaValidation/update/other", new { ModelId = schema.Item1, ProjectId = 1, CaseId = caseId, CaseName = "renamed", ValidationType = "Schema Validation" })["IsValid"]);
            // This update moves the schema detail to SourceId 2 and replies with the same schema
            // detail id.
            Assert.Equal(schema.Item3, (int)_api.Post("Etl/appData/schemaValidation/updateSchemaValidationDetail", new { ModelId = schema.Item1, SourceId = 2, schemaValidationId = schema.Item2, ConnectionId = _myConnection.ToString() })["Id"]);
            var detail = _api.Get("Etl/appData/getSchemaValidationdetail/" + schema.Item1).Single();
            // TestCaseName and DataSource show both updates.
            Assert.Equal("renamed 2", detail["TestCaseName"] + " " + detail["DataSource"]);
            var paste = _api.Get("Etl/appData/getSchemadetailForPaste/" + schema.Item1).Single();
            // The paste data holds the saved view's kind, name and connection id.
            Assert.Equal("View v_orders " + _myConnection, paste["EntityType"] + " " + paste["EntityName"] + " " + paste["ConnectionId"]);
            // A full update with Entity "view" clears the saved entities of the schema validation,
            // as the next line checks.
            Assert.True((bool)_api.Post("Etl/appData/schemaValidation/update", new { ModelId = schema.Item1, ProjectId = 1, CaseId = caseId, ValidationType = "Schema Validation", SourceId = 1, schemaValidationId = schema.Item2, ConnectionId = _myConnection.ToString(), Entity = "view" })["IsValid"]);
            Assert.Empty(_api.Get("Etl/appData/getSchemaValidationTabledetail/" + schema.Item2));
        }

        [Fact]
        public void FileTestCaseIsSavedReadUpdatedPastedAndDeleted()
        {
            var caseId = CaseId();
            var fileValidationId = (int)_api.Post("Etl/appData/Validation/save", new { ProjectId = 1, ValidationType = "File Validation", CaseId = caseId, CaseName = "file", SourceId = 1, ConnectionId = _myConnection.ToString() })["Id"];
            // A repeated CaseId is refused.
            Assert.False((bool)_api.Post("Etl/appData/Validation/save", new { ProjectId = 1, ValidationType = "File Validation", CaseId = caseId })["IsValid"]);
            // The comma list "a.csv,b.csv" becomes one path row per file. With the path saved
            // next, the table has three.
            var tableId = (int)_api.Post("Etl/appData/tableDetail/save", new { ValidationId = fileValidationId, TableId = "orders", Folder = "File", path = "/in", FileName = "a.csv,b.csv" })["Id"];
            _api.Post("Etl/appData/pathDetail/save", new { validationId = tableId, path = "/in2", FileName = "c.csv" });
            // Rows come back in saving order, each as its path and file name.
            Assert.Equal(new[] { "/in a.csv", "/in b.csv", "/in2 c.csv" }, _api.Get("Etl/appData/getPathDetail/" + tableId).Select(p => p["path"] + " " + p["FileName"]));
            var mappingId = (int)_api.Get("Etl/appData/getAllValidations").First(v => (string)v["TestCaseId"] == caseId)["Id"];
            // Paste data gives one row per saved file for the orders table, three in all.
            Assert.Equal(3, _api.Get("Etl/appData/getFiledetailForPaste/" + mappingId).Count(p => (string)p["TableName"] == "orders"));
            var pathId = (int)_api.Get("Etl/appData/getPathDetail/" + tableId)[0]["FilePathDetailsId"];
            // Deleting the first path row leaves two.
            _api.Post("Etl/appData/deleteFileColumnDetails/" + pathId);
            Assert.Equal(2, _api.Get("Etl/appData/getPathDetail/" + tableId).Count());
            // Deleting the table row clears the file validation's table list.
            _api.Post("Etl/appData/deleteFileValidationTableData/" + tableId);
            Assert.Empty(_api.Get("Etl/appData/getFileTableDetails/" + fileValidationId));
            // The update moves the case to the PostgreSQL connection. The id is sent and read back
            // as a string.
            Assert.True((bool)_api.Post("Etl/appData/updateFileValidation", new { ModelId = mappingId, SourceId = 2, ConnectionId = _pgConnection.ToString() })["IsValid"]);
            Assert.Equal(_pgConnection.ToString(), (string)_api.Get("Etl/appData/getFileValidationdetail/" + mappingId).Single()["ConnectionId"]);
        }

        [Fact]
        public void DataAndRowCountTestCasesAreSavedReadUpdatedAndDeleted()
        {
            var caseId = CaseId();
            // Data validation cases are saved through the rowValidation route, and the reply's Id
            // is the mapping id.
            var mappingId = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Data Validation", CaseId = caseId, CaseName = "data" })["Id"];
            Assert.False((bool)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Data Validation", CaseId = caseId })["IsValid"]);
            // One call stores the mapping (tables, connections, column pairs) together with one
            // column rule.
            _api.Post("Etl/appData/dataValidation/savingDataMapping", new { Id = mappingId, ValidationType = "Data Validation", source = 1, target = 2, SourceConnection = _myConnection, TargetConnection = _pgConnection, MappingName = "m", SourceColumns = "id", TargetColumns = "id", SourceTableName = "orders", TargetTableName = "orders", Column_name = new[] { new { source = "id", target = "id" } }, ColumnValidationData = new[] { new { columnName = "id", validationRule = "NotNull", IsSelected = true } } });
            var detail = _api.Get("Etl/appData/getValidationdetail/" + mappingId).Single();
            // Column_name comes back as an array of source/target pairs.
            Assert.Equal("orders id", detail["SourceTableName"] + " " + detail["Column_name"][0]["source"]);
            var validationId = (int)_api.Get("Etl/appData/getDataValidationDetailId/" + mappingId).Single()["ValidationId"];
            // The rule update names the column in columnValidation and replaces its rule.
            _api.Post("Etl/appData/dataValidation/updateDataValidationRule", new { ModelId = validationId, columnValidation = "id", validationRule = "Unique" });
            var rule = _api.Get("Etl/appData/getValidationRule/" + validationId).Single();
            Assert.Equal("Unique", (string)rule["validationRule"]);
            // The rule is deleted by the ValidationId carried on the rule row.
            _api.Post("Etl/appData/deleteDataValidationColumnTableData/" + (int)rule["ValidationId"]);
            Assert.Empty(_api.Get("Etl/appData/getValidationRule/" + validationId));
            // Deleting the data validation detail leaves the mapping with no detail id.
            _api.Post("Etl/appData/deleteDataValidationTableData/" + validationId);
            Assert.Empty(_api.Get("Etl/appData/getDataValidationDetailId/" + mappingId));
            var rowCase = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Row Count Validation", CaseId = CaseId() })["Id"];
            // The row-count mapping stores the source query. Its reply Id is the new validation
            // detail's id.
            var rowMapping = _api.Post("Etl/appData/dataValidation/savingRowMapping", new { Id = rowCase, source = 1, target = 2, SourceConnection = _myConnection, TargetConnection = _pgConnection, SourceColumns = "", SourceQuery = "select count(*) from orders" });
            Assert.Equal((int)_api.Get("Etl/appData/getDataValidationDetailId/" + rowCase).Single()["ValidationId"], (int)rowMapping["Id"]);
            Assert.Equal("select count(*) from orders", (string)_api.Get("Etl/appData/getValidationdetail/" + rowCase).Single()["SourceQuery"]);
        }

        [Fact]
        public void PostgreSqlConnectionsAreGivenBack()
        {
            // An overloaded name makes the routine lookup fail.
            PgExecute(SourceDb, "CREATE FUNCTION f_pick(x integer) RETURNS integer AS 'SELECT x' LANGUAGE SQL", "CREATE FUNCTION f_pick(x text) RETURNS text AS 'SELECT x' LANGUAGE SQL");
            // Each round calls every PostgreSQL route, including one that fails on the overloaded
            // f_pick. It then counts sessions open on SourceDb. The counting connection uses
            // "postgres" with pooling off, so it never adds to the count itself.
            Func<long> round = () =>
            {
                _api.Post("Etl/appData/getRoutineSchemaGridData", Pg("f_pick"));
                foreach (var kind in new[] { "Table", "View", "Trigger", "Routine", "Domain" })
                    _api.Get($"Etl/appData/get{kind}Entity/{_pgConnection}");
                foreach (var route in new[] { "getViewGridData", "getTableGridDataIndex", "getTableGridDataColumn", "getRoutineSchemaGridData" })
                    _api.Post("Etl/appData/" + route, Pg("orders"));
                _api.Post("Etl/appData/getsourceOfSchemaChangeFetchTableName", new[] { _pgConnection });
                _api.Get($"Etl/appData/getDataBaseTable/SQL/Postgre/localhost/5432/{SourceDb}/talsatix/talsatix/source/x/x/x/x/public/x");
                using (var connection = new NpgsqlConnection("Host=localhost;Username=talsatix;Password=talsatix;Pooling=false;Database=postgres"))
                {
                    connection.Open();
                    return (long)new NpgsqlCommand($"SELECT COUNT(*) FROM pg_stat_activity WHERE datname = '{SourceDb}'", connection).ExecuteScalar();
                }
            };
            try
            {
                // The first round warms up whatever pools the server keeps. If the routes did not
                // give their connections back, the third count would exceed the first.
                var first = round();
                round();
                Assert.Equal(first, round());
                // Two routine names are requested, and the second is overloaded. SchemaEntity is
                // empty, so there is no saved snapshot.
                var routines = new { SchemaEntity = new object[0], Table_Name = new[] { new { ViewName = "f_double", TableName = "f_double" }, new { ViewName = "f_pick", TableName = "f_pick" } } };
                // The failed lookup of the overloaded f_pick turns the whole reply into "Error".
                Assert.Equal("Error", (string)_api.Post("Etl/appData/getRoutineSchemaGridData", Body(Pg("f_double"), routines)).Single());
            }
            finally
            {
                // Each overload is dropped by its signature, because the name alone matches two
                // functions.
                PgExecute(SourceDb, "DROP FUNCTION f_pick(integer)", "DROP FUNCTION f_pick(text)");
            }
            // Nothing listens on port 1, so the browse route gives "Error" as its first element.
            Assert.Equal("Error", (string)_api.Get($"Etl/appData/getDataBaseTable/SQL/Postgre/localhost/1/{SourceDb}/talsatix/talsatix/source/x/x/x/x/public/x")[0]);
        }

        [Fact]
        public void CatalogueListsRetypesAndDeletesTestCases()
        {
            var caseId = CaseId();
            var mappingId = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Row Count Validation", CaseId = caseId, CaseName = "rows" })["Id"];
            // The catalogue entry shows the type the case was saved with.
            Assert.Equal("Row Count Validation", (string)_api.Get("Etl/appData/getAllValidations").Single(v => (int)v["Id"] == mappingId)["ValidationType"]);
            // updateValidation can change a case's type and name together.
            Assert.True((bool)_api.Post("Etl/appData/updateValidation", new { Id = mappingId, ProjectId = 1, CaseId = caseId, CaseName = "data now", ValidationType = "Data Validation" })["IsValid"]);
            var data = _api.Get("Etl/appData/getValidationData/" + mappingId).Single();
            Assert.Equal("data now Data Validation", data["TestCaseName"] + " " + data["ValidationType"]);
            var other = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Row Count Validation", CaseId = CaseId() })["Id"];
            // Retyping another case onto an existing CaseId is refused.
            Assert.Equal("Test Case Id already exist", (string)_api.Post("Etl/appData/updateValidation", new { Id = other, ProjectId = 1, CaseId = caseId, ValidationType = "Row Count Validation" })["Message"]);
            Assert.True((bool)_api.Post("Etl/appData/updateValidation", new { Id = other, ProjectId = 1, CaseId = CaseId(), ValidationType = "Row Count Validation" })["IsValid"]);
            // The delete route takes an array of mapping ids and replies with the deleted
            // mapping's id.
            Assert.Equal(mappingId, (int)_api.Post("Etl/appData/delete", new[] { mappingId })["MappingId"]);
            Assert.DoesNotContain(_api.Get("Etl/appData/getAllValidations"), v => (int)v["Id"] == mappingId);
        }

        [Fact]
        public void ARowCountCaseRetypedToDataValidationLosesItsRowCountDetail()
        {
            var caseId = CaseId();
            var mappingId = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Row Count Validation", CaseId = caseId })["Id"];
            // A row-count detail is saved before the retype.
            _api.Post("Etl/appData/dataValidation/savingRowMapping", new { Id = mappingId, source = 1, target = 2, SourceConnection = _myConnection, TargetConnection = _pgConnection, SourceColumns = "", SourceQuery = "select count(*) from orders" });
            // Retyping the case to Data Validation leaves it with no validation detail, as the
            // next line checks.
            Assert.True((bool)_api.Post("Etl/appData/updateValidation", new { Id = mappingId, ProjectId = 1, CaseId = caseId, ValidationType = "Data Validation" })["IsValid"]);
            Assert.Empty(_api.Get("Etl/appData/getValidationdetail/" + mappingId));
        }

        [Theory]
        [InlineData("SQLServer")]
        [InlineData("Oracle")]
        [InlineData("SnowflakeDB")]
        [InlineData("IBMDB2")]
        public void ServersThatCannotBeHadFailCleanly(string kind)
        {
            var connection = Connection(kind, 1, "127.0.0.1");
            // The entity list is not empty even though the server cannot be reached.
            Assert.NotEmpty(_api.Get("Etl/appData/getTableEntity/" + connection)[0]);
            // The live detail route also returns something other than an empty grid for these
            // kinds.
            Assert.NotEqual("[]", (string)_api.Post("Etl/appData/getTableGridData", new { DataBaseType = kind, ServerName = "127.0.0.1", PortNumber = 1, DatabaseName = "x", ViewName = "t", TableName = "t" })[0]);
        }

        [Fact]
        public void FirstFileTestCaseSavesWhileNoFileTableExists()
        {
            // Every file table row in the application database is removed, so the save below runs
            // while that table is empty.
            ApiFixture.Execute("DELETE FROM etl_filetabledetail", ConfigurationManager.AppSettings["DatabaseName"]);
            var saved = _api.Post("Etl/appData/Validation/save", new { ProjectId = 1, ValidationType = "File Validation", CaseId = CaseId(), SourceId = 1, ConnectionId = _myConnection.ToString() });
            Assert.True((bool)saved["IsValid"]);
            Assert.Equal("", (string)saved["Message"]);
        }

        [Fact]
        public void ARuleAddedToASavedDataValidationBelongsToIt()
        {
            // The data validation case is saved with only the required fields.
            var mappingId = (int)_api.Post("Etl/appData/rowValidation/save", new { ProjectId = 1, ValidationType = "Data Validation", CaseId = CaseId() })["Id"];
            // The mapping is saved with no column pairs and no rules, so the detail starts with no
            // rule.
            _api.Post("Etl/appData/dataValidation/savingDataMapping", new { Id = mappingId, ValidationType = "Data Validation", SourceColumns = "", SourceTableName = "orders", TargetTableName = "orders", Column_name = new object[0], ColumnValidationData = new object[0] });
            var validationId = (int)_api.Get("Etl/appData/getDataValidationDetailId/" + mappingId).Single()["ValidationId"];
            // A rule sent as a ColumnValidationData list under the detail's ModelId is added to
            // that detail.
            _api.Post("Etl/appData/dataValidation/updateDataValidationRule", new { ModelId = validationId, ColumnValidationData = new[] { new { columnName = "amount", validationRule = "NotNull", IsSelected = true } } });
            // Exactly one rule now exists, on the column named in the list.
            Assert.Equal("amount", (string)_api.Get("Etl/appData/getValidationRule/" + validationId).Single()["columnValidation"]);
        }
    }
}
