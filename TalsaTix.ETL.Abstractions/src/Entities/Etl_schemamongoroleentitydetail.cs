/*
 * Holds one role detail row for a schema entity as EF Core columns, linked to ETL_schemaentity
 * through SchemaEntityId and the schemaentity navigation. Every role value, including IsBuiltIn,
 * is stored as a string.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class Etl_schemamongoroleentitydetail : BaseEntity
    {
        [Key]
        [Column("SchemaMongoRoleEntityDetailId")]
        public int SchemaMongoRoleEntityDetailId { get; set; }

        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        public virtual ETL_schemaentity schemaentity { get; set; }

        [Column("IsBuiltIn")]
        public string IsBuiltIn { get; set; }

        [Column("Roles")]
        public string Roles { get; set; }

        [Column("InheritedRoles")]
        public string InheritedRoles { get; set; }

        /// <summary>
        /// Column and property are both spelled Priviledges, so a rename must keep the [Column]
        /// value matching the existing column.
        /// </summary>
        [Column("Priviledges")]
        public string Priviledges { get; set; }

        [Column("InheritedPriviledges")]
        public string InheritedPriviledges { get; set; }

        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("Database")]
        public string Database { get; set; }

        public bool IsDeleted { get; set; }

      
    }
}
