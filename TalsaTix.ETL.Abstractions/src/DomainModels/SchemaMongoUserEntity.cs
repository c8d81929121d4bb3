/*
 * Holds one user record with its schema identifiers and the members inherited from MessageInfo,
 * and unlike the sibling entities it has no TableName.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaMongoUserEntity : MessageInfo
    {
        public int id { get; set; }
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }

        /// <summary>
        /// _id and userId are independent strings, so setting one does not fill the other.
        /// </summary>
        public string _id { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
        public string roles { get; set; }
        public string mechanism { get; set; }
        public string db { get; set; }
        public string IsSelected { get; set; }
    }
}
