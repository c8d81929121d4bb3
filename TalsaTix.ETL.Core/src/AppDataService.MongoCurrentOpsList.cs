/*
 * Runs the MongoDB currentOp command against the configured database and turns each reported
 * operation into a JSON-like text record. Each record pairs the operation's desc with the
 * connection settings from the form data. Any failure yields the single-element array {"Error"}.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Snowflake.Data.Client;
using Newtonsoft.Json;
using Npgsql;
using System.Net.NetworkInformation;
using System.Security.Policy;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        public string[] GetEntityMongoCurrentOps(ConnectionAllFormDataInformation dataValue)
        {
            _logger.Debug("AppDataService.GetEntityMongoCurrentOps method calling.");
            // Empty only until the command succeeds; the catch replaces it with
            // notSupportedVersion.
            string[] version = new string[0];
            string[] notSupportedVersion = { "Error" };
            string versions = string.Empty;
            DataTable dtInformation = new DataTable();
            List<string> operDblocksString = new List<string>();
            try
            {
                string connectionString = _commonService.GetConnectionString(dataValue);
                var dbClient = new MongoClient(connectionString);
                IMongoDatabase database = dbClient.GetDatabase(dataValue.DatabaseName);

                List<string> borwsConfig = new List<string>();

                var Command = new BsonDocument() { { "currentOp", 1 } };
                var fsinfo = database.RunCommand<BsonDocument>(Command);
                // Starts with five slots, so fewer than five operations leave trailing null
                // entries. For example, three operations give entries 0 to 2, with 3 and 4 null.
                version = new string[5];
                List<BsonValue> ops = fsinfo.Values.ToList();
                // Takes the first field of the reply document and iterates it dynamically, so each
                // element must support indexing by "desc".
                var opers = ops[0];
                dynamic opersv = BsonTypeMapper.MapToDotNetValue(opers);
                int i = 0;
                foreach (var ap in opersv)
                {
                    versions = "{ desc:" + QuoteOpValue(ap["desc"]) + ", Authentication :" + QuoteOpValue(dataValue.AuthenticationType) + ", Database :" + QuoteOpValue(dataValue.DatabaseName) + ", DatabaseType :" + QuoteOpValue(dataValue.DataBaseType) + ", PortNumber :" + QuoteOpValue(dataValue.PortNumber) + ", Username :" + QuoteOpValue(dataValue.Username) + ", ServerName :" + QuoteOpValue(dataValue.ServerName) + ", Userpassword :" + QuoteOpValue(dataValue.Userpassword) + ",AuthenticationType:" + QuoteOpValue(dataValue.AuthenticationType) + ",ServiceId:" + QuoteOpValue(dataValue.ServiceId) + ",ServiceName:" + QuoteOpValue(dataValue.ServiceName) + "}";
                    // Grows the array one slot at a time past the initial five. Seven operations
                    // resize it to 6, then to 7.
                    if (i >= version.Length)
                    {
                        Array.Resize(ref version, i + 1);
                    }
                    version[i] = versions.ToString();
                    i++;

                }

            }
            catch (Exception Ex)
            {
                version = notSupportedVersion;
            }
            _logger.Debug("AppDataService.GetEntityMongoCurrentOps method called.");
            return version;
        }

        /// <summary>
        /// Converts any value to text, where null becomes an empty string. It then returns it as a
        /// double-quoted JSON string literal with escaping, so commas or quotes in values stay
        /// inside the quotes.
        /// </summary>
        private static string QuoteOpValue(object value)
        {
            return JsonConvert.ToString(Convert.ToString(value));
        }
    }
}
