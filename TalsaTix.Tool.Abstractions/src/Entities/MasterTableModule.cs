/*
 * A table module with a name, a value and a query text, stored in columns Name, Value and Query,
 * plus an active flag and an Id key column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterTableModule : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterTableModuleId { get; set; }

        [Column("Name")]
        public string MasterTableModuleName { get; set; }

        [Column("Value")]
        public string MasterTableModuleValue { get; set; }

        [Column("Query")]
        public string MasterTableModuleQuery { get; set; }

        public bool IsActive { get; set; }

    }
}
