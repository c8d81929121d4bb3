using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// The per-user copy of a ProjectConfig, attached to one UserProjectMap.
    /// </summary>
    public class UserProjectConfig : BaseEntity
    {
        [Key]
        [Column("Id")]
        public long UserProjectConfigId { get; set; }

        [ForeignKey("UserProjectMap")]
        public long UserProjectId { get; set; }
        public virtual UserProjectMap UserProjectMap { get; set; }

        [Column("Name")]
        public string UserProjectConfigName { get; set; }
    }
}
