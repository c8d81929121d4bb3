/*
 * A tree node of a project's test-suite structure. Each row belongs to one Project and may point
 * to a parent of the same type, with config and test-case flags.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectTestSuiteStructure : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectTestSuiteStructureId { get; set; }

        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }

        [Column("Name")]
        public string ProjectTestSuiteStructureName { get; set; }
        public bool IsConfig { get; set; }
        public bool IsTestCase { get; set; }

        /// <summary>
        /// Nullable, so top-level nodes have no parent; the self-reference builds the tree.
        /// </summary>
        [ForeignKey("ParentProjectTestSuiteStructure")]
        public long? ParentProjectTestSuiteStructureId { get; set; }
        public virtual ProjectTestSuiteStructure ParentProjectTestSuiteStructure { get; set; }
    }
}
