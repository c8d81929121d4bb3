/*
 * Holds one privilege row that pairs GRANTOR, GRANTEE and the table or column it refers to with
 * the *_PRIV columns, and stores every value as text.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using System;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaPriviledgeEntity : MessageInfo
    {
        public int id { get; set; }
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public String GRANTOR { get; set; }
        public String GRANTEE { get; set; }
        public String TABLE_CATALOG { get; set; }
        public String TABLE_SCHEMA { get; set; }
        public String TABLE_NAME { get; set; }
        public string IsSelected { get; set; }

        public string PRIVILEGE_TYPE { get; set; }
        public string IS_GRANTABLE { get; set; }
        /// <summary>
        /// The *_PRIV and IS_GRANTABLE values keep whatever text the caller supplies, because the
        /// class neither checks nor normalises them.
        /// </summary>
        public string SELECT_PRIV { get; set; }
        public string INSERT_PRIV { get; set; }
        public string DELETE_PRIV { get; set; }
        public string UPDATE_PRIV { get; set; }
        public string REFERENCES_PRIV { get; set; }
        public string ALTER_PRIV { get; set; }
        public string INDEX_PRIV { get; set; }
        public string OWNER { get; set; }
        public String COLUMN_NAME { get; set; }
    }
}
