/*
 * Database connection settings together with identity fields, covering name, source id, server,
 * port, database, credentials, and warehouse options such as role, schema, account and warehouse.
 * Id and ConnectionId are separate ints with no link between them.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionInformation
    {
        public int Id { get; set; }
        public string ConnectionName { get; set; }
        public int SourceID { get; set; }
        public int ConnectionId { get; set; }
        public string SourceDatabase { get; set; }
        public string DataBaseType { get; set; }
        public string Status { get; set; }
        public string AuthenticationType { get; set; }
        public string ServerName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceId { get; set; }
        /// <summary>
        /// PortNumber is a non-nullable int, so it reads 0 when unset.
        /// </summary>
        public int PortNumber { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Userpassword { get; set; }
        public string Role { get; set; }
        public string DBSchema { get; set; }
        public string AccountName { get; set; }
        public string Warehouse { get; set; }
    }
}
