/*
 * Reads a connection's stored settings, decrypts the password, and turns the settings into JSON or
 * a connection string for a specific database kind. GetConnectionInformation joins live
 * connections whose status is "Authentication-Pass" to their live database-connection rows by id.
 * It then replaces each encrypted password with plain text. GetConnectionData serializes the first
 * joined row. GetConnectionString formats the settings of a dynamic object whose member names
 * match that row's, choosing a layout by DataBaseType.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;


namespace TalsaTix.ETL.Core
{
    public class CommonServices : ICommon
    {
        /// <summary>
        /// Used only by GetConnectionData; GetConnectionInformation decrypts with whichever service
        /// its caller passes.
        /// </summary>
        private readonly IEncryptionService _encryptionService;

        public CommonServices(IEncryptionService encryptionService)
        {
            _encryptionService = encryptionService;
        }

        /// <summary>
        /// Both queries filter on the same id, so the join gives one result per live
        /// database-connection row. It gives none if the connection is deleted or not
        /// "Authentication-Pass", and several if more than one live row shares the id.
        /// </summary>
        public List<ConnectionAllFormDataInformation> GetConnectionInformation(int connectionId, IUnitOfWork unitOfWork, ILogger logger, IEncryptionService encryptionService)
        {
            var etl_connection = unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x=> x.ConnectionId == connectionId && x.IsDeleted == false && x.Status == "Authentication-Pass");
            var etl_databaseconnection = unitOfWork.GetRepository<ETL_databaseconnection>().Queryable().Where(x => x.ConnectionId== connectionId && x.IsDeleted == false);
            // Runs at ToList. DataBaseType comes from the connection row's DataSource, and every
            // other setting comes from the database-connection row.
            var connectionData = etl_connection
                                .Join(etl_databaseconnection,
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
                                        AccountName = p.AccountName,
                                        Warehouse = p.Warehouse,
                                        Role =  p.Role,
                                        DBSchema = p.DBSchema,
                                    })
                                    .ToList();
            // The returned objects carry plain-text passwords, and blank ones become null. The
            // debug line is logged once per row.
            connectionData.ForEach(user =>
            {
                user.Userpassword = PasswordDecrypt(user.Userpassword, encryptionService);
                logger.Debug("AppDataService.PasswordDecrypt method called.");
            });

            return connectionData;
        }
        /// <summary>
        /// Its callers get no encryption service to pass, so the one given to this class decrypts
        /// the password. An id with no live "Authentication-Pass" connection gives empty form
        /// data, whose DataBaseType matches no database kind.
        /// </summary>
        public string GetConnectionData(int connectionId, IUnitOfWork unitOfWork, ILogger logger)
        {
            var connectionInformation = GetConnectionInformation(connectionId, unitOfWork, logger, _encryptionService).FirstOrDefault()
                                        ?? new ConnectionAllFormDataInformation();
            // The row is serialized to JSON and stored as a string inside ConnectionData, which is
            // serialized again, so callers must parse twice to reach the settings.
            var connectionData = new ConnectionData
            {
                ServiceInformationJson = JsonConvert.SerializeObject(connectionInformation)
            };
            return JsonConvert.SerializeObject(connectionData);
        }
        /// <summary>
        /// DataBaseType is matched exactly and case-sensitively, so "sqlserver", a null value or
        /// any kind not listed falls through and returns an empty string.
        /// </summary>
        public string GetConnectionString(dynamic dataValue)
        {
            string connectionString = string.Empty;
            switch (dataValue.DataBaseType)
            {
                case "SQLServer":                  
                    // Only "windows", in any letter case, takes the Trusted_Connection form. Any
                    // other value uses the plain login form, and a null AuthenticationType fails
                    // at runtime on ToLower.
                    if (dataValue.AuthenticationType.ToLower() == "windows")
                    {
                        // Server and port are joined with a comma; for example "db1" and 1433 give
                        // "data source =db1,1433;...".
                        connectionString = string.Format("data source ={0},{1};Database ={2};User ID ={3};Password = {4};Trusted_Connection=True;", dataValue.ServerName, dataValue.PortNumber, 
                            dataValue.DatabaseName, dataValue.Username, dataValue.Userpassword);
                    }                    
                    else
                    {
                        connectionString = string.Format("Data Source ={0},{1};Database ={2};User ID = {3};Password = {4}", dataValue.ServerName, dataValue.PortNumber,
                            dataValue.DatabaseName, dataValue.Username, dataValue.Userpassword);
                    }
                    break;
                case "Oracle":
                    // Host and port go into a TCP address descriptor, and CONNECT_DATA carries
                    // both ServiceName and ServiceId; the two literals form one format string with
                    // six slots.
                    connectionString = string.Format("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVICE_NAME ={2})(SID={3})));" +
                                                            "User ID={4};Password={5}", dataValue.ServerName, dataValue.PortNumber, dataValue.ServiceName, dataValue.ServiceId,
                        dataValue.Username, dataValue.Userpassword);
                    break;
                case "MySQL":
                    connectionString = string.Format("server={0};port={1};database={2};uid={3};password={4};", dataValue.ServerName, dataValue.PortNumber, dataValue.DatabaseName, 
                        dataValue.Username, dataValue.Userpassword);
                    break;
                case "SnowflakeDB":
                    // Snowflake is addressed by AccountName, with Role and DBSchema added; server
                    // and port are not used.
                    connectionString= string.Format("account={0};user={1};password={2};ROLE={3};db={4};schema={5}", dataValue.AccountName, dataValue.Username, dataValue.Userpassword, 
                        dataValue.Role, dataValue.DatabaseName, dataValue.DBSchema);
                    break;
                case "Postgre":
                    connectionString= string.Format("Host={0};Port={1};Username={2};Password={3};Database={4}",dataValue.ServerName, dataValue.PortNumber, dataValue.Username, dataValue.Userpassword, dataValue.DatabaseName);
                    break;
                case "IBMDB2":
                    // DatabaseName becomes the Data Source, and Location is server and port joined
                    // by a colon, e.g. "db2host:50000".
                    connectionString = string.Format("Data Source={0};User ID={1};PWD={2};Location={3}:{4}",dataValue.DatabaseName, dataValue.Username, dataValue.Userpassword, 
                        dataValue.ServerName, dataValue.PortNumber);
                    break;
                case "MongoDB":
                    // Only host and port are used; no credentials or database name go into the
                    // string.
                    connectionString = string.Format("mongodb://{0}:{1}", dataValue.ServerName, dataValue.PortNumber);
                    break;
            }

            return connectionString;
        }
        private string PasswordDecrypt(string password, IEncryptionService encryptionService)
        {
            // A null, empty or whitespace-only password returns null without calling the
            // encryption service.
            if (string.IsNullOrWhiteSpace(password))
            {
                return null;
            }

            return encryptionService.DecryptText(password);
        }       
    }
}
