/*
 * Entity holding the file-side settings of one ETL_connection. These are file type, data and row
 * delimiters, the FileValidation, HeaderDetails and TrailerDetails flags, and two parallel groups
 * of settings prefixed H_ and T_. Every property is bound to its column by attribute, and
 * ETL_fileconnectiondetail points back here by FileConnectionId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_fileconnection : BaseEntity
    {
        [Key]
        [Column("FileConnectionId")]
        public int Id { get; set; }
        /// <summary>
        /// ForeignKey names the connection navigation, tying these settings to the ETL_connection
        /// row with this ConnectionId.
        /// </summary>
        [ForeignKey("connection")]
        public int ConnectionId { get; set; }
        public virtual ETL_connection connection { get; set; }
        [Column("FileType")]
        public string FileType { get; set; }
        [Column("DataDelimiter")]
        public string DataDelimiter { get; set; }
        [Column("FileValidation")]
        public bool FileValidation { get; set; }
        [Column("ColumnInformation")]
        public string ColumnInformation { get; set; }
        [Column("HeaderDetails")]
        public bool HeaderDetails { get; set; }
        [Column("TrailerDetails")]
        public bool TrailerDetails { get; set; }
        /// <summary>
        /// The H_ group and the T_ group carry the same six fields. Row counts and positions are
        /// strings, so any numeric use has to parse them.
        /// </summary>
        [Column("H_Marker")]
        public string H_Marker { get; set; }
        [Column("H_Delimiter")]
        public string H_Delimiter { get; set; }
        [Column("H_RowCount")]
        public string H_RowCount { get; set; }
        [Column("H_InfoRow")]
        public string H_InfoRow { get; set; }
        [Column("H_FileSequencePosition")]
        public string H_FileSequencePosition { get; set; }
        [Column("H_RecordCountPosition")]
        public string H_RecordCountPosition { get; set; }
        [Column("T_Marker")]
        public string T_Marker { get; set; }
        [Column("T_Delimiter")]
        public string T_Delimiter { get; set; }
        [Column("T_RowCount")]
        public string T_RowCount { get; set; }
        [Column("T_InfoRow")]
        public string T_InfoRow { get; set; }
        [Column("T_FileSequencePosition")]
        public string T_FileSequencePosition { get; set; }
        [Column("T_RecordCountPosition")]
        public string T_RecordCountPosition { get; set; }
        /// <summary>
        /// RowDelimiter, like DataDelimiter, is kept as a string, so it can hold more than one
        /// character.
        /// </summary>
        [Column("RowDelimiter")]
        public string RowDelimiter { get; set; }
        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }
    }
}
