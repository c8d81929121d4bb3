/*
 * Entity for one data validation under a mapping. It stores the source and target data source and
 * connection ids, the two queries to compare, and options such as case sensitivity and
 * constraints. Column, table and rule entities hang off it by DataValidationId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_datavalidationdetail : BaseEntity
    {
        [Key]
        [Column("DataValidationId")]
        public int DataValidationId { get; set; }
        /// <summary>
        /// Links to the ETL_mappingfiledetail row through the mappingfiledetail navigation.
        /// </summary>
        [ForeignKey("mappingfiledetail")]
        public int MappingId { get; set; }
        public virtual ETL_mappingfiledetail mappingfiledetail { get; set; }
        /// <summary>
        /// The four source and target ids are plain ints with no ForeignKey attribute, so no
        /// navigation loads those rows.
        /// </summary>
        [Column("SourceDataSourceId")]
        public int SourceDataSourceId { get; set; }
        [Column("TargetDataSourceId")]
        public int TargetDataSourceId { get; set; }
        [Column("SourceConnectionId")]
        public int SourceConnectionId { get; set; }
        [Column("TargetConnectionId")]
        public int TargetConnectionId { get; set; }
        [Column("MappingName")]
        public string MappingName { get; set; }
        [Column("SourceQuery")]
        public string SourceQuery { get; set; }
        [Column("TargetQuery")]
        public string TargetQuery { get; set; }
        [Column("MappingType")]
        public string MappingType { get; set; }
        [Column("CaseSensitive")]
        public bool CaseSensitive { get; set; }
        [Column("SourceConstraints")]
        public string SourceConstraints { get; set; }
        [Column("TargetConstraints")]
        public string TargetConstraints { get; set; }
        [Column("IsSelected")]
        public bool IsSelected { get; set; }
        public bool IsDeleted { get; set; }
    }
}
