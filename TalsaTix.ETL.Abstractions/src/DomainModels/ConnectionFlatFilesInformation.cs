/*
 * Stores the layout of a file-based connection: row and data delimiters, column names and count,
 * per-column details, and optional header and trailer rules under the H_ and T_ prefixes. Most
 * names match ConnectionAllFormDataInformation, so values can be copied name for name.
 * ColumnCount, ColumnWidthRange and ColumnPath exist only here.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class ConnectionFlatFilesInformation 
    {
        public int Id { get; set; }
        public int ConnectionId { get; set; }
        public string RowDelimiter { get; set; }
        public string FileType { get; set; }
        public string TableName { get; set; }
        public string ColumnNames { get; set; }
        /// <summary>
        /// ColumnCount is stored apart from ColumnNames, and nothing keeps the two in agreement.
        /// </summary>
        public int ColumnCount { get; set; }
        public string DataDelimiter { get; set; }
        public bool FileValidation { get; set; }
        public string ColumnInformation { get; set; } // for flat and csv
        public bool HeaderDetails { get; set; }
        public bool TrailerDetails { get; set; }
        public string H_Marker { get; set; }
        public string H_Delimiter { get; set; }
        public string H_RowCount { get; set; }
        public string H_InfoRow { get; set; }
        public string H_FileSequencePosition { get; set; }
        public string H_RecordCountPosition { get; set; }
        public string T_Marker { get; set; }
        public string T_Delimiter { get; set; }
        public string T_RowCount { get; set; }
        public string T_InfoRow { get; set; }
        public string T_FileSequencePosition { get; set; }
        public string T_RecordCountPosition { get; set; }
        /// <summary>
        /// ColumnWidthRange is a single string, so any per-column ranges inside it must be split by
        /// the reader.
        /// </summary>
        public string ColumnWidthRange { get; set; }
        public string DataNode { get; set; }
        public string ColumnPath { get; set; }      // for xml and json
        public bool IsDeleted { get; set; }

    }

}
