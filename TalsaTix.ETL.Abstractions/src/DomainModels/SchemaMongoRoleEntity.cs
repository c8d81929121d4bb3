/*
 * Holds one role record with its schema identifiers. roles, inheritedRoles, priviledges and
 * inheritedPriviledges are each a single string, so list-like values must be flattened to text
 * before they are assigned.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaMongoRoleEntity : MessageInfo
    {
        public int id { get; set; }
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public string db { get; set; }
        /// <summary>
        /// isBuiltIn is stored as text, not as a bool.
        /// </summary>
        public string isBuiltIn { get; set; }
        public string roles { get; set; }
        public string inheritedRoles { get; set; }
        public string priviledges { get; set; }
        public string inheritedPriviledges { get; set; }
        public string IsSelected { get; set; }
    }
}
