/*
 * Holds one column's metadata for a schema entity as a mapped row. SchemaTableEntityDetailId is
 * the primary key, and SchemaEntityId with its schemaentity navigation ties the row to a parent
 * ETL_schemaentity. Every metadata property is a string mapped to a column of the same name, so
 * numbers, flags and defaults are kept as text exactly as assigned, with no parsing or range
 * checks. Only IsDeleted is a bool. The class has no behaviour of its own.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalsaTix.ETL.Abstractions.Entities
{
    public class ETL_schematableentitydetail : BaseEntity
    {
        /// <summary>
        /// Key marks this int as the primary key; a newly constructed instance holds zero here
        /// until one is assigned.
        /// </summary>
        [Key]
        [Column("SchemaTableEntityDetailId")]
        public int SchemaTableEntityDetailId { get; set; }
        /// <summary>
        /// The attribute points at the schemaentity navigation rather than at a column, so the
        /// mapper treats this int as the foreign key of that relationship.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        /// <summary>
        /// Declared virtual so a mapper that builds proxies can override it and load the parent on
        /// first access; otherwise it stays null unless loaded or assigned.
        /// </summary>
        public virtual ETL_schemaentity schemaentity { get; set; }
        /// <summary>
        /// Each Column attribute repeats its property name, which pins the stored column name:
        /// renaming a property changes only the C# side, while editing the attribute changes the
        /// database column.
        /// </summary>
        [Column("TableCatalog")]
        public string TableCatalog { get; set; }
        [Column("ColumnName")]
        public string ColumnName { get; set; }
        /// <summary>
        /// Stored as text, so sorting by this value compares characters: "10" comes before "2", and
        /// ordering by position needs a numeric conversion first.
        /// </summary>
        [Column("OrdinalPosition")]
        public string OrdinalPosition { get; set; }
        [Column("ColumnDefault")]
        public string ColumnDefault { get; set; }
        /// <summary>
        /// A string, not a bool like IsDeleted, so the value is kept in whatever textual form it
        /// was given and is not normalised here.
        /// </summary>
        [Column("IsNullable")]
        public string IsNullable { get; set; }
        [Column("DataType")]
        public string DataType { get; set; }
        /// <summary>
        /// Lengths, precisions and scales in this group are strings as well; any of them can be
        /// null, and arithmetic on them needs parsing that fails on non-numeric text.
        /// </summary>
        [Column("CharacterMaximumLength")]
        public string CharacterMaximumLength { get; set; }
        [Column("CharacterOctetLength")]
        public string CharacterOctetLength { get; set; }
        [Column("NumericPrecision")]
        public string NumericPrecision { get; set; }
        [Column("NumericPrecisionRadix")]
        public string NumericPrecisionRadix { get; set; }
        [Column("NumericScale")]
        public string NumericScale { get; set; }
        [Column("DatetimePrecision")]
        public string DatetimePrecision { get; set; }
        [Column("CharacterSetCatalog")]
        public string CharacterSetCatalog { get; set; }
        [Column("CharacterSetSchema")]
        public string CharacterSetSchema { get; set; }
        [Column("CharacterSetName")]
        public string CharacterSetName { get; set; }
        [Column("CollationCatalog")]
        public string CollationCatalog { get; set; }
        [Column("CollationSchema")]
        public string CollationSchema { get; set; }
        [Column("CollationName")]
        public string CollationName { get; set; }
        [Column("DomainCatalog")]
        public string DomainCatalog { get; set; }
        [Column("DomainSchema")]
        public string DomainSchema { get; set; }
        [Column("DomainName")]
        public string DomainName { get; set; }
        /// <summary>
        /// ColumnType, DataType above and TypeName further down are three separate columns, and
        /// nothing in this class keeps them consistent with each other.
        /// </summary>
        [Column("ColumnType")]
        public string ColumnType { get; set; }
        [Column("ColumnKey")]
        public string ColumnKey { get; set; }
        [Column("Extra")]
        public string Extra { get; set; }
        [Column("Privileges")]
        public string Privileges { get; set; }
        [Column("ColumnComment")]
        public string ColumnComment { get; set; }
        [Column("GenerationExpression")]
        public string GenerationExpression { get; set; }
        [Column("IntervalType")]
        public string IntervalType { get; set; }
        [Column("IntervalPrecision")]
        public string IntervalPrecision { get; set; }
        [Column("UdtCatalog")]
        public string UdtCatalog { get; set; }
        [Column("UdtSchema")]
        public string UdtSchema { get; set; }
        [Column("UdtName")]
        public string UdtName { get; set; }
        [Column("ScopeCatalog")]
        public string ScopeCatalog { get; set; }
        [Column("ScopeSchema")]
        public string ScopeSchema { get; set; }
        [Column("ScopeName")]
        public string ScopeName { get; set; }
        [Column("MaximumCardinality")]
        public string MaximumCardinality { get; set; }
        [Column("DtdIdentifier")]
        public string DtdIdentifier { get; set; }
        /// <summary>
        /// The Is-prefixed properties from here on are text like IsNullable, so a check on such a
        /// flag compares strings rather than testing a bool.
        /// </summary>
        [Column("IsSelfReferencing")]
        public string IsSelfReferencing { get; set; }
        [Column("IsIdentity")]
        public string IsIdentity { get; set; }
        [Column("IdentityGeneration")]
        public string IdentityGeneration { get; set; }
        [Column("IdentityIncrement")]
        public string IdentityIncrement { get; set; }
        [Column("IdentityMaximum")]
        public string IdentityMaximum { get; set; }
        [Column("IdentityMinimum")]
        public string IdentityMinimum { get; set; }
        [Column("IdentityCycle")]
        public string IdentityCycle { get; set; }
        [Column("IsGenerated")]
        public string IsGenerated { get; set; }
        [Column("IsUpdatable")]
        public string IsUpdatable { get; set; }
        /// <summary>
        /// The one-column-per-property pattern continues; several names resemble earlier ones, such
        /// as DataPrecision and NumericPrecision or DataScale and NumericScale, yet each maps to
        /// its own column and is stored independently.
        /// </summary>
        [Column("DataTypeMod")]
        public string DataTypeMod { get; set; }
        [Column("DataTypeOwner")]
        public string DataTypeOwner { get; set; }
        [Column("DataPrecision")]
        public string DataPrecision { get; set; }
        [Column("DataScale")]
        public string DataScale { get; set; }
        /// <summary>
        /// ColumnId is a plain string column, not a key; the only key of this entity is
        /// SchemaTableEntityDetailId.
        /// </summary>
        [Column("ColumnId")]
        public string ColumnId { get; set; }
        [Column("DefaultLength")]
        public string DefaultLength { get; set; }
        [Column("DataDefault")]
        public string DataDefault { get; set; }
        [Column("NumDistinct")]
        public string NumDistinct { get; set; }
        /// <summary>
        /// Low and high values are kept as text, so comparing them orders by characters rather than
        /// by the type of the described column.
        /// </summary>
        [Column("LowValue")]
        public string LowValue { get; set; }
        [Column("HighValue")]
        public string HighValue { get; set; }
        [Column("Density")]
        public string Density { get; set; }
        [Column("NumNulls")]
        public string NumNulls { get; set; }
        [Column("NumBuckets")]
        public string NumBuckets { get; set; }
        [Column("SampleSize")]
        public string SampleSize { get; set; }
        [Column("CharColDeclLength")]
        public string CharColDeclLength { get; set; }
        [Column("GlobalStats")]
        public string GlobalStats { get; set; }
        [Column("UserStats")]
        public string UserStats { get; set; }
        [Column("AvgColLen")]
        public string AvgColLen { get; set; }
        [Column("CharLength")]
        public string CharLength { get; set; }
        [Column("CharUsed")]
        public string CharUsed { get; set; }
        [Column("V80FmtImage")]
        public string V80FmtImage { get; set; }
        [Column("DataUpgraded")]
        public string DataUpgraded { get; set; }
        [Column("Histogram")]
        public string Histogram { get; set; }
        [Column("DefaultOnNull")]
        public string DefaultOnNull { get; set; }
        [Column("IdentityColumn")]
        public string IdentityColumn { get; set; }
        [Column("EvaluationEdition")]
        public string EvaluationEdition { get; set; }
        [Column("UnusableBefore")]
        public string UnusableBefore { get; set; }
        [Column("UnusableBeginning")]
        public string UnusableBeginning { get; set; }
        /// <summary>
        /// TableCollation, CollationId and the collation properties near the top are separate
        /// columns, with no link between them enforced here.
        /// </summary>
        [Column("TableCollation")]
        public string TableCollation { get; set; }
        [Column("Remarks")]
        public string Remarks { get; set; }
        [Column("CodePage")]
        public string CodePage { get; set; }
        [Column("DbcsCodePg")]
        public string DbcsCodePg { get; set; }
        [Column("Scale")]
        public string Scale { get; set; }
        [Column("ColCard")]
        public string ColCard { get; set; }
        [Column("High2Key")]
        public string High2Key { get; set; }
        [Column("Low2Key")]
        public string Low2Key { get; set; }
        [Column("KeySeq")]
        public string KeySeq { get; set; }
        [Column("TypeName")]
        public string TypeName { get; set; }
        [Column("TypeSchema")]
        public string TypeSchema { get; set; }
        [Column("LongLength")]
        public string LongLength { get; set; }
        [Column("Logged")]
        public string Logged { get; set; }
        [Column("Compact")]
        public string Compact { get; set; }
        [Column("NQuantiles")]
        public string NQuantiles { get; set; }
        [Column("NMostFreq")]
        public string NMostFreq { get; set; }
        [Column("CompositeCodePage")]
        public string CompositeCodePage { get; set; }
        [Column("PartKeySeq")]
        public string PartKeySeq { get; set; }
        [Column("SourceTabSchema")]
        public string SourceTabSchema { get; set; }
        [Column("SourceTabName")]
        public string SourceTabName { get; set; }
        [Column("Hidden")]
        public string Hidden { get; set; }
        [Column("Generated")]
        public string Generated { get; set; }
        [Column("InlineLength")]
        public string InlineLength { get; set; }
        [Column("AvgColLenChar")]
        public string AvgColLenChar { get; set; }
        [Column("SubCount")]
        public string SubCount { get; set; }
        [Column("SubDelimLength")]
        public string SubDelimLength { get; set; }
        /// <summary>
        /// Identity sits beside IsIdentity and IdentityColumn as a third, separate text column;
        /// each is read and written on its own.
        /// </summary>
        [Column("Identity")]
        public string Identity { get; set; }
        [Column("Compress")]
        public string Compress { get; set; }
        [Column("AvgDistinctPerPage")]
        public string AvgDistinctPerPage { get; set; }
        [Column("PageVarianceRatio")]
        public string PageVarianceRatio { get; set; }
        [Column("ImplicitValue")]
        public string ImplicitValue { get; set; }
        [Column("SecLabelId")]
        public string SecLabelId { get; set; }
        [Column("CollationId")]
        public string CollationId { get; set; }
        [Column("PctInlined")]
        public string PctInlined { get; set; }
        [Column("PctEncoded")]
        public string PctEncoded { get; set; }
        [Column("AvgEncodedColLen")]
        public string AvgEncodedColLen { get; set; }
        /// <summary>
        /// ConstaintName and ConstraintType are plain text; the attributes in this class declare no
        /// constraint on the mapped table beyond the key and the foreign key.
        /// </summary>
        [Column("ConstaintName")]
        public string ConstaintName { get; set; }
        [Column("ConstraintType")]
        public string ConstraintType { get; set; }
        [Column("DataLength")]
        public string DataLength { get; set; }
        /// <summary>
        /// IsSelected is text like the other flags here, unlike the bool IsDeleted below, so
        /// callers test it by string comparison.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }
        /// <summary>
        /// The only bool in the class; a new instance starts as false, and unlike the other mapped
        /// properties it cannot hold null.
        /// </summary>
        [Column("IsDeleted")]
        public bool IsDeleted { get; set; }
    }
}
