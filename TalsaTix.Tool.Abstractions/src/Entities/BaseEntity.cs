using System;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Audit columns stamped by DataContext.SaveChanges on insert and update.
    /// </summary>
    public class BaseEntity : BaseAbstractEntity
    {
        public DateTime CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string ModifiedBy { get; set; }
    }
}
