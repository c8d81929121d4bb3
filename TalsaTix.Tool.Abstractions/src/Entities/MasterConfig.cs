/*
 * A named configuration entry with an active flag, whose key and name are stored in columns called
 * Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterConfig : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterConfigId { get; set; }
        [Column("Name")]
        public string MasterConfigName { get; set; }
        public bool IsActive { get; set; }
    }
}
