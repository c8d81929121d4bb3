/*
 * Resolves selected schema entities into detailed metadata records for four kinds of object:
 * domains, events, MongoDB current operations and routines. Each public method walks the request
 * array in order. For every SchemaEntityId it filters a kind-specific detail repository and the
 * shared ETL_schemaentity repository through the same _unitOfWork, inner-joins the two on
 * SchemaEntityId, and copies the entity's name plus the detail columns into the output model. Each
 * per-id result is run at once with ToList and appended with Concat, so the returned sequence
 * lists rows grouped by request order. The four methods share no state beyond _unitOfWork and
 * _logger and can be called in any order.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    /// <summary>Handles the _App data services.</summary>
    public partial class AppDataService : IAppData
    {
        #region METHOD TYPE : GET

        /// <summary>
        /// Builds the domain metadata list for the requested entities. An empty request array skips
        /// the loop, runs no query and returns an empty sequence, while a null array throws on
        /// request.Length. Duplicate ids are not merged: passing the same SchemaEntityId twice
        /// queries it twice and returns its rows twice.
        /// </summary>
        public IEnumerable<SchemaDomainEntity> GetSelectedDomainData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedDomainData method calling.");
            // Starts as an empty sequence so Concat can grow it without a null check, and so an
            // empty request yields an empty, non-null result.
            IEnumerable<SchemaDomainEntity> dataSchemaDomain = Enumerable.Empty<SchemaDomainEntity>();

            // One join is executed per request entry, so the work grows with the array length: 5
            // ids execute the join 5 times.
            for (int i = 0; i < request.Length; i++)
            {
                // The id is copied into a variable declared inside the loop, so each iteration's
                // query lambdas capture their own value rather than one shared across iterations.
                var dataSchemaDomainEntityId = request[i].SchemaEntityId;
                // Only builds a query; nothing is read until the ToList at the end of the join
                // below. Both sides are filtered to the same id before joining, so the join key
                // only has to match that one value.
                var resultDataSchemaDomainDetail = _unitOfWork.GetRepository<Etl_schemadomainentitydetail>().Queryable().Where(u => u.SchemaEntityId == dataSchemaDomainEntityId);
                var dataSchemaDomainEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == dataSchemaDomainEntityId);
                // An inner join keeps a detail row only if a schema entity row with the same id
                // exists, and pairs each detail row with each matching entity row. For example, 3
                // detail rows and 1 entity row for id 7 give 3 results, all named after that
                // entity, while 3 detail rows and no entity row give none. DOMAIN_NAME is the only
                // field taken from the entity; all others come from the detail row.
                var combinedSelectedSchemaDomainData = resultDataSchemaDomainDetail.Join(dataSchemaDomainEntity, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaDomainEntity
                {
                    DOMAIN_NAME = u.EntityName,
                    DOMAIN_CATALOG = k.DomainCatalog,
                    DOMAIN_TYPE = k.DataType,
                    CHARACTER_MAXIMUM_LENGTH = k.CharacterMaximumLength,
                    CHARACTER_OCTET_LENGTH = k.CharacterOctetLength,
                    COLLATION_CATALOG = k.CollationCatalog,
                    COLLATION_SCHEMA = k.CollationSchema,
                    COLLATION_NAME = k.CollationName,
                    CHARACTER_SET_CATALOG = k.CharacterSetCatalog,
                    CHARACTER_SET_SCHEMA = k.CharacterSetSchema,
                    CHARACTER_SET_NAME = k.CharacterSetName,
                    NUMERIC_PRECISION = k.NumericPrecision,
                    NUMERIC_PRECISION_RADIX = k.NumericPrecisionRadix,
                    NUMERIC_SCALE = k.NumericScale,
                    DATETIME_PRECISION = k.DatetimePrecision,
                    DOMAIN_DEFAULT = k.DomainDefault,
                    INTERVAL_TYPE = k.IntervalType,
                    INTERVAL_PRECISION = k.IntervalPrecision,
                    UDT_CATALOG = k.UdtCatalog,
                    UDT_SCHEMA = k.UdtSchema,
                    UDT_NAME = k.UdtName,
                    SCOPE_CATALOG = k.ScopeCatalog,
                    SCOPE_SCHEMA = k.ScopeSchema,
                    SCOPE_NAME = k.ScopeName,
                    MAXIMUM_CARDINALITY = k.MaximumCardinality,
                    DTD_IDENTIFIER = k.DtdIdentifier,
                    TABLE_NAME = k.TableName,
                    COLUMN_NAME = k.ColumnName,
                    IsSelected = k.IsSelected,
                    TABLE_SCHEMA = k.TableSchema,
                    DOMAIN_SCHEMA = k.DomainSchema,
                    TABLE_CATALOG = k.TableCatalog
                }).ToList();
                // Concat does not copy but chains the lists built so far. Because each list was
                // already filled by ToList, enumerating the result later runs no further queries
                // and yields the same rows each time.
                dataSchemaDomain = dataSchemaDomain.Concat(combinedSelectedSchemaDomainData);
            }
            _logger.Debug("AppDataService.GetSelectedDomainData method called.");
            // Rows come back grouped in request order, and within one id in the order the join
            // produced them.
            return dataSchemaDomain;
        }

        /// <summary>
        /// Follows the same pattern as GetSelectedDomainData for event details. An empty request
        /// gives an empty result, duplicate ids give duplicate rows, and detail rows without a
        /// matching schema entity are dropped by the inner join.
        /// </summary>
        public IEnumerable<SchemaEventEntity> GetSelectedEventData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedEventData method calling.");
            IEnumerable<SchemaEventEntity> dataSchemaEvent = Enumerable.Empty<SchemaEventEntity>();

            for (int i = 0; i < request.Length; i++)
            {
                var dataSchemaEventEntityId = request[i].SchemaEntityId;
                var resultDataSchemaEventDetail = _unitOfWork.GetRepository<Etl_schemaevententitydetail>().Queryable().Where(u => u.SchemaEntityId == dataSchemaEventEntityId);
                var dataSchemaEventEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == dataSchemaEventEntityId);
                // EVENT_NAME comes from the schema entity's EntityName, and EVENT_SCHEMA is read
                // from the detail property spelled EvenSchema. Every other field is copied one to
                // one from the detail row. With two detail rows and one entity row for an event
                // id, two SchemaEventEntity objects result, both carrying the same EVENT_NAME.
                var combinedSelectedSchemaEventData = resultDataSchemaEventDetail.Join(dataSchemaEventEntity, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaEventEntity
                {
                    EVENT_NAME = u.EntityName,
                    EVENT_SCHEMA = k.EvenSchema,
                    DEFINER = k.Definer,
                    TIME_ZONE = k.TimeZone,
                    EVENT_BODY = k.EventBody,
                    EVENT_DEFINITION = k.EventDefinition,
                    EVENT_TYPE = k.EventType,
                    EXECUTE_AT = k.ExecuteAt,
                    INTERVAL_VALUE = k.IntervalValue,
                    INTERVAL_FIELD = k.IntervalField,
                    SQL_MODE = k.SqlMode,
                    STARTS = k.Starts,
                    ENDS = k.Ends,
                    STATUS = k.Status,
                    ON_COMPLETION = k.OnCompletion,
                    FILTER = k.Filter,
                    IsSelected = k.IsSelected
                }).ToList();
                // Appends this id's already materialized rows; the result keeps growing as one
                // chained sequence across iterations.
                dataSchemaEvent = dataSchemaEvent.Concat(combinedSelectedSchemaEventData);
            }
            _logger.Debug("AppDataService.GetSelectedEventData method called.");
            return dataSchemaEvent;
        }

        /// <summary>
        /// Returns MongoDB current-operation snapshots for the selected entities, using the same
        /// filter, join, ToList and Concat steps as the other methods. Here the output fields use
        /// the camel-case names of the target model, and the entity name lands in Entity.
        /// </summary>
        public IEnumerable<SchemaMongoCurrentOpsEntity> GetSelectedMongoDBCurrentOpsData(SchemaEntity[] request)
        {
            // The debug text says GetSelectedCurrentOpsData rather than this method's name, so log
            // searches for this method must use that string.
            _logger.Debug("AppDataService.GetSelectedCurrentOpsData method calling.");
            IEnumerable<SchemaMongoCurrentOpsEntity> dataSchemaCurrentOps = Enumerable.Empty<SchemaMongoCurrentOpsEntity>();

            for (int i = 0; i < request.Length; i++)
            {
                var dataSchemaCurrendOpsEntityId = request[i].SchemaEntityId;
                var resultDataSchemaCurrentOpsDetail = _unitOfWork.GetRepository<Etl_schemamongocurrentopsentitydetail>().Queryable().Where(u => u.SchemaEntityId == dataSchemaCurrendOpsEntityId);
                // Despite its name, this variable filters the shared ETL_schemaentity repository,
                // the same source the domain, event and routine methods join against.
                var dataSchemaEventEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == dataSchemaCurrendOpsEntityId);
                // Most fields map straight across from the detail row, but a few change name on
                // the way. Description becomes desc, IsActive becomes active, and RunningSeconds
                // and RunningMicroSeconds become secs_running and microsecs_running. An id with
                // detail rows but no schema entity row produces no output.
                var combinedSelectedSchemaEventData = resultDataSchemaCurrentOpsDetail.Join(dataSchemaEventEntity, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoCurrentOpsEntity
                {
                    Entity = u.EntityName,
                    type = k.Type,
                    host = k.Host,
                    desc = k.Description,
                    connectionId = k.ConnectionID,
                    client = k.Client,
                    appName = k.AppName,
                    clientMetadata = k.ClientMetaData,
                    active = k.IsActive,
                    currentOpTime = k.CurrentOpTime,
                    effectiveUsers = k.EffectiveUsers,
                    opid = k.OPID,
                    lsid = k.LSID,
                    secs_running = k.RunningSeconds,
                    microsecs_running = k.RunningMicroSeconds,
                    op = k.OP,
                    ns = k.NS,
                    command = k.Command,
                    planSummary = k.PlanSummary,
                    cursor = k.Cursor,
                    msg = k.MSG,
                    progress = k.Progress,
                    killPending = k.KillPending,
                    numYields = k.NumYields,
                    dataThroughputLastSecond = k.DataThroughputLastSecond,
                    dataThroughputAverage = k.DataThroughputAverage,
                    waitingForLatch = k.WaitingForLatch,
                    locks = k.Locks,
                    waitingForLock = k.WaitingForLock,
                    lockStats = k.LockStats,
                    waitingForFlowControl = k.WaitingForFlowControl,
                    remainingOperationTimeEstimated = k.RemainingOperationTimeEstimated,
                    approxDocumentsToCopy = k.ApproxDocumentsToCopy,
                    documentsCopied = k.DocumentsCopied,
                    approxBytesToCopy = k.ApproxBytesToCopy,
                    bytesCopied = k.BytesCopied,
                    totalCopyTimeElapsed = k.TotalCopyTimeElapsed,
                    oplogEntriesFetched = k.OplogEntriesFetched,
                    oplogEntriesApplied = k.OplogEntriesApplied,
                    totalApplyTimeElapsed = k.TotalApplyTimeElapsed,
                    countWritesDuringCriticalSection = k.CountWritesDuringCriticalSection,
                    totalCriticalSectionTimeElapsed = k.TotalCriticalSectionTimeElapsed,
                    donorState = k.DonorState,
                    recipientState = k.RecipientState,
                    coordinatorState = k.CoordinatorState,
                    opStatus = k.OpStatus,
                    flowControlStats = k.FlowControlStats,
                    totalOperationTimeElapsed = k.TotalOperationTimeElapsed,
                    fsyncLock = k.FsyncLock,
                    info = k.Info,
                    ok = k.Ok,
                    IsSelected = k.IsSelected
                }).ToList();
                // As in the other methods, this chains the already loaded list for the current id
                // onto the result.
                dataSchemaCurrentOps = dataSchemaCurrentOps.Concat(combinedSelectedSchemaEventData);
            }
            _logger.Debug("AppDataService.GetSelectedCurrentOpsData method called.");
            return dataSchemaCurrentOps;
        }

        /// <summary>
        /// Builds routine and parameter metadata for the selected entities with the same per-id
        /// query, inner join, ToList and Concat steps. The projection is far wider than the others
        /// and fills one flat SchemaRoutineEntity per detail row. ROUTINE_NAME is the only value
        /// taken from the schema entity.
        /// </summary>
        public IEnumerable<SchemaRoutineEntity> GetSelectedRoutineData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedRoutineData method calling.");
            IEnumerable<SchemaRoutineEntity> dataSchemaRoutine = Enumerable.Empty<SchemaRoutineEntity>();

            for (int i = 0; i < request.Length; i++)
            {
                var dataSchemaRoutineEntityId = request[i].SchemaEntityId;
                var resultDataSchemaRoutineDetail = _unitOfWork.GetRepository<ETL_schemaroutineentitydetail>().Queryable().Where(u => u.SchemaEntityId == dataSchemaRoutineEntityId);
                var dataSchemaRoutineEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == dataSchemaRoutineEntityId);
                // Some target fields are filled from one shared source property. PARAMETER_NAME
                // and PARMNAME both take ParameterName, CODEPAGE and CODE_PAGE both take CodePage,
                // and NUMERIC_PRECISION and NUMEERIS_PRECISION both take NumericPrecision, so
                // renaming or retyping one of those detail properties changes several output
                // fields at once. Some targets read from differently spelled sources:
                // ROUTINE_DEFINITION from RoutineDefination, IS_RESULT from ParameterIsResult,
                // ENCODING_SCHEME from Encoding_Scheme.
                var combinedSelectedSchemaRoutineData = resultDataSchemaRoutineDetail.Join(dataSchemaRoutineEntity, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaRoutineEntity
                {
                    ROUTINE_NAME = u.EntityName,
                    SCOPE_TAB_NAME = k.ScopeTabName,
                    MODULE_CATALOG = k.ModuleCatalog,
                    UDT_NAME = k.UdtName,
                    NUMERIC_PRECISION = k.NumericPrecision,
                    IMPL_TYPE_NAME = k.ImplTypeName,
                    RESULT_CACHE = k.ResultCache,
                    ROUTINE_DEFINITION = k.RoutineDefination,
                    ROUTINE_TYPE = k.RoutineType,
                    ROUTINE_CATALOG = k.RoutineCatalog,
                    ROUTINE_BODY = k.RoutineBody,
                    PARAMETER_STYLE = k.ParameterStyle,
                    IS_DETERMINISTIC = k.IsDeterministic,
                    SQL_DATA_ACCESS = k.SqlDataAccess,
                    SECURITY_TYPE = k.SecurityType,
                    SQL_MODE = k.SqlMode,
                    ROUTINE_COMMENT = k.RoutineComment,
                    DEFINER = k.Definer,
                    CHARACTER_SET_CLIENT = k.CharacterSetClient,
                    COLLATION_CONNECTION = k.CollationConnection,
                    DATABASE_COLLATION = k.DatabaseCollation,
                    EXTERNAL_NAME = k.ExternalName,
                    EXTERNAL_LANGUAGE = k.ExternalLanguage,
                    SQL_PATH = k.SqlPath,
                    PARAMETER_NAME = k.ParameterName,
                    PARAMETER_MODE = k.ParameterMode,
                    CHARACTER_MAXIMUM_LENGTH = k.CharacterMaximumLength,
                    CHARACTER_OCTET_LENGTH = k.CharacterOctetLength,
                    NUMEERIS_PRECISION = k.NumericPrecision,
                    NUMERIC_SCALE = k.NumericScale,
                    DATETIME_PRECISION = k.DatetimePrecision,
                    CHARACTER_SET_NAME = k.CharacterSetName,
                    COLLATION_NAME = k.CollationName,
                    DTD_IDENTIFIER = k.DtdIdentifier,
                    PARALLEL = k.Parallel,
                    DETERMINISTIC = k.Deterministic,
                    RETURN_TYPE = k.ReturnType,
                    ORIGIN = k.Origin,
                    FUNCTION_TYPE = k.FunctionType,
                    EXTERNAL_ACTION = k.ExternalAction,
                    FENCED = k.Fenced,
                    NULL_CALL = k.NullCall,
                    CAST_FUNCTION = k.CastFunction,
                    ASSIGN_FUNCTION = k.AssignFunction,
                    SCRATCHPAD = k.Scratchpad,
                    FINAL_CALL = k.FinalCall,
                    LANGUAGE = k.Language,
                    IMPLEMENTATION = k.Implementation,
                    SOURCESPECIFIC = k.SourceSpecific,
                    SOURCESCHEMA = k.SourceSchema,
                    IOS_PER_INVOC = k.IosPerInvoc,
                    INSTS_PER_INVOC = k.InstsPerInvoc,
                    IOS_PER_ARGBYTE = k.IosPerArgbyte,
                    INSTS_PER_ARGBYTE = k.InstsPerArgbyte,
                    PERCENT_ARGBYTES = k.PercentArgbytes,
                    INITIAL_IOS = k.InitialIos,
                    INITIAL_INSTS = k.InitialInsts,
                    INTERNAL_PREC1 = k.InternalPrec1,
                    INTERNAL_PREC2 = k.InternalPrec2,
                    REMARKS = k.Remarks,
                    INTERNAL_DESC = k.InternalDesc,
                    DB_INFO = k.DBInfo,
                    RESULT_COLS = k.Resultcols,
                    TEXT = k.Text,
                    CARDINALITY = k.Cardinality,
                    METHODIMPLEMENTED = k.MethodImplemented,
                    METHOD_DEFFECT = k.MethoDeffect,
                    FUNC_PATH = k.FuncPath,
                    TYPE_PRESERVING = k.TypePreserving,
                    WITH_FUNC_ACCESS = k.WithFuncAccess,
                    SELECTIVITY = k.Selectivity,
                    OVERRIDDEN_METHODID = k.OverriddenMethodId,
                    SUBJECT_TYPE_SCHEMA = k.SubjectTypeSchema,
                    SUBJECT_TYPE_NAME = k.SubjectTypeName,
                    QUALIFIER = k.Qualifier,
                    SCRATCHPAD_LENGTH = k.ScratchpadLength,
                    LIB_ID = k.LibId,
                    SPEC_REG = k.SpecReg,
                    FEDERATED = k.Federated,
                    ALTEREDTS = k.AlteredTs,
                    SOURCEROUTINEID = k.SourceRoutineId,
                    SUBJECT_TYPE_ID = k.SubjectTypeId,
                    THREADSAFE = k.ThreadSafe,
                    RESULY_SETS = k.ResultSets,
                    PROGRAM_TYPE = k.ProgramType,
                    VALID = k.Valid,
                    TEXT_BODY_OFFSET = k.TextBodyOffset,
                    COMMIT_ON_RETURN = k.CommitOnReturn,
                    NAMESPACE = k.NameSpace,
                    METHODPROPERTY = k.MethodProperty,
                    EXECUTION_CONTROL = k.ExecutionControl,
                    DEBUG_MODE = k.DebugMode,
                    CODEPAGE = k.CodePage,
                    ENCODING_SCHEME = k.Encoding_Scheme,
                    LAST_REGEN_TIME = k.LastRegenTime,
                    INHERITLOCKREQUEST = k.InheritLockRequest,
                    DEFINERTYPE = k.DefinerType,
                    COLLATIONID = k.CollationId,
                    COLLATIONID_ORDER_BY = k.CollationId_OrderBy,
                    ROUTINEMODULEID = k.RoutineModuleId,
                    PUBLISHED = k.Published,
                    AUTONOMUS = k.Autonomous,
                    DIALECT = k.Dialect,
                    SECURE = k.Secure,
                    STRING_UNITS = k.StringUnits,
                    ENV_ID = k.EnvId,
                    PARMNAME = k.ParameterName,
                    ROW_TYPE = k.RowType,
                    CODE_PAGE = k.CodePage,
                    CAST_FUNCTION_ID = k.CastFunctionId,
                    LOCATOR = k.Locator,
                    TARGET_TYPE_SCHEMA = k.TargetTypeSchema,
                    TARGET_TYPE_NAME = k.TargetTypeName,
                    SCOPE_TAB_SCHEMA = k.ScopeTabSchema,
                    TRANSFORM_GROUP_NAME = k.TransformGrpName,
                    TYPE_MODULE_ID = k.TypeModuleId,
                    TARGET_TYPE_MODULE_ID = k.TargetTypeModuleId,
                    IS_NULL_CALL = k.IsNullCall,
                    SCHEMA_LEVEL_ROUTINE = k.SchemaLevelRoutine,
                    MAX_DYNAMIC_RESULT_SETS = k.MaxDynamicResultSets,
                    IS_USER_DEFINED_CAST = k.IsUserDefinedCast,
                    IS_IMPLICITLY_INVOCABLE = k.IsImplicitlyInvocable,
                    MODULE_SCHEMA = k.ModuleSchema,
                    MODULE_NAME = k.ModuleName,
                    UDT_CATALOG = k.UdtCatalog,
                    UDT_SCHEMA = k.UdtSchema,
                    COLLATION_CATALOG = k.CollationCatalog,
                    COLLATION_SCHEMA = k.CollationSchema,
                    CHARACTER_SET_CATALOG = k.CharacterSetCatalog,
                    CHARACTER_SET_SCHEMA = k.CharacterSetSchema,
                    INTERVAL_TYPE = k.IntervalPrecision,
                    INTERVAL_PRECISION = k.IntervalPrecision,
                    USER_DEFINED_TYPE_CATALOG = k.UserDefinedTypeCatalog,
                    USER_DEFINED_TYPE_SCHEMA = k.UserDefinedTypeSchema,
                    USER_DEFINED_TYPE_NAME = k.UserDefiniedTypeName,
                    ORIGIN_CON_ID = k.OriginConId,
                    OBJECT_TYPE = k.ObjectType,
                    AGGREGATE = k.Aggregate,
                    PIPELINED = k.Pipelined,
                    IMPL_TYPE_OWNER = k.ImplTypeOwner,
                    INTERFACE = k.Interface,
                    AUTH_ID = k.AuthId,
                    POLYMORPHIC = k.Polymorphic,
                    SQL_MACRO = k.SqlMacro,
                    BLOCKCHAIN = k.Blockchain,
                    IS_RESULT = k.ParameterIsResult,
                    AS_LOCATOR = k.AsLocator,
                    MAXIMUM_CARDINALITY = k.MaximumCardinality,
                    PARAMETER_DEFAULT = k.ParameterDefault,
                    TYPE_UDT_CATALOG = k.TypeUdtCatalog,
                    TYPE_UDT_SCHEMA = k.TypeUdtSchema,
                    TYPE_UDT_Name = k.TypeUdtName,
                    SCOPE_CATALOG = k.ScopeCatalog,
                    SCOPE_SCHEMA = k.ScopeSchema,
                    SCOPE_NAME = k.ScopeName,
                    TO_SQL_SPECIFIC_CATALOG = k.ToSqlSpecificCatalog,
                    TO_SQL_SPECIFIC_SCHEMA = k.ToSqlSpecificSchema,
                    NEWSAVEPOINTLEVEL = k.NewSavePointLevel,
                    IS_UDT_DEPENDENT = k.IsUdtDependent,
                    RESULT_CAST_FROM_DATA_TYPE = k.ResultCastFromDataType,
                    TO_SQL_SPECIFIC_Name = k.ToSqlSpecificName,
                    RESULT_CAST_AS_LOCATOR = k.ResultCastAsLocator,
                    ROUTINE_SCHEMA = k.RoutineSchema,
                    IsSelected = k.IsSelected,
                    SPECIFIC_SCHEMA = k.SpecificSchema,
                    DATA_TYPE = k.DataType,
                    ORDINAL_POSITION = k.OrdinalPosition
                }).ToList();
                // Appends this routine id's rows. Because the join yields one row per detail row,
                // a routine with many detail rows contributes that many output rows, each
                // repeating the same ROUTINE_NAME.
                dataSchemaRoutine = dataSchemaRoutine.Concat(combinedSelectedSchemaRoutineData);
            }
            _logger.Debug("AppDataService.GetSelectedRoutineData method called.");
            // The returned sequence is a chain of in-memory lists, so each enumeration walks every
            // per-id list in turn without touching the repositories again.
            return dataSchemaRoutine;
        }
        #endregion
    }
}
