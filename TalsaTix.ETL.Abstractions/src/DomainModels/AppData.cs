/*
 * Carries one connection's details, covering database server settings and file-source settings,
 * plus the Id, Message and IsValid fields inherited from MessageInfo. Every member is a plain
 * auto-property, so unset strings stay null and unset ints read 0.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class AppData:MessageInfo
    {
        public int MappingId { get; set; }
        public int SourceId { get; set; }
        public int ConnectionId { get; set; }
        public int PortNumber { get; set; }
        public string ConnectionName { get; set; }
        public string DataBaseType { get; set; }
        public string TableName { get; set; }
        public string Path { get; set; }
        public string FileType { get; set; }
        public string SourceName { get; set; }
        public string AuthenticationType { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string fileServer { get; set; }
        public string sharedLocation { get; set; }
        public string Userpassword { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// connectionType and connType are two separate properties, and setting one does not change
        /// the other.
        /// </summary>
        public string connectionType { get; set; }
        public string connType { get; set; }
    }
}
