/*
 * Holds one routine-related record as a wide, flat set of string properties, plus the schema
 * identifiers and the members inherited from MessageInfo. Properties are only stored, never
 * derived or validated, so any column that is not assigned stays null. Several pairs have
 * near-identical names, such as ORDINAL_POSITION and ORDINAL, PARAMETER_NAME and PARMNAME, or
 * CODEPAGE and CODE_PAGE. The class never copies values between them, so a reader must use the
 * same property its writer filled.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaRoutineEntity : MessageInfo
    {
        /// <summary>
        /// id and Id differ only by case and are separate properties, and both start at 0.
        /// </summary>
        public int id { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Entity, EntityName and TableName are three unrelated strings here, and none of them is
        /// computed from another.
        /// </summary>
        public string Entity { get; set; }
        public string EntityName { get; set; }

        public string SCOPE_TAB_NAME { get; set; }
        public string MODULE_CATALOG { get; set; }
        public string UDT_NAME { get; set; }
        /// <summary>
        /// NUMERIC_PRECISION is text, so a value like "10" must be parsed before numeric use.
        /// NUMEERIS_PRECISION further down is a distinct property.
        /// </summary>
        public string NUMERIC_PRECISION { get; set; }
        public string IMPL_TYPE_NAME { get; set; }
        public string RESULT_CACHE { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// These two ints, with id and Id, are the only non-string members of the class, so they
        /// are the only ones that default to 0 rather than null.
        /// </summary>
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string ROUTINE_NAME { get; set; }
        /// <summary>
        /// IsSelected is a string, and the class attaches no meaning to its contents.
        /// </summary>
        public string IsSelected { get; set; }
        /// <summary>
        /// ROUTINE_DEFINITION is one string with no length limit imposed here, so a long body is
        /// held whole.
        /// </summary>
        public string ROUTINE_DEFINITION { get; set; }
        public string ROUTINE_TYPE { get; set; }
        public string ROUTINE_SCHEMA { get; set; }
        public string ROUTINE_CATALOG { get; set; }
        public string ROUTINE_BODY { get; set; }
        public string PARAMETER_STYLE { get; set; }
        /// <summary>
        /// IS_DETERMINISTIC and the later DETERMINISTIC are separate properties, so filling one
        /// leaves the other null.
        /// </summary>
        public string IS_DETERMINISTIC { get; set; }

        public string SQL_DATA_ACCESS { get; set; }
        public string SECURITY_TYPE { get; set; }
        public string SQL_MODE { get; set; }

        public string ROUTINE_COMMENT { get; set; }
        public string DEFINER { get; set; }
        public string CHARACTER_SET_CLIENT { get; set; }
        public string COLLATION_CONNECTION { get; set; }
        public string DATABASE_COLLATION { get; set; }

        public string EXTERNAL_NAME { get; set; }
        public string EXTERNAL_LANGUAGE { get; set; }

        public string SQL_PATH { get; set; }
        public string SPECIFIC_SCHEMA { get; set; }
        /// <summary>
        /// The PARAMETER_* and ORDINAL_POSITION columns share the class with the ROUTINE_* columns,
        /// and no member of the type marks which group an instance carries.
        /// </summary>
        public string PARAMETER_NAME { get; set; }
        public string DATA_TYPE { get; set; }
        public string PARAMETER_MODE { get; set; }
        /// <summary>
        /// ORDINAL_POSITION is text, and sorting by it as strings puts "10" before "2", so convert
        /// it to a number first.
        /// </summary>
        public string ORDINAL_POSITION { get; set; }
        public string CHARACTER_MAXIMUM_LENGTH { get; set; }
        public string CHARACTER_OCTET_LENGTH { get; set; }
        public string NUMEERIS_PRECISION { get; set; }
        public string NUMERIC_SCALE { get; set; }
        public string DATETIME_PRECISION { get; set; }
        public string CHARACTER_SET_NAME { get; set; }
        public string COLLATION_NAME { get; set; }
        public string DTD_IDENTIFIER { get; set; }
        /// <summary>
        /// NEWS_AVE_POINT_LEVEL and NEWSAVEPOINTLEVEL are two distinct properties despite their
        /// similar spelling.
        /// </summary>
        public string NEWS_AVE_POINT_LEVEL { get; set; }
        public string PARALLEL { get; set; }
        public string DETERMINISTIC { get; set; }
        public string PARAM_SIGNATURE { get; set; }
        public string RETURN_TYPE { get; set; }
        public string ORIGIN { get; set; }
        public string FUNCTION_TYPE { get; set; }
        /// <summary>
        /// PARAM_COUNT holds a count as text, so check for null or empty before parsing, since
        /// int.Parse throws on either.
        /// </summary>
        public string PARAM_COUNT { get; set; }
        public string EXTERNAL_ACTION { get; set; }
        public string FENCED { get; set; }
        public string NULL_CALL { get; set; }
        public string CAST_FUNCTION { get; set; }
        public string ASSIGN_FUNCTION { get; set; }
        public string SCRATCHPAD { get; set; }
        public string FINAL_CALL { get; set; }
        public string LANGUAGE { get; set; }
        public string IMPLEMENTATION { get; set; }
        public string SOURCESPECIFIC { get; set; }
        public string SOURCESCHEMA { get; set; }
        public string IOS_PER_INVOC { get; set; }
        public string INSTS_PER_INVOC { get; set; }
        public string IOS_PER_ARGBYTE { get; set; }
        public string INSTS_PER_ARGBYTE { get; set; }
        public string PERCENT_ARGBYTES { get; set; }
        public string INITIAL_IOS { get; set; }
        public string INITIAL_INSTS { get; set; }
        public string INTERNAL_PREC1 { get; set; }
        public string INTERNAL_PREC2 { get; set; }
        public string REMARKS { get; set; }
        public string INTERNAL_DESC { get; set; }
        public string DB_INFO { get; set; }
        public string RESULT_COLS { get; set; }
        public string TEXT { get; set; }
        public string CARDINALITY { get; set; }
        public string METHODIMPLEMENTED { get; set; }
        public string METHOD_DEFFECT { get; set; }
        public string FUNC_PATH { get; set; }
        public string TYPE_PRESERVING { get; set; }
        public string WITH_FUNC_ACCESS { get; set; }
        public string SELECTIVITY { get; set; }
        public string OVERRIDDEN_METHODID { get; set; }
        public string SUBJECT_TYPE_SCHEMA { get; set; }
        public string SUBJECT_TYPE_NAME { get; set; }
        public string QUALIFIER { get; set; }
        public string SCRATCHPAD_LENGTH { get; set; }
        public string LIB_ID { get; set; }
        public string SPEC_REG { get; set; }
        public string FEDERATED { get; set; }
        /// <summary>
        /// ALTEREDTS and LAST_REGEN_TIME keep time values as plain text with no format enforced, so
        /// parsing must allow for whatever format was stored.
        /// </summary>
        public string ALTEREDTS { get; set; }
        public string SOURCEROUTINEID { get; set; }
        public string SUBJECT_TYPE_ID { get; set; }
        public string THREADSAFE { get; set; }
        public string RESULY_SETS { get; set; }
        public string PROGRAM_TYPE { get; set; }
        public string VALID { get; set; }
        public string TEXT_BODY_OFFSET { get; set; }
        public string COMMIT_ON_RETURN { get; set; }
        public string NAMESPACE { get; set; }
        public string METHODPROPERTY { get; set; }
        public string EXECUTION_CONTROL { get; set; }
        public string DEBUG_MODE { get; set; }
        /// <summary>
        /// CODEPAGE and CODE_PAGE are separate, so a reader must use the one its writer filled.
        /// </summary>
        public string CODEPAGE { get; set; }
        public string ENCODING_SCHEME { get; set; }
        public string LAST_REGEN_TIME { get; set; }
        public string INHERITLOCKREQUEST { get; set; }
        public string DEFINERTYPE { get; set; }
        public string COLLATIONID { get; set; }
        public string COLLATIONID_ORDER_BY { get; set; }
        public string ROUTINEMODULEID { get; set; }
        public string PUBLISHED { get; set; }
        public string AUTONOMUS { get; set; }
        public string DIALECT { get; set; }
        public string SECURE { get; set; }
        public string STRING_UNITS { get; set; }
        public string ENV_ID { get; set; }
        /// <summary>
        /// PARMNAME and ORDINAL are independent of PARAMETER_NAME and ORDINAL_POSITION above, and
        /// the class never copies between them.
        /// </summary>
        public string  PARMNAME { get; set; }
        public string TYPENAME { get; set; }
        public string  ORDINAL { get; set; }
        /// <summary>
        /// LENGTH is text like every other size column here, so check it for null before
        /// conversion.
        /// </summary>
        public string LENGTH   { get; set; }
        public string ROW_TYPE { get; set; }
        public string CODE_PAGE { get; set; }
        public string  CAST_FUNCTION_ID { get; set; }
        public string  LOCATOR { get; set; }

        public string  TARGET_TYPE_SCHEMA { get; set; }
        public string TARGET_TYPE_NAME { get; set; }
        public string SCOPE_TAB_SCHEMA { get; set; }

        public string TRANSFORM_GROUP_NAME { get; set; }
        public string TYPE_MODULE_ID { get; set; }

        public string TARGET_TYPE_MODULE_ID { get; set; }
        public string IS_NULL_CALL { get; set; }
        public string SCHEMA_LEVEL_ROUTINE { get; set; }
        public string MAX_DYNAMIC_RESULT_SETS { get; set; }

        public string IS_USER_DEFINED_CAST { get; set; }
        public string IS_IMPLICITLY_INVOCABLE { get; set; }
        public string MODULE_SCHEMA { get; set; }
        public string MODULE_NAME { get; set; }
        public string UDT_CATALOG { get; set; }
        public string UDT_SCHEMA { get; set; }
        public string COLLATION_CATALOG { get; set; }
        public string COLLATION_SCHEMA { get; set; }

        public string CHARACTER_SET_CATALOG { get; set; }
        public string CHARACTER_SET_SCHEMA { get; set; }
        public string INTERVAL_TYPE { get; set; }
        public string INTERVAL_PRECISION { get; set; }
        public string USER_DEFINED_TYPE_CATALOG { get; set; }
        public string USER_DEFINED_TYPE_SCHEMA { get; set; }
        public string USER_DEFINED_TYPE_NAME { get; set; }
        public string ORIGIN_CON_ID { get; set; }
        public string OBJECT_TYPE { get; set; }
        public string AGGREGATE { get; set; }
        public string PIPELINED { get; set; }
        public string IMPL_TYPE_OWNER { get; set; }
        public string INTERFACE { get; set; }
        public string AUTH_ID { get; set; }
        public string POLYMORPHIC { get; set; }
        public string SQL_MACRO { get; set; }
        public string BLOCKCHAIN { get; set; }

        public string IS_RESULT { get; set; }
        public string AS_LOCATOR { get; set; }
        public string MAXIMUM_CARDINALITY { get; set; }
        public string PARAMETER_DEFAULT { get; set; }
        public string TYPE_UDT_CATALOG { get; set; }
        public string TYPE_UDT_SCHEMA { get; set; }
        /// <summary>
        /// TYPE_UDT_Name mixes case unlike its neighbours, so any lookup that matches property
        /// names case-sensitively must use this exact spelling. The same holds for
        /// TO_SQL_SPECIFIC_Name.
        /// </summary>
        public string TYPE_UDT_Name { get; set; }
        public string SCOPE_CATALOG { get; set; }
        public string SCOPE_SCHEMA { get; set; }

        public string SCOPE_NAME { get; set; }
        public string TO_SQL_SPECIFIC_CATALOG { get; set; }
        public string TO_SQL_SPECIFIC_SCHEMA { get; set; }
        public string NEWSAVEPOINTLEVEL { get; set; }
        public string IS_UDT_DEPENDENT { get; set; }
        public string RESULT_CAST_FROM_DATA_TYPE { get; set; }
        public string TO_SQL_SPECIFIC_Name { get; set; }
        /// <summary>
        /// RESULT_CAST_AS_LOCATOR, like every flag-style column in this class, is free text rather
        /// than a bool.
        /// </summary>
        public string RESULT_CAST_AS_LOCATOR { get; set; }
    }
}
