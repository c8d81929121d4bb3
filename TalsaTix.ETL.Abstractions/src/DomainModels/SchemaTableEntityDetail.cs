/*
 * Holds one column-level row of schema metadata as settable properties. Three int keys,
 * ConnectionId, Entity and EntityName come first, followed by a long run of string values. There
 * is no logic, so an instance holds only what a caller assigns, with 0 in the ints and null in the
 * strings otherwise. Unlike SchemaTableEntity, it has no SchemaEntityId and no index fields, and
 * it adds COLUMN_KEY, IS_UPDATABLE, CHARACTER_SET_SCHEMA, COLLATION_CATALOG and TABLE_COLLATION.
 * Copying between the two classes by matching names drops whatever only one side has.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaTableEntityDetail
    {
        /// <summary>
        /// The int keys default to 0, so an unassigned key cannot be told apart from a real 0 when
        /// instances are filtered by these ids.
        /// </summary>
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }

        /// <summary>
        /// Every value from here on is a string, including ones that read as numbers. Ordering by
        /// ORDINAL_POSITION as text puts "10" before "2", so callers parse first and must handle
        /// null or "", which int.Parse rejects.
        /// </summary>
        public string TABLE_NAME { get; set; }
        public string COLUMN_NAME { get; set; }
        public string CONSTRAINT_NAME { get; set; }
        public string CONSTRAINT_TYPE { get; set; }
        public string IS_NULLABLE { get; set; }
        public string DATA_TYPE { get; set; }
        public string COLUMN_TYPE { get; set; }
        public string PRIVILEGES { get; set; }
        public string CHARACTER_MAXIMUM_LENGTH { get; set; }
        public string TABLE_CATALOG { get; set; }
        public string COLUMN_DEFAULT { get; set; }
        public string NUMERIC_PRECISION { get; set; }
        public string ORDINAL_POSITION { get; set; }
        public string NUMERIC_SCALE { get; set; }
        /// <summary>
        /// COLUMN_KEY exists only in this class. SchemaTableEntity has no property of this name, so
        /// it is lost when values move into that type by name.
        /// </summary>
        public string COLUMN_KEY { get; set; }
        public string DATETIME_PRECISION { get; set; }
        public string CHARACTER_SET_NAME { get; set; }
        public string COLLATION_NAME { get; set; }
        public string EXTRA { get; set; }
        public string CHARACTER_OCTET_LENGTH { get; set; }
        public string COLUMN_COMMENT { get; set; }
        public string GENERATION_EXPRESSION { get; set; }


        /// <summary>
        /// This block restates column facts under other names, for example DATA_DEFAULT beside
        /// COLUMN_DEFAULT. Each is stored separately and none is filled from another.
        /// </summary>
        public string DATA_LENGTH { get; set; }
        public string DATA_TYPE_MOD { get; set; }
        public string DATA_TYPE_OWNER { get; set; }
        public string DATA_PRECISION { get; set; }
        public string DATA_SCALE { get; set; }
        public string COLUMN_ID { get; set; }
        public string DEFAULT_LENGTH { get; set; }
        public string DATA_DEFAULT { get; set; }
        public string NUM_DISTINCT { get; set; }
        public string LOW_VALUE { get; set; }
        public string HIGH_VALUE { get; set; }
        public string DENSITY { get; set; }
        public string NUM_NULLS { get; set; }
        public string NUM_BUCKETS { get; set; }
        public string SAMPLE_SIZE { get; set; }
        public string CHAR_COL_DECL_LENGTH { get; set; }
        public string GLOBAL_STATS { get; set; }
        /// <summary>
        /// Avg_Col_Len and AVG_COL_LENGTH further down are two properties. Setting one leaves the
        /// other untouched.
        /// </summary>
        public string Avg_Col_Len { get; set; }
        public string CHAR_LENGTH { get; set; }
        public string CHAR_USED { get; set; }
        public string V80_FMT_IMAGE { get; set; }
        public string DATA_UPGRADED { get; set; }
        public string HISTOGRAM { get; set; }
        public string DEFAULT_ON_NULL { get; set; }
        public string IDENTITY_COLUMN { get; set; }
        public string EVALUATION_EDITION { get; set; }
        public string UNUSABLE_BEFORE { get; set; }
        public string UNUSABLE_BEGINNING { get; set; }
        public string COLLATION { get; set; }
        public string COLLATION_SCHEMA { get; set; }
        public string DOMAIN_NAME { get; set; }
        public string DOMAIN_CATALOG { get; set; }
        public string DOMAIN_SCHEMA { get; set; }
        public string NUMERIC_PRECISION_RADIX { get; set; }
        public string CHARACTER_SET_CATALOG { get; set; }
        /// <summary>
        /// IS_UPDATABLE, CHARACTER_SET_SCHEMA and COLLATION_CATALOG are present here but not in
        /// SchemaTableEntity.
        /// </summary>
        public string IS_UPDATABLE { get; set; }
        public string CHARACTER_SET_SCHEMA { get; set; }
        public string COLLATION_CATALOG { get; set; }
        public string INTERVAL_TYPE { get; set; }
        public string INTERVAL_PRECISION { get; set; }
        public string UDT_CATALOG { get; set; }
        public string UDT_SCHEMA { get; set; }
        public string UDT_NAME { get; set; }
        public string SCOPE_CATALOG { get; set; }
        public string SCOPE_NAME { get; set; }
        public string SCOPE_SCHEMA { get; set; }
        public string MAXIMUM_CARDINALITY { get; set; }
        public string DTD_IDENTIFIER { get; set; }
        public string IS_SELF_REFERENCING { get; set; }
        public string IS_IDENTITY { get; set; }
        public string IDENTITY_GENERATION { get; set; }
        public string IDENTITY_START { get; set; }
        public string IDENTITY_INCREMENT { get; set; }
        public string IDENTITY_MAXIMUM { get; set; }
        public string IDENTITY_MINIMUM { get; set; }
        public string IDENTITY_CYCLE { get; set; }
        public string IS_GENERATED { get; set; }
        public string AVG_COL_LENGTH { get; set; }


        /// <summary>
        /// NAME starts another block of column facts. It is independent of COLUMN_NAME above, so a
        /// reader must know which field a given instance used.
        /// </summary>
        public string NAME { get; set; }
        public string COL_TYPE { get; set; }
        public string COLUMN_NO { get; set; }
        public string LENGTH { get; set; }
        public string REMARK { get; set; }
        public string CODE_PAGE { get; set; }
        public string DBCS_CODE_PG { get; set; }
        public string SCALE { get; set; }
        public string COLUMN_CARD { get; set; }
        public string HIGH2KEY { get; set; }
        public string LOW2KEY { get; set; }
        public string KEY_SEQ { get; set; }
        public string TYPE_NAME { get; set; }
        public string TYPE_SCHEMA { get; set; }
        public string LONG_LENGTH { get; set; }
        public string LOGGED { get; set; }
        public string COMPACT { get; set; }
        public string NQUANTILES { get; set; }
        public string N_MOST_FREQ { get; set; }
        public string COMPOSITE_CODE_PAGE { get; set; }
        public string PART_KEY_SEQ { get; set; }
        public string SOURCE_TABLE_SCHEMA { get; set; }
        public string SOURCE_TABLE_NAME { get; set; }
        public string HIDDEN { get; set; }
        public string GENERATED { get; set; }
        public string INLINE_LENGTH { get; set; }
        public string AVG_COL_LEN_CHAR { get; set; }
        public string SUB_COUNT { get; set; }
        public string SUB_DELIM_LENGTH { get; set; }
        /// <summary>
        /// IDENTITY, IS_IDENTITY and IDENTITY_COLUMN are three separate strings, with no rule here
        /// that keeps them consistent.
        /// </summary>
        public string IDENTITY { get; set; }
        public string COMPRESS { get; set; }
        public string AVG_DISTINCT_PER_PAGE { get; set; }
        public string PAGE_VARIANCE_RATIO { get; set; }
        public string IMPLICIT_VALUE { get; set; }
        public string SEC_LABEL_ID { get; set; }
        public string COLLATION_ID { get; set; }
        public string PCT_INLINED { get; set; }
        public string PCT_ENCODED { get; set; }
        public string AVG_ENCODED_COLLEN { get; set; }
        public string USER_STATS { get; set; }
        /// <summary>
        /// TABLE_COLLATION is separate from COLLATION and COLLATION_NAME and exists only in this
        /// class.
        /// </summary>
        public string TABLE_COLLATION { get; set; }


        /// <summary>
        /// IsSelected is text rather than a bool, so it starts as null and any string is accepted.
        /// Code that reads it decides which values mean selected.
        /// </summary>
        public string IsSelected { get; set; }
    }
}
