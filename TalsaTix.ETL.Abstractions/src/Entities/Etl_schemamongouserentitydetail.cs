/*
 * Stores one user account's details for an ETL_schemaentity, linked by SchemaEntityId. Roles,
 * credentials, restrictions and inherited privileges are each held as one string, next to a string
 * IsSelected flag and a bool IsDeleted that starts as false.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemamongouserentitydetail : BaseEntity
    {      
        [Key]
        [Column("SchemaMongoUserEntityDetailId")]
        public int SchemaMongoUserEntityDetailId { get; set; }

        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("PasswordType")]
        public string PasswordType { get; set; }

        [Column("CustomData")]
        public string CustomData { get; set; }

        /// <summary>
        /// Roles, InheritedRoles and InheritedPrivileges are single strings, so any list they carry
        /// must be flattened into one text value before saving and split again after loading.
        /// </summary>
        [Column("Roles")]
        public string Roles { get; set; }

        [Column("AuthenticationRestrictions")]
        public string AuthenticationRestrictions { get; set; }

        [Column("Mechanisms")]
        public string Mechanisms { get; set; }

        [Column("PasswordDigestor")]
        public string PasswordDigestor { get; set; }

        [Column("Credentials")]
        public string Credentials { get; set; }

        [Column("InheritedRoles")]
        public string InheritedRoles { get; set; }

        [Column("InheritedPrivileges")]
        public string InheritedPrivileges { get; set; }

        [Column("Db")]
        public string Db { get; set; }

        [Column("IsSelected")]
        public string IsSelected { get; set; }

        /// <summary>
        /// Unlike IsSelected, this flag is a bool with no Column attribute, so its column name
        /// comes from the property by convention.
        /// </summary>
        public bool IsDeleted { get; set; } = false;
    }
}
