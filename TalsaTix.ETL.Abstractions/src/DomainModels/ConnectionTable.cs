/*
 * Row for a connection listing that combines connection identity, source type and status with file
 * details such as path, file names and count, file server and share location.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionTable : MessageInfo
    {
        public int ConnectionId { get; set; }
        public int FileConnectionDetailsId { get; set; }
        public int FileConnectionId { get; set; }
        public int SourceId { get; set; }
        public string SourceName { get; set; }
        public string sourcetypeDatabase { get; set; }
        public string SourceDatabase { get; set; }
        public string ConnectionName { get; set; }
        public string Status { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// This int Id hides the long Id inherited from MessageInfo, so code holding the object as
        /// MessageInfo reads the base value instead.
        /// </summary>
        public int Id { get; set; }
        public string Path { get; set; }
        public string FilesName { get; set; }
        public int FileCount { get; set; }
        public string FileServer { get; set; }
        public string ShareLocation { get; set; }
    }
}
