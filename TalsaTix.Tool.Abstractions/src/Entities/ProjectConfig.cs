/*
 * A named configuration owned by one Project through the required ProjectId key, with its key and
 * name in columns Id and Name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ProjectConfig : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long ProjectConfigId { get; set; }

        [ForeignKey("Project")]
        public long ProjectId { get; set; }
        public virtual Project Project { get; set; }

        [Column("Name")]
        public string ProjectConfigName { get; set; }

        public bool IsActive { get; set; }
    }
}
