/*
 * Entity for a lookup row pairing a label with a value and an IsActive flag, keyed by Id; the
 * lowercase label property is bound to the Label column by its attribute.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_DatabaseType: BaseEntity
    {
        [Key]
        [Column("Id")]
        public int Id { get; set; }
        [Column("Label")]
        public string label { get; set; }
        [Column("Value")]
        public string Value { get; set; }
        [Column("IsActive")]
        public bool IsActive { get; set; }
    }
}
