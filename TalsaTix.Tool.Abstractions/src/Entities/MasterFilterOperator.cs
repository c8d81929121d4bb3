/*
 * Pairs an operator's display name with its stored value, in columns Name and Value. The key
 * property MasterFilterOpertaorId is stored in the Id column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterFilterOperator : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterFilterOpertaorId { get; set; }
        [Column("Name")]
        public string MasterFilterOperatorName { get; set; }
        [Column("Value")]
        public string MasterFilterOperatorValue { get; set; }
        public bool IsActive { get; set; }
    }
}
