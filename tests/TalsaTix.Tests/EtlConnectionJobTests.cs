/*
 * Drives the ETL source and connection routes through ApiFixture's Post and Get, and checks what
 * they store and report. A lazily run setup makes a database named UserDb on the server
 * ApiFixture.Execute reaches and on a local PostgreSQL server, each holding the same small schema,
 * once per test run. Each test's constructor forces that setup before the test body runs. Helpers
 * save a source, then a database or flat-file connection on it, and find rows again through list
 * routes. Every name carries a Guid, so reruns and neighbouring tests never trip the routes'
 * duplicate-name checks.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// ETL jobs (sources, database and flat-file connections, metadata, pick-lists) against
    /// a MariaDB and a PostgreSQL database that the tests make as the user's own databases.
    /// </summary>
    [Collection("api")]
    public class EtlConnectionJobTests
    {
        /// <summary>
        /// One database name serves both servers and every connection form. For example, a
        /// DatabaseName setting of "etl" gives "etl_user".
        /// </summary>
        private static readonly string UserDb = ConfigurationManager.AppSettings["DatabaseName"] + "_user";
        /// <summary>
        /// xUnit builds a new class instance for every test, so the Lazy keeps setup to one run per
        /// process. With the default thread-safety mode, a throw from CreateUserDatabases is
        /// cached, and every later test then fails with that same exception.
        /// </summary>
        private static readonly Lazy<bool> UserDatabases = new Lazy<bool>(CreateUserDatabases);
        /// <summary>
        /// The script runs unchanged on both engines. The index and view give the metadata checks
        /// something beyond plain tables. PostgreSQL names the unnamed foreign key
        /// orders_customer_id_fkey, and the browsing test looks for that name.
        /// </summary>
        private const string Tables = "CREATE TABLE customer (id INT PRIMARY KEY, name VARCHAR(50) NOT NULL);" +
            "CREATE TABLE orders (order_id INT PRIMARY KEY, customer_id INT, FOREIGN KEY (customer_id) REFERENCES customer(id));" +
            "CREATE INDEX ix_name ON customer (name); CREATE VIEW v_customer AS SELECT name FROM customer;";
        private readonly ApiFixture _api;

        public EtlConnectionJobTests(ApiFixture api)
        {
            _api = api;
            // Reading Value here, rather than in a test, makes every test wait for both databases
            // to exist.
            Assert.True(UserDatabases.Value);
        }

        private static bool CreateUserDatabases()
        {
            // Dropping first means a database left by an earlier run is replaced by an empty one,
            // so CREATE TABLE never meets existing tables.
            ApiFixture.Execute($"DROP DATABASE IF EXISTS {UserDb}; CREATE DATABASE {UserDb}");
            // The tables are made inside UserDb, which is passed as the target database.
            ApiFixture.Execute(Tables, UserDb);
            const string server = "Host=localhost;Username=talsatix;Password=talsatix;Database=";
            // PostgreSQL cannot drop or create the database a session is connected to, so this
            // step goes through the "postgres" maintenance database.
            using (var connection = new NpgsqlConnection(server + "postgres"))
            {
                connection.Open();
                // DROP DATABASE and CREATE DATABASE cannot run inside a multi-statement command
                // string in PostgreSQL, so each gets its own command.
                new NpgsqlCommand($"DROP DATABASE IF EXISTS {UserDb}", connection).ExecuteNonQuery();
                new NpgsqlCommand($"CREATE DATABASE {UserDb}", connection).ExecuteNonQuery();
            }
            // A second connection is opened on the new database, because the tables must be made
            // there and not in "postgres".
            using (var connection = new NpgsqlConnection(server + UserDb))
            {
                connection.Open();
                new NpgsqlCommand(Tables, connection).ExecuteNonQuery();
            }
            // The value only gives the Lazy something to hold. Any failure surfaces as an
            // exception instead.
            return true;
        }

        /// <summary>
        /// Format "N" gives 32 hex digits with no dashes. A prefix of "Src" therefore yields a
        /// 35-character name.
        /// </summary>
        private static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N");

        /// <summary>
        /// The save response carries no id, so the new source is found by listing all sources and
        /// matching the unique name. Single throws if the name is missing or listed twice.
        /// </summary>
        private int SaveSource(string kind)
        {
            var name = NewName("Src");
            _api.Post("Etl/Source/save", new { sourceName = name, Environment = "Dev", sourcetypeDatabase = "Database", DatabaseDetails = kind });
            return (int)_api.Get("Etl/Source/getAllSource").Single(s => (string)s["sourceName"] == name)["SourceId"];
        }

        /// <summary>
        /// Saving a database connection takes two calls: the header (on a fresh source) returns the
        /// Id, and the SQL form then stores server, port, UserDb and credentials under that Id. The
        /// second call's result is not checked. Status defaults to pending, and callers can pass
        /// Authentication-Pass instead.
        /// </summary>
        private int SaveDbConnection(string kind, int port, string status = "Authentication-Pending")
        {
            var id = (int)_api.Post("Etl/Connection/ConnectionSQL/save", new { SourceID = SaveSource(kind), ConnectionName = NewName("Conn"), SourceDatabase = kind, Status = status })["Id"];
            _api.Post("Etl/Connection/connectionDetail_sqlForm/save", new { ConnectionId = id, AuthenticationType = "SQL", ServerName = "localhost", PortNumber = port, DatabaseName = UserDb, Username = "talsatix", Userpassword = "talsatix" });
            return id;
        }

        /// <summary>
        /// The flat-file save returns the header Id and, in Message, the file connection's id as
        /// text. For example, Message "42" gives FileConnectionId 42; a non-numeric Message makes
        /// int.Parse throw FormatException.
        /// </summary>
        private (int Id, int FileConnectionId) SaveFlatConnection()
        {
            var saved = _api.Post("Etl/Connection/ConnectionFlatFile/save", new { SourceID = SaveSource("FlatFile"), ConnectionName = NewName("Flat"), SourceDatabase = "FlatFile", Status = "Authentication-Pass" });
            return ((int)saved["Id"], int.Parse((string)saved["Message"]));
        }

        /// <summary>
        /// SingleOrDefault yields null once the connection is gone, which the deletion tests
        /// assert.
        /// </summary>
        private JToken ConnectionRow(int id) => _api.Get("Etl/Connection/ConnectionTable").SingleOrDefault(c => (int)c["ConnectionId"] == id);

        [Fact]
        public void SourcesAreSavedListedUpdatedRenamedAndDeleted()
        {
            var name = NewName("Src");
            Assert.True((bool)_api.Post("Etl/Source/save", new { sourceName = name, Environment = "Dev", DatabaseDetails = "MySQL" })["IsValid"]);
            // A second save with the same name is refused by name alone, even though every other
            // field is missing.
            Assert.Equal("Source name already exist", (string)_api.Post("Etl/Source/save", new { sourceName = name })["Message"]);
            var id = (int)_api.Get("Etl/Source/getAllSource").Single(s => (string)s["sourceName"] == name)["SourceId"];
            Assert.True((bool)_api.Post("Etl/Source/update", new { SourceId = id, sourceName = name, Environment = "QA", DatabaseDetails = "Postgre" })["IsValid"]);
            // Renaming goes through its own route. The edit read below checks both this rename and
            // the earlier type change.
            Assert.True((bool)_api.Post("Etl/Source/updateDataSourceName", new { SourceId = id, sourceName = name + "b", Environment = "QA", DatabaseDetails = "Postgre" })["IsValid"]);
            var edit = _api.Post("Etl/Source/edit/" + id).Single();
            Assert.Equal((name + "b", "Postgre"), ((string)edit["sourceName"], (string)edit["DatabaseDetails"]));
            Assert.Equal("Deleted Successfully", (string)_api.Post("Etl/Source/delete", new[] { id })["Message"]);
            // A deleted source's edit route returns an empty array rather than an error.
            Assert.Empty(_api.Post("Etl/Source/edit/" + id));
            Assert.Contains(_api.Get("Etl/Source/getalldbtype"), t => (string)t["value"] == "Postgre");
        }

        [Fact]
        public void SeveralSourcesAreDeletedAtOnce()
        {
            var ids = new[] { SaveSource("MySQL"), SaveSource("MySQL") };
            // The delete route takes an array of ids, so one call removes both sources.
            Assert.Equal("Deleted Successfully", (string)_api.Post("Etl/Source/delete", ids)["Message"]);
            Assert.All(ids, id => Assert.Empty(_api.Post("Etl/Source/edit/" + id)));
        }

        [Fact]
        public void DatabaseConnectionIsSavedTestedAndReadBack()
        {
            var id = SaveDbConnection("MySQL", 3306);
            // ConnectionId 0 names no connection, so the form save reports IsValid false.
            Assert.False((bool)_api.Post("Etl/Connection/connectionDetail_sqlForm/save", new { ConnectionId = 0 })["IsValid"]);
            var form = _api.Get("Etl/Connection/getDatabaseFormsData/" + id).Single();
            Assert.Equal((UserDb, "talsatix"), ((string)form["DatabaseName"], (string)form["Userpassword"]));
            // The form read back is posted unchanged to the test route. The message is passed as
            // the assert text, so a failure shows the server's reason.
            var test = _api.Post("Etl/Connection/testConnection/test", form);
            Assert.True((bool)test["IsValid"], (string)test["Message"]);
            // The same JObject is edited in place and reused as the update body, so every other
            // field keeps what the server returned.
            form["Status"] = "Authentication-Pass";
            Assert.True((bool)_api.Post("Etl/Connection/updateTestConnection/update", form)["IsValid"]);
            Assert.Equal("Authentication-Pass", (string)_api.Get("Etl/Connection/databaseConnectionDetail/" + id).Single()["Status"]);
            // The rename goes through the SQL update route, and ConnectionRow reads the new name
            // from the shared connection table.
            form["ConnectionName"] = (string)form["ConnectionName"] + "b";
            Assert.True((bool)_api.Post("Etl/Connection/ConnectionSQL/update", form)["IsValid"]);
            Assert.Equal((string)form["ConnectionName"], (string)ConnectionRow(id)["ConnectionName"]);
        }

        [Fact]
        public void FlatFileConnectionKeepsItsLayoutFilesAndColumns()
        {
            var (id, fileConnectionId) = SaveFlatConnection();
            Assert.True((bool)_api.Post("Etl/Connection/connectionDetail_flatDelimitedForm/save", new { ConnectionId = id, FileType = "Delimited", DataDelimiter = "," })["IsValid"]);
            // Columns here are plain names. The next file instead gives name:range:alignment
            // triples and names itself by TableName rather than FilesName.
            _api.Post("Etl/Connection/FlatFileTableData/save", new { ConnectionId = fileConnectionId, Path = "/data", FilesName = "customer.csv", columnName = "id,name" });
            _api.Post("Etl/Connection/FlatFileTableData/save", new { ConnectionId = fileConnectionId, Path = "/data", TableName = "orders.txt", columnName = "order_id:1-4:L,amount:5-9:R" });
            // A file whose own id differs from its file connection's id shows an update that moves it.
            var fileId = _api.Get("Etl/Connection/getColumnDetailData/" + fileConnectionId).Select(f => (int)f["fileConnectionDetailId"]).Last(f => f != fileConnectionId);
            // fileId is the file picked above. Its columns are read by its own id, not by the file
            // connection's.
            var columns = _api.Get("Etl/Connection/getColumnDetailDataInformation/" + fileId);
            // The triple "order_id:1-4:L" is stored with its range split out as "1-4".
            Assert.Equal("1-4", (string)columns.Single(c => (string)c["columnName"] == "order_id")["columnRange"]);
            // updateFlatFile takes the file's own id as ConnectionId, and changes path, file name
            // and one column (picked by fileColumnId) in one call.
            Assert.True((bool)_api.Post("Etl/Connection/ConnectionFlatFile/updateFlatFile", new { ConnectionId = fileId, Path = "/data/in", FilesName = "sales.txt", updatedColumnId = (int)columns[0]["fileColumnId"], updatedColumnName = "sale_id", columnRange = "1-5", alignment = "L" })["IsValid"]);
            Assert.Contains(_api.Get("Etl/Connection/getColumnDetailData/" + fileConnectionId), f => (string)f["TableName"] == "sales.txt");
            Assert.Contains(_api.Get("Etl/Connection/getColumnDetailDataInformation/" + fileId), c => (string)c["columnName"] == "sale_id");
            // The delimiter is kept on the connection's form data, read by the header id.
            Assert.Equal(",", (string)_api.Get("Etl/Connection/getFileFormsData/" + id).Single()["DataDelimiter"]);
            Assert.True((bool)_api.Post("Etl/Connection/deleteFlatFile/" + fileId)["IsValid"]);
            Assert.DoesNotContain(_api.Get("Etl/Connection/getColumnDetailData/" + fileConnectionId), f => (int)f["fileConnectionDetailId"] == fileId);
        }

        [Fact]
        public void FoldersHereAreBrowsedAndAnFtpServerThatDoesNotAnswerGivesNoFiles()
        {
            // The Guid in the folder name keeps runs from sharing a temp folder.
            var root = Path.Combine(Path.GetTempPath(), NewName("etl"));
            Directory.CreateDirectory(Path.Combine(root, "in"));
            File.WriteAllText(Path.Combine(root, "a.csv"), "x");
            File.WriteAllText(Path.Combine(root, "in", "b.csv"), "x");
            // getFileChange lists only subfolders of the location, so the file a.csv does not
            // appear.
            Assert.Equal(new[] { "in" }, _api.Post("Etl/Connection/getFileChange", new { fileServerLocation = root }).ToObject<string[]>());
            // getFileChangeData lists files in subfolders as well, with forward-slash paths
            // relative to the location.
            Assert.Equal(new[] { "a.csv", "in/b.csv" }, _api.Post("Etl/Connection/getFileChangeData", new { fileServerLocation = root }).ToObject<string[]>());
            // Nothing listens on port 1, so the FTP listing comes back empty instead of failing
            // the request.
            Assert.Empty(_api.Post("Etl/Connection/getFileServerFile", new { fileServerLocation = "ftp://127.0.0.1:1/" }));
            Directory.Delete(root, true);
        }

        [Fact]
        public void ConnectionsAreListedCountedRenamedAndDeleted()
        {
            var id = SaveDbConnection("Postgre", 5432);
            // The collection attribute keeps these tests from running in parallel, so the count
            // route's single row can be matched to the connection just saved.
            Assert.Equal(id, (int)_api.Get("Etl/Connection/count").Single()["ConnectionId"]);
            var name = (string)ConnectionRow(id)["ConnectionName"] + "b";
            // The generic update needs the SourceId as well, so it is read from the current row.
            Assert.True((bool)_api.Post("Etl/Connection/update", new { ConnectionId = id, ConnectionName = name, SourceId = (int)ConnectionRow(id)["SourceId"] })["IsValid"]);
            Assert.Equal(name, (string)ConnectionRow(id)["ConnectionName"]);
            // An empty reply means nothing blocked the delete. The in-use test below gets case
            // names back instead.
            Assert.Empty(_api.Post("Etl/Connection/delete", new[] { id }));
            Assert.Null(ConnectionRow(id));
        }

        [Fact]
        public void ColumnMetadataOfTheUsersTablesComesWithTheirKeys()
        {
            // Only the password varies between the good and the bad call.
            object Meta(string password) => new { DataBaseType = "MySQL", ServerName = "localhost", PortNumber = 3306, DatabaseName = UserDb, Username = "talsatix", Userpassword = password };
            var columns = _api.Post("Etl/Connection/metaDataConnection/meta", Meta("talsatix")).ToObject<string[]>();
            // Each column comes back as one formatted string. A primary-key column carries
            // CONSTRAINTS "PRIMARY".
            Assert.Contains(columns, c => c.Contains("TABLE_NAME : \"customer\", COLUMN_NAME : \"id\", CONSTRAINTS : \"PRIMARY\""));
            // View columns are listed too, with no constraint.
            Assert.Contains(columns, c => c.Contains("TABLE_NAME : \"v_customer\", COLUMN_NAME : \"name\""));
            // Bad credentials give a one-element array holding "Invalid" instead of an HTTP error.
            Assert.Equal(new[] { "Invalid" }, _api.Post("Etl/Connection/metaDataConnection/meta", Meta("wrong")).ToObject<string[]>());
        }

        [Fact]
        public void PickListsOfferTheSavedSourcesConnectionsFilesAndColumns()
        {
            // The connection is saved already passed, and its source is then looked up by the
            // pick-list routes.
            var id = SaveDbConnection("MySQL", 3306, "Authentication-Pass");
            var sourceId = (int)ConnectionRow(id)["SourceId"];
            // The route name is spelled as the API defines it.
            Assert.Contains(_api.Get("Etl/appData/getSourceOfScehma"), s => (int)s["SourceId"] == sourceId);
            Assert.Equal(id, (int)_api.Get("Etl/appData/getsourceOfSchemaChange/" + sourceId).Single()["ConnectionId"]);
            Assert.Equal((string)ConnectionRow(id)["ConnectionName"], (string)_api.Get("Etl/appData/getConnectionName/" + id).Single()["ConnectionName"]);
            var (flatId, fileConnectionId) = SaveFlatConnection();
            _api.Post("Etl/Connection/FlatFileTableData/save", new { ConnectionId = fileConnectionId, Path = "/data", FilesName = "orders.csv", columnName = "order_id,amount" });
            // GetfileStructure maps the flat connection's header id to its file connection id.
            Assert.Equal(fileConnectionId, (int)_api.Get("Etl/appData/GetfileStructure/" + flatId).Single()["fileConnectionId"]);
            var file = _api.Get("Etl/appData/getFileTable/" + fileConnectionId).Single();
            // Column names come back in the order of the saved comma list.
            Assert.Equal(new[] { "order_id", "amount" }, _api.Get("Etl/appData/getColumnNameForFlatFile/" + (int)file["Id"]).Select(c => (string)c["ColumnNames"]));
        }

        [Fact]
        public void ADatabaseIsBrowsedWithTheCredentialsInTheUrl()
        {
            // The route carries kind, host, port, database and user as path segments, with the
            // password in the next segment. The "x" segments fill places these checks do not use.
            var server = $"Postgre/localhost/5432/{UserDb}/talsatix";
            // Tables are named with their schema, as in "public.orders".
            Assert.Contains(_api.Get($"Etl/appData/getDataBaseTable/SQL/{server}/talsatix/source/x/x/x/x/public/x").ToObject<string[]>(), t => t.Contains("\"public.orders\""));
            Assert.Contains(_api.Get($"Etl/appData/getDataTable/SQL/orders/{server}/talsatix/x/x/x/x/public/x").ToObject<string[]>(),
                c => c.Contains("COLUMN_NAME : \"customer_id\", CONSTRAINTS : \"orders_customer_id_fkey\""));
            // A wrong password makes the first element the string "Error".
            Assert.Equal("Error", (string)_api.Get($"Etl/appData/getDataBaseTable/SQL/{server}/wrong/source/x/x/x/x/public/x")[0]);
        }

        [Fact]
        public void ASourceOrConnectionStillInUseIsNotDeleted()
        {
            var id = SaveDbConnection("MySQL", 3306);
            var row = ConnectionRow(id);
            var caseName = NewName("TC");
            // Two rows are written straight into the application database: a mapping, and a data
            // validation row using the connection as SourceConnectionId. LAST_INSERT_ID() ties the
            // second row to the mapping's new id.
            ApiFixture.Execute($"INSERT INTO etl_mappingfiledetail (ValidationType, ProjectId, IsActive, IsDeleted, CreatedDate, CaseName) VALUES ('Data', 1, 1, 0, NOW(), '{caseName}');" +
                $"INSERT INTO etl_datavalidationdetail (MappingId, SourceDataSourceId, TargetDataSourceId, SourceConnectionId, TargetConnectionId, CaseSensitive, IsSelected, IsDeleted, CreatedDate) VALUES (LAST_INSERT_ID(), 0, 0, {id}, 0, 0, 0, 0, NOW())",
                ConfigurationManager.AppSettings["DatabaseName"]);
            // A connection still in use is not deleted. The reply lists the names of the cases
            // that use it.
            Assert.Equal(new[] { caseName }, _api.Post("Etl/Connection/delete", new[] { id }).ToObject<string[]>());
            // The form data flags the connection as used.
            Assert.True((bool)_api.Get("Etl/Connection/getDatabaseFormsData/" + id).Single()["ConnectionExist"]);
            var source = _api.Post("Etl/Source/delete", new[] { (int)row["SourceId"] });
            // The source cannot be deleted either, and the message names the connection that holds
            // it.
            Assert.Equal((false, (string)row["ConnectionName"]), ((bool)source["IsValid"], (string)source["Message"]));
            Assert.NotNull(ConnectionRow(id));
        }

        [Theory]
        [InlineData("MySQL", 3306, "Access denied")]
        [InlineData("Postgre", 5432, "password authentication failed")]
        public void AWrongPasswordFailsTheConnectionTest(string kind, int port, string message)
        {
            // Each row pairs a database kind with its port and with a fragment of that server's
            // own refusal text, which the route passes through in Message.
            var result = _api.Post("Etl/Connection/testConnection/test", new { DataBaseType = kind, ServerName = "localhost", PortNumber = port, DatabaseName = UserDb, Username = "talsatix", Userpassword = "wrong" });
            Assert.False((bool)result["IsValid"]);
            Assert.Contains(message, (string)result["Message"]);
        }

        [Theory]
        [InlineData("Oracle")]
        [InlineData("IBMDB2")]
        public void AKindWithNoServerHereFailsTheTestCleanly(string kind)
        {
            var result = _api.Post("Etl/Connection/testConnection/test", new { DataBaseType = kind, ServerName = "127.0.0.1", PortNumber = 1, DatabaseName = "x", Username = "u", Userpassword = "p" });
            Assert.False((bool)result["IsValid"]);
        }
    }
}
