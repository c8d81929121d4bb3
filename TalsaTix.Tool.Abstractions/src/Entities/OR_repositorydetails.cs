/*
 * A repository entry with a title, description, image path, display order, page state and type,
 * plus hidden ids for the project, role type and parent. The data annotations set lengths and
 * validation, while UIHint and Description supply the form template and help text for each field.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    public class OR_repositorydetails : BaseEntity
    {
        /// <summary>
        /// The key is named MenuId in code but stored in the RepositoryId column, and the database
        /// assigns it on insert. Queries in code use MenuId, while raw SQL uses RepositoryId.
        /// </summary>
        [Key]
        [Column("RepositoryId")]
        [UIHint("FieldHidden")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int MenuId { get; set; }

        [Required]
        [StringLength(50)]
        [UiDisplayKeyField]
        [UIHint("FieldTextbox")]
        [Description("Alphanumeric 50 characters maximum. No special characters.")]
        public string Title { get; set; }

        [StringLength(100)]
        [UIHint("FieldTextbox")]
        [Description("Alphanumeric 100 characters maximum. No special characters.")]
        public string Description { get; set; }

        [UIHint("FieldHidden")]
        [Description("Project Id")]
        public int ProjectId { get; set; }

        [UIHint("FieldHidden")]
        [Description("Menu Role type Id")]
        public int RoleTypeId { get; set; }

        /// <summary>
        /// A plain int with no foreign key declared, so the parent link exists only as a stored
        /// number.
        /// </summary>
        [UIHint("FieldHidden")]
        [Description("Parent Menu Id")]
        public int ParentMenuId { get; set; }

        /// <summary>
        /// Stored in the RepositoryImagePath column and capped at 50 characters, so longer paths
        /// fail validation.
        /// </summary>
        [StringLength(50)]
        [UIHint("FieldTextbox")]
        [Description("Menu Image Path")]
        [Column("RepositoryImagePath")]
        public string ImagePath { get; set; }

        [UIHint("FieldHidden")]
        [Description("Menu Display Order")]
        public int DisplayOrder { get; set; }

        [StringLength(50)]
        [UIHint("FieldTextbox")]
        [Description("Page state known by angular2 route. format is /statename or /statename/param1/param2/...")]
        public string PageState { get; set; }

        [StringLength(50)]
        [UIHint("FieldTextbox")]
        public string RepositoryType { get; set; }
    }
}
