/*
 * Entity for a validation mapping inside a project, identified by MappingId, which the data and
 * file validation entities reference.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_mappingfiledetail : BaseEntity
    {
        [Key]
        [Column("MappingId")]
        public int MappingId { get; set; }
        /// <summary>
        /// Required, so a null or empty ValidationType fails validation.
        /// </summary>
        [Required]
        [Column("ValidationType")]
        public string ValidationType { get; set; }
        /// <summary>
        /// A plain int with no navigation to Project.
        /// </summary>
        [Column("ProjectId")]
        public int ProjectId { get; set; }
        [Column("CaseId")]
        public string CaseId { get; set; }
        [Column("CaseName")]
        public string CaseName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
