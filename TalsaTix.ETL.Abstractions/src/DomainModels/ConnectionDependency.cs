/*
 * Result message that reports connection names and the ids of file, schema, data source and data
 * target connections as string arrays, plus the inherited Message and IsValid.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionDependency:MessageInfo
    {
        public string[] ConnectionName { get; set; }
        public string[] FileConnectionId { get; set; }
        public string[] SchemaConnectionId { get; set; }
        public string[] DataSourceConnectionId { get; set; }
        public string[] DataTargetConnectionId { get; set; }
    }
}
