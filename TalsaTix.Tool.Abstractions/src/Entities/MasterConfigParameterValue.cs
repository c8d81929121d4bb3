/*
 * A text value attached to one MasterConfigParameter through the required MasterConfigParameterId
 * key, flagged as active and as default, with its own key in the Id column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterConfigParameterValue : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterConfigParameterValueId { get; set; }

        [ForeignKey("MasterConfigParameter")]
        public long MasterConfigParameterId { get; set; }
        public virtual MasterConfigParameter MasterConfigParameter { get; set; }

        public String Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
    }
}
