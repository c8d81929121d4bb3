/*
 * Stores one row of view metadata linked to a parent ETL_schemaentity through SchemaEntityId. Data
 * annotations set the key, the foreign key and an explicit column name for every mapped property.
 * Each column name equals its property name, so renaming a property alone leaves the column name
 * unchanged. Every metadata field, lengths and flags included, is a string, so no value is
 * converted on read or write.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schemaviewentitydetail : BaseEntity
    {
        /// <summary>
        /// Key marks SchemaViewEntityDetailId as the primary key, so each row needs a distinct
        /// value here.
        /// </summary>
        [Key]
        [Column("SchemaViewEntityDetailId")]
        public int SchemaViewEntityDetailId { get; set; }
        /// <summary>
        /// The string names the navigation property below, so renaming schemaentity without
        /// updating this string breaks the link between the two.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        /// <summary>
        /// virtual lets a proxy override this navigation property, which lazy loading needs when it
        /// is enabled.
        /// </summary>
        public virtual ETL_schemaentity schemaentity { get; set; }
        [Column("TableCatalog")]
        public string TableCatalog { get; set; }
        [Column("ViewDefinition")]
        public string ViewDefinition { get; set; }
        [Column("CheckOption")]
        public string CheckOption { get; set; }
        /// <summary>
        /// IsUpdatable and the IsInsertableInto and IsTrigger flags below are text, not bools, so
        /// checks must compare strings.
        /// </summary>
        [Column("IsUpdatable")]
        public string IsUpdatable { get; set; }
        [Column("Definer")]
        public string Definer { get; set; }
        [Column("SecurityType")]
        public string SecurityType { get; set; }
        [Column("CharacterSetClient")]
        public string CharacterSetClient { get; set; }
        [Column("CollationConnection")]
        public string CollationConnection { get; set; }
        [Column("IsInsertableInto")]
        public string IsInsertableInto { get; set; }
        [Column("IsTriggerUpdatable")]
        public string IsTriggerUpdatable { get; set; }
        [Column("IsTriggerDeletable")]
        public string IsTriggerDeletable { get; set; }
        [Column("IsTriggerInsertableInto")]
        public string IsTriggerInsertableInto { get; set; }
        /// <summary>
        /// TextLength, TypeTextLength and OidTextLength hold lengths as strings, so they must be
        /// parsed before any numeric comparison.
        /// </summary>
        [Column("TextLength")]
        public string TextLength { get; set; }
        /// <summary>
        /// Text and TextVC are both kept as strings, and nothing here keeps them consistent with
        /// each other or with TextLength.
        /// </summary>
        [Column("Text")]
        public string Text { get; set; }
        [Column("TextVC")]
        public string TextVC { get; set; }
        [Column("TypeTextLength")]
        public string TypeTextLength { get; set; }
        [Column("TypeText")]
        public string TypeText { get; set; }
        [Column("OidTextLength")]
        public string OidTextLength { get; set; }
        [Column("OidText")]
        public string OidText { get; set; }
        [Column("ViewTypeOwner")]
        public string ViewTypeOwner { get; set; }
        [Column("ViewType")]
        public string ViewType { get; set; }
        [Column("SuperviewName")]
        public string SuperviewName { get; set; }
        [Column("EditioningView")]
        public string EditioningView { get; set; }
        [Column("ReadOnly")]
        public string ReadOnly { get; set; }
        [Column("ContainerData")]
        public string ContainerData { get; set; }
        [Column("Bequeath")]
        public string Bequeath { get; set; }
        [Column("OriginConId")]
        public string OriginConId { get; set; }
        [Column("DefaultCollation")]
        public string DefaultCollation { get; set; }
        [Column("ContainersDefault")]
        public string ContainersDefault { get; set; }
        [Column("ContainerMap")]
        public string ContainerMap { get; set; }
        [Column("ExtendedDataLink")]
        public string ExtendedDataLink { get; set; }
        [Column("ExtendedDataLinkMap")]
        public string ExtendedDataLinkMap { get; set; }
        [Column("HasSensitiveColumn")]
        public string HasSensitiveColumn { get; set; }
        [Column("AdmitNull")]
        public string AdmitNull { get; set; }
        [Column("PdbLocalOnly")]
        public string PdbLocalOnly { get; set; }
        [Column("FuncPath")]
        public string FuncPath { get; set; }
        [Column("Valid")]
        public string Valid { get; set; }
        [Column("Qualifier")]
        public string Qualifier { get; set; }
        [Column("DefinerType")]
        public string DefinerType { get; set; }
        [Column("StringUnits")]
        public string StringUnits { get; set; }
        [Column("EnvId")]
        public string EnvId { get; set; }

        /// <summary>
        /// TableName, ColumnName and ViewName come after the metadata fields but map the same way,
        /// one named column each.
        /// </summary>
        [Column("TableName")]
        public string TableName { get; set; }

        /// <summary>
        /// IsSelected is stored as text, so a chosen row is found by comparing strings.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("ColumnName")]
        public string ColumnName { get; set; }
        [Column("ViewName")]
        public string ViewName { get; set; }
    }
}
