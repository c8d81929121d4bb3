/*
 * A tree node of a project's structure. Each row belongs to one Project and may point to a parent
 * node of the same type, and flags mark config and test-case nodes. The name is stored in the Name
 * column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectStructure : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectStructureId { get; set; }

        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }

        [Column("Name")]
        public string ProjectStructureName { get; set; }
        public bool IsConfig { get; set; }
        public bool IsTestCase { get; set; }

        /// <summary>
        /// Nullable, so top-level nodes have no parent; this self-reference is what forms the tree.
        /// </summary>
        [ForeignKey("ParentProjectStructure")]
        public long? ParentProjectStructureId { get; set; }
        public virtual ProjectStructure ParentProjectStructure { get; set; }
    }
}
