using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// A detail row of one Audit entry (the many side of Audit.AuditDetails).
    /// </summary>
    public class AuditDetail
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long AuditDetailId { get; set; }
        [ForeignKey("Audit")]
        public long AuditId { get; set; }
        public virtual Audit Audit { get; set; }
    }
}
