/*
 * Holds one index row as settable properties: an int Id, Entity and EntityName, then many string
 * values for index names, columns, uniqueness, statistics and storage. No member has logic, so a
 * new instance holds 0 and nulls until a caller fills what it has. Many values appear under
 * several spellings, each a separate property: TABLE_NAME, table_name and TableName, for instance,
 * or four spellings of the column name. Unlike the two column classes, it has no SchemaDetailsId,
 * SchemaValidationId or ConnectionId.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaTableIndexEntityDetail
    {
        /// <summary>
        /// Id is the only int here and defaults to 0 when not assigned.
        /// </summary>
        public int Id { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }

        /// <summary>
        /// TABLE_NAME is the first of three table-name properties, with table_name and TableName
        /// below. A case-insensitive name match cannot choose between TABLE_NAME and table_name.
        /// </summary>
        public string TABLE_NAME { get; set; }
        public string COLUMN_NAME { get; set; }
        public string INDEX_NAME { get; set; }
        /// <summary>
        /// Uniqueness is spread over NON_UNIQUE, index_uniqueness, IndexUniqueness, uniqueness,
        /// uniquerule, Made_Unique and made_unique. All are independent strings, and none is
        /// derived from another.
        /// </summary>
        public string NON_UNIQUE { get; set; }
        public string INDEX_TYPE { get; set; }
        /// <summary>
        /// SEQ_IN_INDEX is text, so sorting a multi-column index by it puts "10" before "2" unless
        /// it is parsed first.
        /// </summary>
        public string SEQ_IN_INDEX { get; set; }
        public string COLLATION { get; set; }
        public string CARDINALITY { get; set; }
        public string NULLABLE { get; set; }
        public string COMMENT { get; set; }
        public string INDEX_COMMENT { get; set; }
        public string SUB_PART { get; set; }
        public string PACKED { get; set; }

        /// <summary>
        /// This lower-case block repeats names from the block above. column_name and COLUMN_NAME,
        /// or index_name and INDEX_NAME, differ only in case yet store separate values.
        /// </summary>
        public string column_name { get; set; }
        public string index_name { get; set; }
        public string index_uniqueness { get; set; }
        public string uniquevalues { get; set; }
        /// <summary>
        /// sortorder and IndexSortOrder further down are two separate places for the same kind of
        /// value.
        /// </summary>
        public string sortorder { get; set; }


        public string TableName { get; set; }


        public string ColumnName { get; set; }
        public string IndexName { get; set; }
        public string IndexType { get; set; }
        public string IndexUniqueness { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// colNames is one string, not a list. Any splitting into column names is left to whoever
        /// reads it.
        /// </summary>
        public string colNames { get; set; }
        /// <summary>
        /// made_unique and Made_Unique below differ only in case and are separate properties.
        /// </summary>
        public string made_unique { get; set; }
        public string uniquerule { get; set; }
        /// <summary>
        /// indextype and IndexType above differ only in case. INDEX_TYPE and index_type are a
        /// second pair of the same kind.
        /// </summary>
        public string indextype { get; set; }
        public string Compression { get; set; }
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
        /// <summary>
        /// Average_Sequence_Fetch_Gap and the AvgPartition and DataPartition fields below exist
        /// only in this class, not in SchemaTableEntity, so copying by name into that type drops
        /// them.
        /// </summary>
        public string Average_Sequence_Fetch_Gap { get; set; }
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
        public string AvgPartition_Page_Fetch_Pairs { get; set; }
        public string AvgPartition_ClusterFactor { get; set; }
        public string DataPartition_ClusterFactor { get; set; }
        public string IndCard { get; set; }
        public string DefinerType { get; set; }
        public string CollectStatistics { get; set; }
        public string AvgLeafKeySize { get; set; }
        public string AvgNLeafKeySize { get; set; }
        /// <summary>
        /// LastUsed is held as text, so comparing two values orders them by characters, not by
        /// time.
        /// </summary>
        public string LastUsed { get; set; }
        public string PeriodName { get; set; }
        public string PeriodPolicy { get; set; }
        public string Made_WithoutOverlaps { get; set; }
        public string NullKeys { get; set; }
        public string Func_Path { get; set; }
        public string StringUnits { get; set; }
        public string EnvId { get; set; }

        /// <summary>
        /// table_name, Column_name and index_type are further case variants of TABLE_NAME,
        /// COLUMN_NAME and INDEX_TYPE above, each stored separately.
        /// </summary>
        public string table_name { get; set; }
        public string Column_name { get; set; }
        public string index_type { get; set; }
        public string uniqueness { get; set; }
        public string IndexSortOrder { get; set; }

        public string NumberOfUniqueValues { get; set; }
        /// <summary>
        /// COMPRESSION and Compression above differ only in case and hold separate values.
        /// </summary>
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
        /// <summary>
        /// NUM_ROWS and SAMPLE_SIZE are strings, so counts must be parsed before arithmetic, with
        /// null or "" handled first.
        /// </summary>
        public string NUM_ROWS { get; set; }
        public string SAMPLE_SIZE { get; set; }
        public string LAST_ANALYZED { get; set; }
        public string DEGREE { get; set; }
        public string INSTANCES { get; set; }
        public string PARTITIONED { get; set; }
        public string TEMPORARY { get; set; }
        public string GENERATED { get; set; }
        public string SECONDARY { get; set; }
        public string BUFFER_POOL { get; set; }
        public string FLASH_CACHE { get; set; }
        public string CELL_FLASH_CACHE { get; set; }
        public string USER_STATS { get; set; }
        public string DURATION { get; set; }
        public string PCT_DIRECT_ACCESS { get; set; }
        public string ITYP_OWNER { get; set; }
        public string ITYP_NAME { get; set; }
        public string PARAMETERS { get; set; }
        public string GLOBAL_STATS { get; set; }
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
        /// IsSelected is a string, not a bool, so it accepts any text and is null until set.
        /// </summary>
        public string IsSelected { get; set; }
    }
}
