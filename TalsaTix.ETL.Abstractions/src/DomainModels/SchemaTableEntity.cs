/*
 * Holds one row of schema metadata as a flat set of settable properties. Four int keys,
 * ConnectionId, Entity and EntityName come first, and every other value is a string. No member has
 * logic, validation or a constructor of its own, so a new instance has 0 in each int and null in
 * each string until a caller assigns them. Column, constraint and index fields sit side by side in
 * the one class: whatever fills an instance sets the fields it has, and the rest stay null.
 * Several properties differ only in letter case. C# keeps them apart, but anything that matches
 * names without regard to case cannot tell them apart.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    /// <summary>
    /// Nothing overrides Equals or GetHashCode, so two instances holding the same values are still
    /// unequal under == and count as different keys in a dictionary or set.
    /// </summary>
    public class SchemaTableEntity
    {
        /// <summary>
        /// The int keys default to 0, so an unset key looks the same as a real 0. A lookup by 0
        /// matches every instance whose key was never assigned.
        /// </summary>
        public int Id { get; set; }
        public int SchemaDetailsId { get; set; }
        public int SchemaEntityId { get; set; }
        public int SchemaValidationId { get; set; }
        /// <summary>
        /// ConnectionId is text, unlike the other keys. With == the comparison is ordinal and
        /// case-sensitive, so "a" and "A" count as different connections.
        /// </summary>
        public string ConnectionId { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }

        /// <summary>
        /// From here on every value is a string, even where the name reads as a number or flag, and
        /// callers must parse them. Sorting ORDINAL_POSITION as text puts "10" before "2".
        /// int.Parse throws on both null and "", so empty values need a check before parsing.
        /// </summary>
        public string TABLE_NAME { get; set; }
        /// <summary>
        /// COLUMN_NAME and ColumnName further down are separate properties. Setting one leaves the
        /// other null, and nothing here copies between them.
        /// </summary>
        public string COLUMN_NAME { get; set; }
        public string CONSTRAINT_NAME { get; set; }
        public string CONSTRAINT_TYPE { get; set; }
        /// <summary>
        /// IS_NULLABLE is plain text, so a check written for one spelling misses another: "YES" ==
        /// "Yes" is false under ordinal comparison.
        /// </summary>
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
        public string DATETIME_PRECISION { get; set; }
        public string CHARACTER_SET_NAME { get; set; }
        public string COLLATION_NAME { get; set; }
        public string EXTRA { get; set; }
        public string CHARACTER_OCTET_LENGTH { get; set; }
        public string COLUMN_COMMENT { get; set; }
        public string GENERATION_EXPRESSION { get; set; }


        /// <summary>
        /// This block repeats ideas already present above under other names, such as DATA_DEFAULT
        /// beside COLUMN_DEFAULT and DATA_SCALE beside NUMERIC_SCALE. Nothing links them, so a
        /// reader must know which one a given instance had filled.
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
        /// <summary>
        /// LOW_VALUE and HIGH_VALUE are kept as opaque strings. Nothing in this class converts or
        /// compares them.
        /// </summary>
        public string LOW_VALUE { get; set; }
        public string HIGH_VALUE { get; set; }
        /// <summary>
        /// DENSITY and Density further down differ only in case. They hold separate values, and a
        /// case-insensitive name match has two candidates.
        /// </summary>
        public string DENSITY { get; set; }
        public string NUM_NULLS { get; set; }
        public string NUM_BUCKETS { get; set; }
        public string SAMPLE_SIZE { get; set; }
        public string CHAR_COL_DECL_LENGTH { get; set; }
        public string GLOBAL_STATS { get; set; }
        /// <summary>
        /// Avg_Col_Len and AVG_COL_LENGTH further down are separate properties. A value written to
        /// one does not appear in the other.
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
        /// <summary>
        /// COLLATION is distinct from COLLATION_NAME above, and each is stored on its own.
        /// </summary>
        public string COLLATION { get; set; }
        public string COLLATION_SCHEMA { get; set; }
        public string DOMAIN_NAME { get; set; }
        public string DOMAIN_CATALOG { get; set; }
        public string DOMAIN_SCHEMA { get; set; }
        public string NUMERIC_PRECISION_RADIX { get; set; }
        public string CHARACTER_SET_CATALOG { get; set; }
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
        /// NAME and Name further down differ only in case and are separate properties. This block
        /// also starts a third naming scheme for column facts, beside COLUMN_NAME and ColumnName.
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
        /// IDENTITY sits beside IS_IDENTITY and IDENTITY_COLUMN above as three independent strings.
        /// None of them is derived from the others.
        /// </summary>
        public string IDENTITY { get; set; }
        /// <summary>
        /// COMPRESS, Compression and COMPRESSION are three properties. The last two differ only in
        /// case.
        /// </summary>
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
        /// Index fields start here in the same class as the column fields, so one instance can
        /// carry both kinds. The ones a filler does not set stay null.
        /// </summary>
        public string INDEX_NAME { get; set; }
        public string NON_UNIQUE { get; set; }
        public string INDEX_TYPE { get; set; }
        public string SEQ_IN_INDEX { get; set; }
        public string CARDINALITY { get; set; }
        public string NULLABLE { get; set; }
        public string COMMENT { get; set; }
        public string INDEX_COMMENT { get; set; }
        public string SUB_PART { get; set; }
        public string PACKED { get; set; }

        /// <summary>
        /// index_uniqueness and IndexUniqueness below are separate. Both sit alongside NON_UNIQUE
        /// and uniquerule, and no member keeps them in agreement.
        /// </summary>
        public string index_uniqueness { get; set; }

        /// <summary>
        /// TableName is independent of TABLE_NAME above. Code reading one spelling sees null if
        /// only the other was set.
        /// </summary>
        public string TableName { get; set; }


        public string ColumnName { get; set; }
        public string IndexName { get; set; }
        /// <summary>
        /// IndexType and indextype differ only in case, and INDEX_TYPE above is a third copy. All
        /// three are separate strings.
        /// </summary>
        public string IndexType { get; set; }
        public string IndexUniqueness { get; set; }

        public string Name { get; set; }
        public string uniquerule { get; set; }
        public string indextype { get; set; }
        public string Compression { get; set; }
        /// <summary>
        /// PctFree and PCT_FREE further down are separate properties that differ by underscore and
        /// case.
        /// </summary>
        public string PctFree { get; set; }
        public string Iid { get; set; }
        public string Nleaf { get; set; }
        public string Nlevels { get; set; }
        public string FirstKeyCard { get; set; }
        public string FullKeyCard { get; set; }
        public string ClusterRatio { get; set; }
        public string ClusterFactor { get; set; }
        public string User_Defined { get; set; }
        public string System_Required { get; set; }
        public string Stats_Time { get; set; }
        public string Page_Fetch_Pairs { get; set; }
        public string Remarks { get; set; }
        public string Definer { get; set; }
        public string Made_Unique { get; set; }
        public string Sequential_Pages { get; set; }
        public string Density { get; set; }
        public string First2KeyCard { get; set; }
        public string First3KeyCard { get; set; }
        public string First4KeyCard { get; set; }
        public string Unique_Colcount { get; set; }
        public string EntryType { get; set; }
        public string MinPctUsed { get; set; }
        public string Reverse_Scans { get; set; }
        public string IeSchema { get; set; }
        public string IeName { get; set; }
        public string IeArguments { get; set; }
        public string Index_Desc { get; set; }
        public string Internal_Format { get; set; }
        public string Index_ObjectId { get; set; }
        public string TbSpaceId { get; set; }
        public string Average_Sequence_Pages { get; set; }
        public string Average_Sequence_Gap { get; set; }
        public string Average_Sequence_Fetch_Pages { get; set; }
        public string Average_Random_Pages { get; set; }
        public string Average_Random_Fetch_Pages { get; set; }
        public string Numrids { get; set; }
        public string Numrids_Deleted { get; set; }
        public string Num_Empty_Leafs { get; set; }
        public string Os_Ptr_Size { get; set; }
        public string Level2PctFree { get; set; }
        public string PageSplit { get; set; }
        public string AvgPartition_ClusterRatio { get; set; }

        /// <summary>
        /// This block holds storage and status values as strings too. NUM_ROWS must be parsed
        /// before any arithmetic, and LAST_ANALYZED compares as text, so its order follows the
        /// characters and not the calendar.
        /// </summary>
        public string NumberOfUniqueValues { get; set; }
        public string COMPRESSION { get; set; }
        public string PREFIX_LENGTH { get; set; }
        public string TABLESPACE_NAME { get; set; }
        public string INI_TRANS { get; set; }
        public string MAX_TRANS { get; set; }
        public string INITIAL_EXTENT { get; set; }
        public string NEXT_EXTENT { get; set; }
        public string MIN_EXTENTS { get; set; }
        public string MAX_EXTENTS { get; set; }
        public string PCT_INCREASE { get; set; }
        public string PCT_THRESHOLD { get; set; }
        public string INCLUDE_COLUMN { get; set; }
        public string FREELISTS { get; set; }
        public string FREELIST_GROUPS { get; set; }
        public string PCT_FREE { get; set; }
        public string LOGGING { get; set; }
        public string BLEVEL { get; set; }
        public string LEAF_BLOCKS { get; set; }
        public string DISTINCT_KEYS { get; set; }
        public string AVG_LEAF_BLOCKS_PER_KEY { get; set; }
        public string AVG_DATA_BLOCKS_PER_KEY { get; set; }
        public string CLUSTERING_FACTOR { get; set; }
        public string STATUS { get; set; }
        public string NUM_ROWS { get; set; }
        public string LAST_ANALYZED { get; set; }
        public string DEGREE { get; set; }
        public string INSTANCES { get; set; }
        public string PARTITIONED { get; set; }
        public string TEMPORARY { get; set; }
        public string SECONDARY { get; set; }
        public string BUFFER_POOL { get; set; }
        public string FLASH_CACHE { get; set; }
        public string CELL_FLASH_CACHE { get; set; }
        public string DURATION { get; set; }
        public string PCT_DIRECT_ACCESS { get; set; }
        public string ITYP_OWNER { get; set; }
        public string ITYP_NAME { get; set; }
        public string PARAMETERS { get; set; }
        public string DOMIDX_STATUS { get; set; }
        public string DOMIDX_OPSTATUS { get; set; }
        public string FUNCIDX_STATUS { get; set; }
        public string JOIN_INDEX { get; set; }
        public string IOT_REDUNDANT_PKEY_ELIM { get; set; }
        public string DROPPED { get; set; }
        public string VISIBILITY { get; set; }
        public string DOMIDX_MANAGEMENT { get; set; }
        public string SEGMENT_CREATED { get; set; }
        public string ORPHANED_ENTRIES { get; set; }
        public string INDEXING { get; set; }
        public string Auto { get; set; }
        public string CONSTRAINT_INDEX { get; set; }

        /// <summary>
        /// IsSelected is a string, not a bool, so it accepts any text and starts as null. Any code
        /// that reads it has to decide what counts as selected.
        /// </summary>
        public string IsSelected { get; set; }
    }
}
