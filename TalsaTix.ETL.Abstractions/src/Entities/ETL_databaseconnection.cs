/*
 * Entity holding the database-side settings of one ETL_connection. These are host, port, database
 * name, credentials, and the account, role, schema and warehouse fields, each bound to its column
 * by attribute.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_databaseconnection : BaseEntity
    {
        [Key]
        [Column("DatabaseConnectionId")]
        public int Id { get; set; }
        /// <summary>
        /// ForeignKey names the connection navigation below, so ConnectionId is the key that loads
        /// the parent ETL_connection.
        /// </summary>
        [ForeignKey("connection")]
        public int ConnectionId { get; set; }
        public virtual ETL_connection connection { get; set; }
        [Column("AuthenticationType")]
        public string AuthenticationType { get; set; }
        [Column("ServiceId")]
        public string ServiceId { get; set; }
        [Column("ServiceName")]
        public string ServiceName { get; set; }
        /// <summary>
        /// ServerName is stored in the HostName column.
        /// </summary>
        [Column("HostName")]
        public string ServerName { get; set; }
        [Column("PortNumber")]
        public int PortNumber { get; set; }
        [Column("DatabaseName")]
        public string DatabaseName { get; set; }
        [Column("Username")]
        public string Username { get; set; }
        [Column("Userpassword")]
        public string Userpassword { get; set; }
        [Column("Role")]
        public string Role { get; set; }
        [Column("AccountName")]
        public string AccountName { get; set; }
        [Column("DBSchema")]
        public string DBSchema { get; set; }
        [Column("Warehouse")]
        public string Warehouse { get; set; }
        /// <summary>
        /// No Column attribute, so IsDeleted maps by its property name.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
