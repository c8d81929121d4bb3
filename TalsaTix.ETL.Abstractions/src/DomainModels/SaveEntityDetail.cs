using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Model to hold the data needed to be saved in test_metadatas table.
    /// </summary>
    public class SaveEntityDetail : MessageInfo
    {
        /// <summary>
        /// Lower-case id is a separate property from the Id inherited from MessageInfo.
        /// </summary>
        public int id { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
    }
}
