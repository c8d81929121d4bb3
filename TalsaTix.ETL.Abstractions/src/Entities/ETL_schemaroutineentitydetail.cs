/*
 * Maps one row of database-routine metadata to a table through data-annotation attributes that an
 * object-relational mapper reads. [Key] marks the primary key, each [Column] pins the stored
 * column name, and [ForeignKey] ties SchemaEntityId to the schemaentity navigation, so each row
 * belongs to one ETL_schemaentity. Routine-level attributes and the attributes of a single
 * parameter share the same row. Apart from the two integer keys, every value is a string,
 * including flags, counts and times, so nothing is parsed on load and any comparison of those
 * values is textual.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.ETL.Abstractions.Entities
{
    /// <summary>
    /// Pure data holder with no constructor, methods, validation or default values, so every string
    /// property starts as null until something sets it.
    /// </summary>
    public class ETL_schemaroutineentitydetail : BaseEntity
    {
        /// <summary>
        /// Primary key of the detail row. The Column attribute fixes its stored name, so renaming
        /// the property alone leaves the column mapping unchanged.
        /// </summary>
        [Key]
        [Column("SchemaRoutineEntityDetailId")]
        public int SchemaRoutineEntityDetailId { get; set; }

        /// <summary>
        /// Foreign key to the owning ETL_schemaentity. The attribute's argument names the
        /// navigation property below, so the two must be renamed together or the link is lost.
        /// </summary>
        [ForeignKey("schemaentity")]
        public int SchemaEntityId { get; set; }
        /// <summary>
        /// Navigation to the parent entity, matched to SchemaEntityId by the ForeignKey attribute.
        /// Because it is virtual, a lazy-loading proxy can override it when the mapper is set up
        /// for one.
        /// </summary>
        public virtual ETL_schemaentity schemaentity { get; set; }

        /// <summary>
        /// RoutineCatalog, RoutineSchema and SpecificSchema are separate plain columns and no key
        /// combines them, so the row's only identity is SchemaRoutineEntityDetailId.
        /// </summary>
        [Column("RoutineCatalog")]
        public string RoutineCatalog { get; set; }

        [Column("RoutineType")]
        public string RoutineType { get; set; }
        /// <summary>
        /// RoutineBody and RoutineDefination have no length attribute, so the width of the stored
        /// column follows the mapper's default for strings rather than any limit set here.
        /// </summary>
        [Column("RoutineBody")]
        public string RoutineBody { get; set; }

        /// <summary>
        /// The Column attribute pins the stored name RoutineDefination, so renaming this property
        /// alone still reads and writes the same column.
        /// </summary>
        [Column("RoutineDefination")]
        public string RoutineDefination { get; set; }

        [Column("ExternalName")]
        public string ExternalName { get; set; }

        [Column("ExternalLanguage")]
        public string ExternalLanguage { get; set; }

        [Column("ParameterStyle")]
        public string ParameterStyle { get; set; }

        /// <summary>
        /// Flag held as text rather than bool, so no conversion happens when a row is loaded, and
        /// its true or false meaning has to be read from the string.
        /// </summary>
        [Column("IsDeterministic")]
        public string IsDeterministic { get; set; }

        [Column("SqlDataAccess")]
        public string SqlDataAccess { get; set; }

        [Column("SqlPath")]
        public string SqlPath { get; set; }

        [Column("SecurityType")]
        public string SecurityType { get; set; }

        [Column("SqlMode")]
        public string SqlMode { get; set; }

        [Column("RoutineComment")]
        public string RoutineComment { get; set; }

        [Column("Definer")]
        public string Definer { get; set; }

        [Column("CharacterSetClient")]
        public string CharacterSetClient { get; set; }

        [Column("CollationConnection")]
        public string CollationConnection { get; set; }

        [Column("DatabaseCollation")]
        public string DatabaseCollation { get; set; }

        [Column("IsNullCall")]
        public string IsNullCall { get; set; }

        [Column("SchemaLevelRoutine")]
        public string SchemaLevelRoutine { get; set; }

        /// <summary>
        /// Numeric value stored as a string. Comparing or sorting it orders character by character,
        /// so "10" comes before "9" unless it is parsed to a number first.
        /// </summary>
        [Column("MaxDynamicResultSets")]
        public string MaxDynamicResultSets { get; set; }

        [Column("IsUserDefinedCast")]
        public string IsUserDefinedCast { get; set; }

        [Column("IsImplicitlyInvocable")]
        public string IsImplicitlyInvocable { get; set; }

        [Column("ModuleCatalog")]
        public string ModuleCatalog { get; set; }

        [Column("ModuleSchema")]
        public string ModuleSchema { get; set; }

        [Column("ModuleName")]
        public string ModuleName { get; set; }

        [Column("UdtCatalog")]
        public string UdtCatalog { get; set; }

        [Column("UdtSchema")]
        public string UdtSchema { get; set; }

        [Column("UdtName")]
        public string UdtName { get; set; }

        [Column("RoutineDataType")]
        public string RoutineDataType { get; set; }

        [Column("RoutineDtdIdentifier")]
        public string RoutineDtdIdentifier { get; set; }

        [Column("TypeUdtCatalog")]
        public string TypeUdtCatalog { get; set; }

        [Column("TypeUdtSchema")]
        public string TypeUdtSchema { get; set; }

        [Column("TypeUdtName")]
        public string TypeUdtName { get; set; }

        [Column("ScopeCatalog")]
        public string ScopeCatalog { get; set; }

        [Column("ScopeSchema")]
        public string ScopeSchema { get; set; }

        [Column("ScopeName")]
        public string ScopeName { get; set; }

        [Column("MaximumCardinality")]
        public string MaximumCardinality { get; set; }

        [Column("ToSqlSpecificCatalog")]
        public string ToSqlSpecificCatalog { get; set; }

        [Column("ToSqlSpecificSchema")]
        public string ToSqlSpecificSchema { get; set; }

        [Column("ToSqlSpecificName")]
        public string ToSqlSpecificName { get; set; }

        [Column("AsLocator")]
        public string AsLocator { get; set; }

        [Column("NewSavePointLevel")]
        public string NewSavePointLevel { get; set; }

        [Column("IsUdtDependent")]
        public string IsUdtDependent { get; set; }

        [Column("ResultCastFromDataType")]
        public string ResultCastFromDataType { get; set; }

        [Column("ResultCastAsLocator")]
        public string ResultCastAsLocator { get; set; }

        [Column("Owner")]
        public string Owner { get; set; }

        [Column("OverLoad")]
        public string OverLoad { get; set; }

        [Column("ObjectType")]
        public string ObjectType { get; set; }

        [Column("Aggregate")]
        public string Aggregate { get; set; }

        [Column("Pipelined")]
        public string Pipelined { get; set; }

        [Column("ImplTypeOwner")]
        public string ImplTypeOwner { get; set; }

        [Column("ImplTypeName")]
        public string ImplTypeName { get; set; }

        [Column("Parallel")]
        public string Parallel { get; set; }

        [Column("Interface")]
        public string Interface { get; set; }

        /// <summary>
        /// Deterministic is a column separate from IsDeterministic. Setting one leaves the other
        /// unchanged, so code that fills this row must set each one it needs.
        /// </summary>
        [Column("Deterministic")]
        public string Deterministic { get; set; }

        [Column("AuthId")]
        public string AuthId { get; set; }

        [Column("ResultCache")]
        public string ResultCache { get; set; }

        [Column("OriginConId")]
        public string OriginConId { get; set; }

        [Column("Polymorphic")]
        public string Polymorphic { get; set; }

        [Column("SqlMacro")]
        public string SqlMacro { get; set; }

        [Column("Blockchain")]
        public string Blockchain { get; set; }

        [Column("BlockchainMandatoryVotes")]
        public string BlockchainMandatoryVotes { get; set; }

        [Column("ParmSignature")]
        public string ParmSignature { get; set; }

        [Column("ReturnType")]
        public string ReturnType { get; set; }

        [Column("Origin")]
        public string Origin { get; set; }

        [Column("FunctionType")]
        public string FunctionType { get; set; }

        /// <summary>
        /// ParmCount is text, so it must be parsed before it can be used as a count. int.Parse
        /// throws on null or non-numeric text, while int.TryParse returns false instead.
        /// </summary>
        [Column("ParmCount")]
        public string ParmCount { get; set; }

        [Column("ExternalAction")]
        public string ExternalAction { get; set; }

        [Column("Fenced")]
        public string Fenced { get; set; }

        [Column("NullCall")]
        public string NullCall { get; set; }

        [Column("CastFunction")]
        public string CastFunction { get; set; }

        [Column("AssignFunction")]
        public string AssignFunction { get; set; }

        [Column("Scratchpad")]
        public string Scratchpad { get; set; }

        [Column("FinalCall")]
        public string FinalCall { get; set; }

        [Column("Language")]
        public string Language { get; set; }

        [Column("Implementation")]
        public string Implementation { get; set; }

        [Column("SourceSpecific")]
        public string SourceSpecific { get; set; }

        [Column("SourceSchema")]
        public string SourceSchema { get; set; }

        /// <summary>
        /// The estimates from IosPerInvoc through InitialInsts are numbers kept as strings, so any
        /// arithmetic on them needs parsing first. For example, adding "5" and "7" as strings gives
        /// "57", not 12.
        /// </summary>
        [Column("IosPerInvoc")]
        public string IosPerInvoc { get; set; }

        [Column("InstsPerInvoc")]
        public string InstsPerInvoc { get; set; }

        [Column("IosPerArgbyte")]
        public string IosPerArgbyte { get; set; }

        [Column("InstsPerArgbyte")]
        public string InstsPerArgbyte { get; set; }

        [Column("PercentArgbytes")]
        public string PercentArgbytes { get; set; }

        [Column("InitialIos")]
        public string InitialIos { get; set; }

        [Column("InitialInsts")]
        public string InitialInsts { get; set; }

        [Column("InternalPrec1")]
        public string InternalPrec1 { get; set; }

        [Column("InternalPrec2")]
        public string InternalPrec2 { get; set; }

        [Column("Remarks")]
        public string Remarks { get; set; }

        [Column("InternalDesc")]
        public string InternalDesc { get; set; }

        [Column("DBInfo")]
        public string DBInfo { get; set; }

        [Column("Resultcols")]
        public string Resultcols { get; set; }

        [Column("Text")]
        public string Text { get; set; }

        [Column("Cardinality")]
        public string Cardinality { get; set; }

        [Column("MethodImplemented")]
        public string MethodImplemented { get; set; }

        [Column("MethoDeffect")]
        public string MethoDeffect { get; set; }

        [Column("FuncPath")]
        public string FuncPath { get; set; }

        [Column("TypePreserving")]
        public string TypePreserving { get; set; }

        [Column("WithFuncAccess")]
        public string WithFuncAccess { get; set; }

        [Column("Selectivity")]
        public string Selectivity { get; set; }

        /// <summary>
        /// Identifier columns such as OverriddenMethodId, SourceRoutineId and SubjectTypeId are
        /// plain strings, not foreign keys. No ForeignKey attribute links them, so the mapper
        /// neither enforces them nor offers navigation through them.
        /// </summary>
        [Column("OverriddenMethodId")]
        public string OverriddenMethodId { get; set; }

        [Column("SubjectTypeSchema")]
        public string SubjectTypeSchema { get; set; }

        [Column("SubjectTypeName")]
        public string SubjectTypeName { get; set; }

        [Column("Qualifier")]
        public string Qualifier { get; set; }

        [Column("ScratchpadLength")]
        public string ScratchpadLength { get; set; }

        [Column("LibId")]
        public string LibId { get; set; }

        [Column("SpecReg")]
        public string SpecReg { get; set; }

        [Column("Federated")]
        public string Federated { get; set; }

        /// <summary>
        /// AlteredTs keeps a time as plain text, with no date type or parsing here. Its format is
        /// whatever was stored, and sorting it is textual.
        /// </summary>
        [Column("AlteredTs")]
        public string AlteredTs { get; set; }

        [Column("SourceRoutineId")]
        public string SourceRoutineId { get; set; }

        [Column("SubjectTypeId")]
        public string SubjectTypeId { get; set; }

        [Column("ThreadSafe")]
        public string ThreadSafe { get; set; }

        [Column("ResultSets")]
        public string ResultSets { get; set; }

        [Column("ProgramType")]
        public string ProgramType { get; set; }

        [Column("Valid")]
        public string Valid { get; set; }

        [Column("TextBodyOffset")]
        public string TextBodyOffset { get; set; }

        [Column("CommitOnReturn")]
        public string CommitOnReturn { get; set; }

        [Column("NameSpace")]
        public string NameSpace { get; set; }

        [Column("MethodProperty")]
        public string MethodProperty { get; set; }

        [Column("ExecutionControl")]
        public string ExecutionControl { get; set; }

        [Column("DebugMode")]
        public string DebugMode { get; set; }

        [Column("CodePage")]
        public string CodePage { get; set; }

        /// <summary>
        /// Encoding_Scheme and CollationId_OrderBy keep their underscores because the Column
        /// attribute passes each name through exactly as written.
        /// </summary>
        [Column("Encoding_Scheme")]
        public string Encoding_Scheme { get; set; }

        [Column("LastRegenTime")]
        public string LastRegenTime { get; set; }

        [Column("InheritLockRequest")]
        public string InheritLockRequest { get; set; }

        [Column("DefinerType")]
        public string DefinerType { get; set; }

        [Column("CollationId")]
        public string CollationId { get; set; }

        [Column("CollationId_OrderBy")]
        public string CollationId_OrderBy { get; set; }

        [Column("RoutineModuleId")]
        public string RoutineModuleId { get; set; }

        [Column("Published")]
        public string Published { get; set; }

        [Column("Autonomous")]
        public string Autonomous { get; set; }

        [Column("Dialect")]
        public string Dialect { get; set; }

        [Column("Secure")]
        public string Secure { get; set; }

        [Column("StringUnits")]
        public string StringUnits { get; set; }

        [Column("EnvId")]
        public string EnvId { get; set; }

        /// <summary>
        /// From here the columns describe a single parameter. Because they share the row with the
        /// routine columns, one row holds at most one parameter's name, type, mode and position.
        /// </summary>
        [Column("ParameterName")]
        public string ParameterName { get; set; }

        [Column("ParameterDatatype")]
        public string ParameterDatatype { get; set; }

        [Column("ParameterMode")]
        public string ParameterMode { get; set; }

        /// <summary>
        /// The position is text, so ordering parameters by it directly puts "10" before "2". Parse
        /// it to an integer before sorting.
        /// </summary>
        [Column("ParameterOrdinalPosition")]
        public string ParameterOrdinalPosition { get; set; }

        /// <summary>
        /// Length, precision and scale are strings. A check such as "length above 255" needs
        /// parsing, because as strings "1000" ranks below "255".
        /// </summary>
        [Column("CharacterMaximumLength")]
        public string CharacterMaximumLength { get; set; }

        [Column("CharacterOctetLength")]
        public string CharacterOctetLength { get; set; }

        [Column("NumericPrecision")]
        public string NumericPrecision { get; set; }

        [Column("NumericScale")]
        public string NumericScale { get; set; }

        [Column("DatetimePrecision")]
        public string DatetimePrecision { get; set; }

        [Column("CharacterSetName")]
        public string CharacterSetName { get; set; }

        [Column("CollationName")]
        public string CollationName { get; set; }

        [Column("CollationCatalog")]
        public string CollationCatalog { get; set; }

        [Column("CollationSchema")]
        public string CollationSchema { get; set; }

        [Column("CharacterSetCatalog")]
        public string CharacterSetCatalog { get; set; }

        [Column("CharacterSetSchema")]
        public string CharacterSetSchema { get; set; }

        [Column("IntervalType")]
        public string IntervalType { get; set; }

        [Column("IntervalPrecision")]
        public string IntervalPrecision { get; set; }

        [Column("UserDefinedTypeCatalog")]
        public string UserDefinedTypeCatalog { get; set; }

        [Column("UserDefinedTypeSchema")]
        public string UserDefinedTypeSchema { get; set; }

        /// <summary>
        /// The Column attribute and the property share this exact spelling. Changing the
        /// attribute's string alone points the property at a different column.
        /// </summary>
        [Column("UserDefiniedTypeName")]
        public string UserDefiniedTypeName { get; set; }

        [Column("DtdIdentifier")]
        public string DtdIdentifier { get; set; }

        [Column("ParameterIsResult")]
        public string ParameterIsResult { get; set; }

        [Column("ParameterAsLocator")]
        public string ParameterAsLocator { get; set; }

        [Column("ParameterNumericPrecisionRadix")]
        public string ParameterNumericPrecisionRadix { get; set; }

        [Column("ParameterScopeCatalog")]
        public string ParameterScopeCatalog { get; set; }

        [Column("ParameterScopeSchema")]
        public string ParameterScopeSchema { get; set; }

        [Column("ParameterScopeName")]
        public string ParameterScopeName { get; set; }

        [Column("ParameterMaximumCardinality")]
        public string ParameterMaximumCardinality { get; set; }

        /// <summary>
        /// ParameterDefault, ParamValue and the later Default are three independent columns, and
        /// none of them is filled from another here.
        /// </summary>
        [Column("ParameterDefault")]
        public string ParameterDefault { get; set; }

        [Column("ParamValue")]
        public string ParamValue { get; set; }

        [Column("ParameterOriginConId")]
        public string ParameterOriginConId { get; set; }

        [Column("RowType")]
        public string RowType { get; set; }

        [Column("ParameterCodePage")]
        public string ParameterCodePage { get; set; }

        [Column("CastFunctionId")]
        public string CastFunctionId { get; set; }

        [Column("Locator")]
        public string Locator { get; set; }

        [Column("TargetTypeSchema")]
        public string TargetTypeSchema { get; set; }

        [Column("TargetTypeName")]
        public string TargetTypeName { get; set; }

        [Column("ScopeTabSchema")]
        public string ScopeTabSchema { get; set; }

        [Column("ScopeTabName")]
        public string ScopeTabName { get; set; }

        [Column("TransformGrpName")]
        public string TransformGrpName { get; set; }

        /// <summary>
        /// C# accepts Default as a property name because the keyword is the lowercase default. It
        /// maps to a column literally called Default.
        /// </summary>
        [Column("Default")]
        public string Default { get; set; }

        [Column("TypeModuleId")]
        public string TypeModuleId { get; set; }

        [Column("TargetTypeModuleId")]
        public string TargetTypeModuleId { get; set; }

        [Column("RoutineSchema")]
        public string RoutineSchema { get; set; }

        /// <summary>
        /// This selection flag is a string, unlike the bool IsDeleted flags on the sibling entities
        /// in this namespace, so it cannot be tested with a plain boolean check.
        /// </summary>
        [Column("IsSelected")]
        public string IsSelected { get; set; }

        [Column("SpecificSchema")]
        public string SpecificSchema { get; set; }

        [Column("DataType")]
        public string DataType { get; set; }

        /// <summary>
        /// OrdinalPosition is a column distinct from ParameterOrdinalPosition, and the two are
        /// stored and set independently.
        /// </summary>
        [Column("OrdinalPosition")]
        public string OrdinalPosition { get; set; }
    }
}
