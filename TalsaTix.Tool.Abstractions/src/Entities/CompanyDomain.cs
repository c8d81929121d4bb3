/*
 * A domain record stored in the CompanyDomains table, holding a name, a domain controller and an
 * LDAP path, with active and deleted flags. The attributes set both the database mapping and how
 * each field is labelled, hinted and described on forms.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.Tool.Abstractions.Entities
{
    [Table("CompanyDomains")]
    public class CompanyDomain : BaseEntity
    {
        /// <summary>
        /// The database assigns DomainId on insert, so a value set in code before saving is not the
        /// one stored.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [UIHint("FieldHidden")]
        public int DomainId { get; set; }

        /// <summary>
        /// StringLength(20) limits both validation and the mapped column size, so a 21-character
        /// name is rejected before it is saved.
        /// </summary>
        [Required]
        [StringLength(20)]
        [UiDisplayKeyField]
        [Description("Enter Domain Name.")]
        public string DomainName { get; set; }

        [Required]
        [StringLength(100)]
        public string DomainController { get; set; }

        [Required]
        [UiLabel("LDAP Path")]
        [StringLength(100)]
        [Description("Enter LDAP COnnection string.")]
        public string LdapPath { get; set; }

        [Required]
        [UiLabel("IsActive")]
        [UIHint("FieldBooleanDropdown")]
        [Description("Yes or No.")]
        public bool IsActive { get; set; }

        [UiGridIgnoreField]
        [UiFormIgnoreField]
        public bool IsDeleted { get; set; }
    }
}
