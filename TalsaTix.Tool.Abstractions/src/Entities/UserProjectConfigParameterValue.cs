/*
 * Entity for one value of a UserProjectConfigParameter, keyed by column Id, with a value string
 * and active and assigned flags.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class UserProjectConfigParameterValue : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long UserProjectConfigParameterValueId { get; set; }

        /// <summary>
        /// Many values may point at one parameter, so a parameter can hold a list of values.
        /// </summary>
        [ForeignKey("UserProjectConfigParameter")]
        public long UserProjectConfigParameterId { get; set; }
        public virtual UserProjectConfigParameter UserProjectConfigParameter { get; set; }

        public string Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsAssigned { get; set; }
    }
}
