/*
 * Minimal record tying a flat-file table name to its path and a file count.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionFlatFileTableData
    {
        public int Id  { get; set; }
        public string Path { get; set; }  
        public int FileCount { get; set; }   
        public string TableName { get; set; }    
    }
}
