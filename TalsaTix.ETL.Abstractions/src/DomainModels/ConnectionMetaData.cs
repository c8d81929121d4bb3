/*
 * Server-side subset of ConnectionInformation, from DataBaseType to Userpassword, matching those
 * properties by name and type but leaving out names, ids and warehouse options.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionMetaData
    {
        public string DataBaseType { get; set; }
        public string Status { get; set; }
        public string AuthenticationType { get; set; }
        public string ServerName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceId { get; set; }
        public int PortNumber { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Userpassword { get; set; }
    }
}
