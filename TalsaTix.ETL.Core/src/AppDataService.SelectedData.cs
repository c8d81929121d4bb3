/*
 * Reads stored schema metadata for selected entities and reshapes it into the flat row types that
 * describe views, indexes, triggers and MongoDB databases, plus the entities linked to one schema
 * validation. Each of the four "selected" methods follows the same pattern. For every requested
 * entity id, it filters the entity repository and one detail repository by that id and inner-joins
 * them on SchemaEntityId. It then materializes the joined rows with ToList and appends them to a
 * lazily concatenated result. All methods share the class's _unitOfWork for repository access and
 * _logger for a debug line before and after the work.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one SchemaViewEntity per view-detail row of each requested entity, with the
        /// entity's name copied onto every row. A null request throws at request.Length, and an
        /// empty array yields an empty sequence.
        /// </summary>
        public IEnumerable<SchemaViewEntity> GetSelectedViewData(SchemaEntity[] request)
        {
            // Starting from an empty sequence lets the loop append with Concat and makes a request
            // with no elements return an empty result rather than null.
            IEnumerable<SchemaViewEntity> result = Enumerable.Empty<SchemaViewEntity>();
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedViewData)} method calling.");
            // Elements are handled in array order, so output rows are grouped by request order. A
            // duplicated id is queried again and its rows appear twice.
            for (var i = 0; i < request.Length; i++)
            {
                // A new local is declared on each pass, so the query lambdas below capture this
                // element's id. The query also runs before the next pass because of the ToList
                // call.
                var schemaEntityId = request[i].SchemaEntityId;
                // Both sides are filtered by the same id before the join, so the join only
                // considers rows belonging to this one entity.
                var schemaEntityData = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                var schemaViewEntityDetailsData = _unitOfWork.GetRepository<ETL_schemaviewentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                // This is an inner join, so an entity with no view-detail rows contributes
                // nothing. An entity with several detail rows produces one output per detail row.
                // For example, entity 7 with three detail rows yields three rows, each with
                // EntityName and VIEW_NAME taken from the entity and the remaining fields taken
                // from its own detail row.
                var resultList = schemaEntityData.Join(schemaViewEntityDetailsData, s => s.SchemaEntityId, k => k.SchemaEntityId, (s, k) => new SchemaViewEntity
                {
                    EntityName = s.EntityName,
                    TABLE_NAME = k.TableName,
                    COLUMN_NAME = k.ColumnName,
                    VIEW_NAME = s.EntityName,
                    VIEW_DEFINITION = k.ViewDefinition,
                    TABLE_CATALOG = k.TableCatalog,
                    SECURITY_TYPE = k.SecurityType,
                    IS_UPDATABLE = k.IsUpdatable,
                    DEFINER = k.Definer,
                    COLLATION_CONNECTION = k.CollationConnection,
                    CHECK_OPTION = k.CheckOption,
                    CHARACTER_SET_CLIENT = k.CharacterSetClient,
                    Is_Insertable_Into = k.IsInsertableInto,
                    Is_Trigger_Updatable = k.IsTriggerUpdatable,
                    Is_Trigger_Deletable = k.IsTriggerDeletable,
                    Is_Trigger_Insertable_Into = k.IsTriggerInsertableInto,
                    TEXT_LENGTH = k.TextLength,
                    TEXT_VC = k.TextVC,
                    EDITIONING_VIEW = k.EditioningView,
                    CONTAINER_DATA = k.ContainerData,
                    BEQUEATH = k.Bequeath,
                    ORIGIN_CON_ID = k.OriginConId,
                    DEFAULT_COLLATION = k.DefaultCollation,
                    CONTAINERS_DEFAULT = k.ContainersDefault,
                    CONTAINER_MAP = k.ContainerMap,
                    EXTENDED_DATA_LINK = k.ExtendedDataLink,
                    EXTENDED_DATA_LINK_MAP = k.ExtendedDataLinkMap,
                    HAS_SENSITIVE_COLUMN = k.HasSensitiveColumn,
                    ADMIT_NULL = k.AdmitNull,
                    PDB_LOCAL_ONLY = k.PdbLocalOnly,
                    OID_TEXT_LENGTH = k.OidTextLength,
                    OID_TEXT = k.OidText,
                    VIEW_TYPE_OWNER = k.ViewTypeOwner,
                    VIEW_TYPE = k.ViewType,
                    SUPERVIEW_NAME = k.SuperviewName,
                    READONLY = k.ReadOnly,
                    FUNC_PATH = k.FuncPath,
                    VALID = k.Valid,
                    QUALIFIER = k.Qualifier,
                    DEFINERTYPE = k.DefinerType,
                    STRINGUNITS = k.StringUnits,
                    ViewName = k.ViewName,
                    ENVID = k.EnvId,
                    IsSelected = k.IsSelected
                })
                .ToList();

                // Concat is deferred, but each input is already a materialized list. Enumerating
                // the returned sequence therefore replays these lists without querying the
                // repositories again. Each pass adds one more link to the chain.
                result = result.Concat(resultList);
            }
            // This line is reached only when every element has been processed. An exception from
            // any query skips it and propagates to the caller.
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedViewData)} method called.");
            return result;
        
        }

        /// <summary>
        /// Lists the entities recorded under the schema details of one validation, returning one
        /// row per matching detail-and-entity pair with only the identifying fields filled in.
        /// </summary>
        public IEnumerable<SchemaViewEntity> GetSchemaValidationConnectiondetail(int validationDetailId)
        {
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSchemaValidationConnectiondetail)} method calling.");
            // The argument is compared with SchemaValidationId, so callers pass a validation id
            // despite the parameter's name.
            var resultSchemaDetailData = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable().Where(u => u.SchemaValidationId == validationDetailId);
            // This side is left unfiltered. The join on SchemaDetailsId keeps only the entities
            // whose detail passed the filter above.
            var resultSchemaEntityData = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable();
            // For example, a validation with two detail rows, each owning three entities, gives
            // six rows. A detail row with no entities adds none. Entity carries the entity's type
            // and EntityName carries its name.
            var listData = resultSchemaDetailData.Join(resultSchemaEntityData, u => u.SchemaDetailsId, s => s.SchemaDetailsId, (u, s) => new SchemaViewEntity()
            {
                SchemaValidationId = u.SchemaValidationId,
                SchemaDetailsId = u.SchemaDetailsId,
                ConnectionId = u.ConnectionId,
                Entity = s.EntityType,
                EntityName = s.EntityName
            }
           ).ToList();
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSchemaValidationConnectiondetail)} method called.");
            return listData;
        }

        /// <summary>
        /// Returns one SchemaTableEntity per index-detail row of each requested entity. It uses the
        /// same per-id filter, join, materialize and append steps as GetSelectedViewData, so the
        /// behaviour on null, empty or duplicated requests matches that method.
        /// </summary>
        public IEnumerable<SchemaTableEntity> GetSelectedIndexDataDetail(SchemaEntity[] request)
        {
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedIndexDataDetail)} method calling.");
            IEnumerable<SchemaTableEntity> result = Enumerable.Empty<SchemaTableEntity>();
            for (var i = 0; i < request.Length; i++)
            {                
                // Copied per pass so the query lambdas capture this element's id.
                var schemaEntityId = request[i].SchemaEntityId;
                var schemaEntityData = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                var schematableindexentitydetailData = _unitOfWork.GetRepository<ETL_schematableindexentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                // Inner join, so entities without index-detail rows drop out. Both EntityName and
                // TABLE_NAME take the entity's name, and every other field comes from the
                // index-detail row. An index spanning several columns gives one row per stored
                // detail row, each carrying its own COLUMN_NAME and SEQ_IN_INDEX.
                var resultList = schemaEntityData.Join(schematableindexentitydetailData, u => u.SchemaEntityId, l => l.SchemaEntityId, (u, l) => new SchemaTableEntity
                {
                    EntityName = u.EntityName,
                    TABLE_NAME = u.EntityName,
                    INDEX_NAME = l.IndexName,
                    COLUMN_NAME = l.ColumnName,
                    index_uniqueness = l.IndexUniqueness,
                    NumberOfUniqueValues = l.NumberOfUniqueValuesInIndex,
                    INDEX_TYPE = l.IndexType,
                    SEQ_IN_INDEX = l.SeqInIndex,
                    COLLATION = l.Collation,
                    CARDINALITY = l.Cardinality,
                    SUB_PART = l.SubPart,
                    PACKED = l.Packed,
                    NULLABLE = l.Nullable,
                    COMMENT = l.Comment,
                    INDEX_COMMENT = l.IndexComment,
                    Compression = l.Compression,
                    PREFIX_LENGTH = l.PrefixLength,
                    TABLESPACE_NAME = l.TablespaceName,
                    INI_TRANS = l.IniTrans,
                    MAX_TRANS = l.MaxTrans,
                    INITIAL_EXTENT = l.InitialExtent,
                    NEXT_EXTENT = l.Nextinytextent,
                    MIN_EXTENTS = l.MinExtents,
                    MAX_EXTENTS = l.MaxExtents,
                    PCT_INCREASE = l.PctIncrease,
                    PCT_THRESHOLD = l.PctThreshold,
                    INCLUDE_COLUMN = l.IncludeColumn,
                    FREELISTS = l.Freelists,
                    FREELIST_GROUPS = l.FreelistGroups,
                    PCT_FREE = l.PctFree,
                    LOGGING = l.Logging,
                    BLEVEL = l.Blevel,
                    LEAF_BLOCKS = l.LeafBlocks,
                    DISTINCT_KEYS = l.DistinctKeys,
                    AVG_LEAF_BLOCKS_PER_KEY = l.AvgLeafBlocksPerKey,
                    AVG_DATA_BLOCKS_PER_KEY = l.AvgDataBlocksPerKey,
                    CLUSTERING_FACTOR = l.ClusteringFactor,
                    STATUS = l.Status,
                    NUM_ROWS = l.NumRows,
                    LAST_ANALYZED = l.LastAnalyzed,
                    DEGREE = l.Degree,
                    INSTANCES = l.Instances,
                    PARTITIONED = l.Partitioned,
                    TEMPORARY = l.Temporary,
                    SECONDARY = l.Secondary,
                    BUFFER_POOL = l.BufferPool,
                    FLASH_CACHE = l.FlashCache,
                    CELL_FLASH_CACHE = l.CellFlashCache,
                    DURATION = l.Duration,
                    PCT_DIRECT_ACCESS = l.PctDirectAccess,
                    ITYP_OWNER = l.ItypOwner,
                    ITYP_NAME = l.ItypName,
                    PARAMETERS = l.Parameters,
                    DOMIDX_STATUS = l.DomidxStatus,
                    DOMIDX_OPSTATUS = l.DomidxOpStatus,
                    FUNCIDX_STATUS = l.FuncidxStatus,
                    JOIN_INDEX = l.JoinIndex,
                    IOT_REDUNDANT_PKEY_ELIM = l.IotRedundantPkeyElim,
                    DROPPED = l.Dropped,
                    VISIBILITY = l.Visibility,
                    DOMIDX_MANAGEMENT = l.DomidxManagement,
                    SEGMENT_CREATED =l.SegmentCreated,
                    ORPHANED_ENTRIES = l.OrphanedEntries,
                    Auto = l.Auto,
                    CONSTRAINT_INDEX = l.ConstraintIndex,
                    Iid = l.Iid,
                    Nleaf = l.Nleaf,
                    Nlevels = l.Nlevels,
                    FirstKeyCard = l.FirstKeyCard,
                    FullKeyCard = l.FullKeyCard,
                    ClusterRatio = l.ClusterRatio,
                    ClusterFactor = l.ClusterFactor,
                    User_Defined = l.UserDefined,
                    System_Required = l.SystemRequired,
                    Stats_Time =l.StatsTime,
                    Page_Fetch_Pairs = l.PageFetchPairs,
                    Definer = l.Definer,
                    Sequential_Pages = l.SequentialPages,
                    Density = l.IndexDensity,
                    First2KeyCard = l.First2KeyCard,
                    First3KeyCard = l.First3KeyCard,
                    First4KeyCard = l.First4KeyCard,
                    Unique_Colcount = l.UniqueColcount,
                    EntryType = l.EntryType,
                    MinPctUsed = l.MinPctUsed,
                    Reverse_Scans=l.ReverseScans,
                    IeSchema=l.IeSchema,
                    IeName=l.IeName,
                    IeArguments=l.IeArguments,
                    Index_Desc=l.IndexDesc,
                    Internal_Format=l.InternalFormat,
                    Index_ObjectId=l.IndexObjectId,
                    TbSpaceId=l.TbSpaceId,
                    Average_Sequence_Gap=l.AverageSequenceGap,
                    Average_Sequence_Pages=l.AverageSequencePages,
                    Average_Sequence_Fetch_Pages=l.AverageSequenceFetchPages,
                    Average_Random_Pages=l.AverageRandomPages,
                    Average_Random_Fetch_Pages=l.AverageRandomFetchPages,
                    Numrids=l.Numrids,
                    Numrids_Deleted=l.NumridsDeleted,
                    Num_Empty_Leafs=l.NumEmptyLeafs,
                    Os_Ptr_Size=l.OsPtrSize,
                    Level2PctFree=l.Level2PctFree,
                    PageSplit=l.PageSplit,
                    AvgPartition_ClusterRatio=l.AvgPartitionClusterRatio,
                    IsSelected=l.IsSelected,
                    NON_UNIQUE=l.NonUnique
                }
           ).ToList();
                // Appends the already materialized rows for this id. No database access is
                // deferred to the caller's enumeration.
                result = result.Concat(resultList);
            }
            // Logged only after all ids are processed without an exception.
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedIndexDataDetail)} method called.");
            return result; 
        }

        /// <summary>
        /// Returns one SchemaTriggerEntity per trigger-detail row of each requested entity,
        /// following the same filter, join and append pattern as the other selected-data methods.
        /// </summary>
        public IEnumerable<SchemaTriggerEntity> GetSelectedTriggerData(SchemaEntity[] request)
        {
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedTriggerData)} method calling.");
            IEnumerable<SchemaTriggerEntity> result = Enumerable.Empty<SchemaTriggerEntity>();
            for (var i = 0; i < request.Length; i++)
            {
                // Captured per pass by the two filters below.
                var schemaEntityId = request[i].SchemaEntityId;
                // Here the detail repository is queried first and becomes the outer side of the
                // join, the reverse of the view and index methods.
                var schematriggerentitydetailData = _unitOfWork.GetRepository<Etl_schematriggerentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                var schemaEntityData = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                // Because the detail rows are the outer source, output follows their order within
                // each id. Inner-join semantics still drop entities that have no trigger details.
                // TRIGGER_NAME is filled from the entity's name, and every other field is filled
                // from the trigger-detail row.
                var resultList = schematriggerentitydetailData.Join(schemaEntityData, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaTriggerEntity
                {
                    TRIGGER_NAME = u.EntityName,
                    EVENT_MANIPULATION = k.EventManipulation,
                    EVENT_OBJECT_CATALOG = k.EventObjectCatalog,
                    EVENT_OBJECT_SCHEMA = k.EventObjectSchema,
                    EVENT_OBJECT_TABLE = k.EventObjectTable,
                    ACTION_ORDER = k.ActionOrder,
                    ACTION_CONDITION = k.action_condition,
                    ACTION_STATEMENT = k.ActionStatement,
                    ACTION_ORIENTATION = k.ActionOrientation,
                    ACTION_TIMING = k.ActionTiming,
                    ACTION_REFERENCE_OLD_TABLE = k.ActionReferenceOldTable,
                    ACTION_REFERENCE_NEW_TABLE = k.ActionReferenceNewTable,
                    ACTION_REFERENCE_OLD_ROW = k.ActionReferenceOldRow,
                    ACTION_REFERENCE_NEW_ROW = k.ActionReferenceNewRow,
                    SQL_MODE = k.SqlMode,
                    DEFINER = k.Definer,
                    CHARACTER_SET_CLIENT = k.CharacterSetClient,
                    COLLATION_CONNECTION = k.CollationConnection,
                    DATABASE_COLLATION = k.DatabaseCollation,
                    TRIGGERING_EVENT = k.TriggeringEvent,
                    TRIGGER_TYPE = k.TriggerType,
                    TABLE_OWNER = k.TableOwner,
                    BASE_OBJECT_TYPE = k.BaseObjectType,
                    TABLE_NAME = k.TableName,
                    COLUMN_NAME = k.ColumnName,
                    REFERENCING_NAMES = k.ReferencingNames,
                    WHEN_CLAUSE = k.WhenClause,
                    STATUS = k.Status,
                    DESCRIPTION = k.Description,
                    ACTION_TYPE = k.ActionType,
                    TRIGGER_BODY = k.TriggerBody,
                    CROSSEDITION = k.Crossedition,
                    BEFORE_STATEMENT = k.BeforeStatement,
                    BEFORE_ROW = k.BeforeRow,
                    AFTER_STATEMENT = k.AfterStatement,
                    AFTER_ROW = k.AfterRow,
                    INSTEAD_OF_ROW = k.InsteadOfRow,
                    FIRE_ONCE = k.FireOnce,
                    APPLY_SERVER_ONLY = k.ApplyServerOnly,
                    SCHEMA = k.Schema,
                    TbName = k.TbName,
                    TbCreator = k.TbCreator,
                    TrigTime = k.TrigTime,
                    TrigEvent = k.TrigEvent,
                    Granularity = k.Granularity,
                    Valid = k.Valid,
                    Text = k.Text,
                    Func_Path = k.FuncPath,
                    Remarks = k.Remarks,
                    Qualifier = k.Qualifier,
                    DefinerType = k.DefinerType,
                    CollationId = k.CollationId,
                    CollationId_OrderBy = k.CollationIdOrderBy,
                    Secure = k.Secure,
                    Enabled = k.Enabled,
                    Lib_Id = k.LibId,
                    Debug_Mode = k.DebugMode,
                    StringUnits = k.StringUnits,
                    EnvId = k.EnvId,
                    IsSelected = k.IsSelected,
                    TRIGGER_SCHEMA = k.TriggerSchema,
                    owner = k.Owner,
                    database_name = k.DatabaseName,
                    allow_overlapping_execution = k.AllowOverlappingExecution,
                    comment = k.Comment,
                    condition = k.Condition,
                    created_on = k.CreatedOn,
                    definition = k.Definition,
                    error_integration = k.ErrorIntegration,
                    ID = k.ID,
                    last_committed_on = k.LastCommitedOn,
                    last_suspended_on = k.LastSuspendedOn,
                    predecessors = k.Predecessors,
                    schedule = k.Schedule,
                    schema_name = k.SchemaName,
                    state = k.State,
                    warehouse = k.Warehouse
                }
           ).ToList();
                // Materialized rows for this id are appended, so the result depends only on data
                // read during this call.
                result = result.Concat(resultList);
            }
            // Not logged if any query throws, so the absence of this line marks a failed call.
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedTriggerData)} method called.");
            return result;
        }

        /// <summary>
        /// Returns one SchemaMongoDatabaseEntity per MongoDB detail row of each requested entity.
        /// Ids without such rows contribute nothing, and duplicated ids repeat their rows.
        /// </summary>
        public IEnumerable<SchemaMongoDatabaseEntity> GetSelectedMongoDBData(SchemaEntity[] request)
        {
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedMongoDBData)} method calling.");
            IEnumerable<SchemaMongoDatabaseEntity> result = Enumerable.Empty<SchemaMongoDatabaseEntity>();
            for (var i = 0; i < request.Length; i++)
            {
                // Captured per pass by the filters below.
                var schemaEntityId = request[i].SchemaEntityId;
                // As in the trigger method, the detail side is the outer source of the join, so
                // row order follows the detail rows for each id.
                var schemamongodatabaseentitydetailData = _unitOfWork.GetRepository<Etl_schemamongodatabaseentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                var schemaEntityData = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntityId);
                // Entity takes the entity's name, while both Database and db are filled from the
                // same detail column, so the two always hold equal values. The count and size
                // fields map one-to-one onto the detail row.
                var resultList = schemamongodatabaseentitydetailData.Join(schemaEntityData, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoDatabaseEntity
                {
                    Entity = u.EntityName,
                    collections = k.CollectionCount,
                    views = k.ViewCount,
                    objects = k.ObjectCount,
                    avgObjSize = k.AverageObjectSize,
                    dataSize = k.DataSize,
                    storageSize = k.StorageSize,
                    freeStorageSize = k.FreeStorageSize,
                    indexes = k.IndexCount,
                    indexSize = k.IndexSize,
                    indexFreeStorageSize = k.IndexFreeStorageSize,
                    totalSize = k.TotalSize,
                    totalFreeStorageSize = k.TotalFreeStorageSize,
                    scaleFactor = k.ScaleFactor,
                    fsUsedSize = k.FSUsedSize,
                    fsTotalSize = k.FSTotalSize,
                    ok = k.Ok,
                    Database = k.Database,
                    db = k.Database,
                    IsSelected = k.IsSelected
                }
           ).ToList();
                // ToList has already run the join for this id, so the returned sequence holds
                // fixed rows rather than pending queries.
                result = result.Concat(resultList);                               
            }
            // Reached only when the loop finishes. A failure in any iteration ends the call before
            // this log line.
            _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSelectedMongoDBData)} method called.");
            return result;
        }
    }
}
