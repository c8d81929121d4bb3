/*
 * Entity for a test case in a project, keyed by ModelId in the Id column and tied to Project
 * through ProjectId.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_mastertestdataetl: BaseEntity 
    {
        [Key]
        [Column("Id")]
        public int ModelId { get; set; }

        [Required]
        [Column("ValidationType")]
        public string ValidationType { get; set; }

        /// <summary>
        /// Long, to match the long key of Project; the ForeignKey names the Project navigation
        /// below.
        /// </summary>
        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }

        [Column("CaseId")]
        public string CaseId { get; set; }

        [Column("CaseName")]
        public string CaseName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
