/*
 * Builds the per-connection data for a single connection id: it reads the connection row, which
 * must not be deleted and must have status "Authentication-Pass", inner-joins it with its
 * non-deleted database connection rows, and decrypts each stored password. ConnectionDataLoader
 * then fetches table data per database type into termsList. ConnectionTestContext instead tests
 * each joined connection and keeps the ids that pass. Both helpers rely on the caller setting
 * Owner and a non-null termsList before the load method runs, and both collect results in that
 * list.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using MongoDB.Bson;
using MongoDB.Driver;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService: IAppData
    {
        private sealed partial class ConnectionDataLoader
        {
            /// <summary>
            /// Must be assigned before any call; supplies the unit of work, PasswordDecrypt and the
            /// per-database table fetchers.
            /// </summary>
            public AppDataService Owner;
            /// <summary>
            /// Holds only the array from the most recent fetch; each matched case overwrites it.
            /// </summary>
            public string[] rowName;
            /// <summary>
            /// Receives one array per joined record whose type is recognised, in the order the join
            /// returned them; it is never cleared here, so repeated loads append.
            /// </summary>
            public List<string[]> termsList;

            internal void LoadAllFormData(long id)
            {
                // Inner join, so a connection without a matching database row yields nothing, and
                // several matching rows yield several records; ToList materialises the projected
                // objects, so later changes touch only those objects.
                var userAddData = Owner._unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x=>x.ConnectionId == id && !x.IsDeleted && x.Status == "Authentication-Pass")
                 .Join(
                 Owner._unitOfWork.GetRepository<ETL_databaseconnection>().Queryable().Where(x=>x.ConnectionId==id && !x.IsDeleted),
                 c => c.ConnectionId,
                 p => p.ConnectionId,
                 (c, p) => new ConnectionAllFormDataInformation
                 {
                     ConnectionId = c.ConnectionId,
                     AuthenticationType = p.AuthenticationType,
                     DataBaseType = c.DataSource,
                      DatabaseName = p.DatabaseName,
                     ServiceId=p.ServiceId,
                     ServiceName=p.ServiceName,
                     ServerName = p.ServerName,
                     PortNumber = p.PortNumber,
                     Username = p.Username,
                     Userpassword = p.Userpassword,
                     AccountName = p.AccountName,
                     Warehouse = p.Warehouse,
                     Role = p.Role,
                     DBSchema = p.DBSchema,
                 }).ToList();
                // Every password is decrypted before any table fetch starts, because the fetchers
                // receive the whole record including Userpassword.
                userAddData.ForEach(DecryptUserPassword);

                userAddData.ForEach(LoadDatabaseTables);
            }

            internal void DecryptUserPassword(ConnectionAllFormDataInformation user)
            {
                user.Userpassword=Owner.PasswordDecrypt(user.Userpassword);
            }

            internal void LoadDatabaseTables(ConnectionAllFormDataInformation dataBaseData)
            {
                // A null ServiceId or ServiceName is replaced by the literal text "null", not left
                // as a null reference, before the record reaches a fetcher.
                dataBaseData.ServiceId = dataBaseData.ServiceId == null ? "null" : dataBaseData.ServiceId;
                dataBaseData.ServiceName = dataBaseData.ServiceName == null ? "null" : dataBaseData.ServiceName;

                // A type matching no case adds nothing to termsList and leaves rowName as it was.
                switch (dataBaseData.DataBaseType)
                {
                    case "MySQL":
                         rowName = Owner.GetMySQLDataBaseTableData(dataBaseData);
                         termsList.Add(rowName);
                         break;
                    case "Oracle":
                         rowName = Owner.GetOracleDataBaseTableData(dataBaseData);
                         termsList.Add(rowName);
                         break;
                    case "SQLServer":
                         rowName = Owner.GetSQLServerDataBaseTableData(dataBaseData);
                         termsList.Add(rowName);

                        break;
                    case "Postgre":
                         rowName = Owner.GetPostgreDataBaseTableData(dataBaseData);
                         termsList.Add(rowName);

                        break;
                    case "IBMDB2":
                         rowName = Owner.GetIBMDB2DataBaseTableData(dataBaseData);
                         termsList.Add(rowName);
                        break;
                    // The Snowflake fetcher is called by its existing method name.
                    case "SnowflakeDB":
                        rowName = Owner.GetSnoflakeServerDataBaseTableData(dataBaseData);
                         termsList.Add(rowName);

                        break;
                        case "MongoDB":
                        rowName = Owner.GetMongoDataBaseTableData(dataBaseData);
                        termsList.Add(rowName);
                        
                        break;
                }
            }
        }

        /// <summary>
        /// Tests each stored connection for one id and records which ones currently succeed; Owner
        /// and termsList must be set before LoadValidConnections runs.
        /// </summary>
        private sealed class ConnectionTestContext
        {
            public AppDataService Owner;
            /// <summary>
            /// Keeps only the result of the last tested connection.
            /// </summary>
            public MessageInfo messageInfo;
            /// <summary>
            /// Collects the ConnectionId of every record whose test returned IsValid; failures are
            /// not recorded.
            /// </summary>
            public List<int> termsList;

            internal void LoadValidConnections(long id)
            {
                var connectionResult = Owner._unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.ConnectionId == id && !x.IsDeleted && x.Status == "Authentication-Pass");
                var databaseconnectionResult = Owner._unitOfWork.GetRepository<ETL_databaseconnection>().Queryable().Where(x => x.ConnectionId == id && !x.IsDeleted);

                // Unlike the table loader, this projection leaves AccountName, Warehouse, Role and
                // DBSchema at their defaults.
                var userAddData = connectionResult
                 .Join(
                 databaseconnectionResult,
                 c => c.ConnectionId,
                 p => p.ConnectionId,
                 (c, p) => new ConnectionAllFormDataInformation
                 {
                     ConnectionId = c.ConnectionId,
                     AuthenticationType = p.AuthenticationType,
                     DataBaseType = c.DataSource,
                      DatabaseName = p.DatabaseName,
                      ServiceId = p.ServiceId,
                     ServiceName = p.ServiceName,
                     ServerName = p.ServerName,
                     PortNumber = p.PortNumber,
                     Username = p.Username,
                     Userpassword = p.Userpassword,
                 }).ToList();

                userAddData.ForEach(DecryptUserPassword);
                // Testing follows decryption of all records, so each test sees the plain password.
                userAddData.ForEach(CheckConnection);
            }

            internal void DecryptUserPassword(ConnectionAllFormDataInformation user)
            {
                user.Userpassword = Owner.PasswordDecrypt(user.Userpassword);
            }

            internal void CheckConnection(ConnectionAllFormDataInformation dataBase)
            {
                messageInfo = Owner.TestConnectionDatabase(dataBase);
                // Records whose test is not valid are skipped; only messageInfo reflects them
                // until the next record is tested.
                if(messageInfo.IsValid)
                {
                    termsList.Add(dataBase.ConnectionId);
                }
            }
        }
    }
}
