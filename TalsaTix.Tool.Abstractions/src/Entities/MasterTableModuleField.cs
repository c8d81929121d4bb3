/*
 * A field belonging to one MasterTableModule. It holds a name, a current value and a new value in
 * the columns Name, Value and NewValue, along with active and visible flags.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class MasterTableModuleField : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long MasterTableModuleFieldId { get; set; }
        /// <summary>
        /// A non-nullable foreign key to the MasterTableModule navigation property, so every field
        /// must belong to a module.
        /// </summary>
        [ForeignKey("MasterTableModule")]
        public long MasterTableModuleId { get; set; }
        public virtual MasterTableModule MasterTableModule { get; set; }
        [Column("Name")]
        public string MasterTableModuleFieldName { get; set; }
        [Column("Value")]
        public string MasterTableModuleFieldValue { get; set; }
        [Column("NewValue")]
        public string MasterTableModuleFieldNewValue { get; set; }
        public bool IsActive { get; set; }
        public bool IsVisible { get; set; }
    }
}
