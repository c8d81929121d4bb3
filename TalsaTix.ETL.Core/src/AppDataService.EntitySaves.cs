/*
 * Turns schema-description requests into rows handed to repositories of a shared unit of work.
 * Each public Create method passes the new rows to repository Insert calls, then calls
 * _unitOfWork.Save and then Commit, and reports the outcome in a MessageInfo. Most Create methods
 * insert a schema entity row first, built from the request's id, name and entity type, and then
 * one or more detail rows. For event requests and MongoDB collection requests, each field holds
 * comma-separated values; the private helpers split them and build one detail row per position,
 * storing empty entries as null. A trigger request yields a single detail row. Private helpers
 * never call Save or Commit, and failure handling differs between Create methods: some catch and
 * report, others let exceptions reach the caller.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Builds and inserts one detail row per position in the comma-separated fields of data,
        /// and returns the result of the last Insert call. The number of rows comes from the entry
        /// count of ns. Every other field is read at the same position, so each split field must
        /// have at least as many entries as ns, or indexing past its end throws
        /// IndexOutOfRangeException. Saving and committing are left to the caller.
        /// </summary>
        private Etl_schemamongocollectionentitydetail SaveNewSchemaMongoDBCollDetail(SchemaMongoCollectionEntity data)
        {

            Etl_schemamongocollectionentitydetail savenewschemamongocollentitydetail = new Etl_schemamongocollectionentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBCollDetail method calling.");
            // Split(',') on an empty string gives one empty entry, and on a null field it throws
            // NullReferenceException, so every field read here must be non-null. An empty field
            // still counts as one position. Example: ns "orders,users" gives two positions and
            // therefore two rows.
            string[] ns = data.ns.Split(',');
            string[] size = data.size.Split(',');
            string[] count = data.count.Split(',');
            string[] avgObjSize = data.avgObjSize.Split(',');
            string[] objects = data.objects.Split(',');
            string[] storageSize = data.storageSize.Split(',');
            string[] freeStorageSize = data.freeStorageSize.Split(',');
            string[] capped = data.capped.Split(',');
            string[] wiredTiger = data.wiredTiger.Split(',');
            string[] nindexes = data.nindexes.Split(',');
            string[] totalIndexSize = data.totalIndexSize.Split(',');
            string[] totalSize = data.totalSize.Split(',');
            string[] indexSize = data.indexSize.Split(',');
            string[] scaleFactor = data.scaleFactor.Split(',');
            string[] ok = data.ok.Split(',');
            // Index and property fields are split the same way. A value that itself contains a
            // comma becomes two entries, which moves every later entry of that field one position
            // along and pairs it with the wrong row.
            string[] IndexKeyValues = data.IndexKeyValues.Split(',');
            string[] IndexUniqueness = data.IndexUniqueness.Split(',');
            string[] Background = data.Background.Split(',');
            string[] PartialFilterExpression = data.PartialFilterExpression.Split(',');
            string[] Sparse = data.Sparse.Split(',');
            string[] ExpireAfterSeconds = data.ExpireAfterSeconds.Split(',');
            string[] Hidden = data.Hidden.Split(',');
            string[] StorageEngine = data.StorageEngine.Split(',');
            string[] Collation = data.Collation.Split(',');
            string[] Weights = data.Weights.Split(',');
            string[] DefaultLanguage = data.DefaultLanguage.Split(',');
            string[] Language_override = data.Language_override.Split(',');
            string[] TextIndexVersion = data.TextIndexVersion.Split(',');
            string[] sphereIndexVersion = data.sphereIndexVersion.Split(',');
            string[] Bits = data.Bits.Split(',');
            string[] Min = data.Min.Split(',');
            string[] Max = data.Max.Split(',');
            string[] BucketSize = data.BucketSize.Split(',');
            string[] WildcardProjection = data.WildcardProjection.Split(',');
            string[] IndexName = data.IndexName.Split(',');
            string[] PropertyHierarchy = data.PropertyHierarchy.Split(',');
            string[] PropertyName = data.PropertyName.Split(',');
            string[] PropertyTitle = data.PropertyTitle.Split(',');
            string[] PropertyDescription = data.PropertyDescription.Split(',');
            string[] PropertyTypeKey = data.PropertyTypeKey.Split(',');
            string[] PropertyDataType = data.PropertyDataType.Split(',');
            string[] IsOptionalProperty = data.IsOptionalProperty.Split(',');
            string[] MinimumProperties = data.MinimumProperties.Split(',');
            string[] MaximumProperties = data.MaximumProperties.Split(',');
            string[] RequiredProperties = data.RequiredProperties.Split(',');
            string[] Properties = data.Properties.Split(',');
            string[] PatternProperties = data.PatternProperties.Split(',');
            string[] AdditionalProperties = data.AdditionalProperties.Split(',');
            string[] Dependencies = data.Dependencies.Split(',');
            string[] PropertyItems = data.PropertyItems.Split(',');
            string[] PropertyAdditionalItems = data.PropertyAdditionalItems.Split(',');
            string[] PropertyMinimumItems = data.PropertyMinimumItems.Split(',');
            string[] PropertyMaximumItems = data.PropertyMaximumItems.Split(',');
            string[] PropertyUniqueItems = data.PropertyUniqueItems.Split(',');
            string[] MaximumLength = data.MaximumLength.Split(',');
            string[] MinimumLength = data.MinimumLength.Split(',');
            string[] PropertyPattern = data.PropertyPattern.Split(',');
            string[] MultipleOf = data.MultipleOf.Split(',');
            string[] Maximum = data.Maximum.Split(',');
            string[] ExclusiveMaximum = data.ExclusiveMaximum.Split(',');
            string[] Minimum = data.Minimum.Split(',');
            string[] ExclusiveMinimum = data.ExclusiveMinimum.Split(',');
            string[] IsSelected = data.IsSelected.Split(',');

            // Position i in every array describes the same row. Example: ns "a,b", size "10," and
            // count "3,0" give row 0 with CollectionSize "10" and DocumentCount "3", and row 1
            // with CollectionSize null (its entry is empty) and DocumentCount "0".
            for (int i = 0; i < ns.Length; i++)
            {
                // Each empty entry is stored as null rather than as an empty string. Any non-empty
                // text, including a lone space, is kept unchanged.
                savenewschemamongocollentitydetail = new Etl_schemamongocollectionentitydetail()
                {
                    CollectionSize = size[i] == "" ? null : size[i],
                    DocumentCount = count[i] == "" ? null : count[i],
                    AvgObjSize = avgObjSize[i] == "" ? null : avgObjSize[i],

                    StorageSize = storageSize[i] == "" ? null : storageSize[i],
                    FreeStorageSize = freeStorageSize[i] == "" ? null : freeStorageSize[i],
                    Capped = capped[i] == "" ? null : capped[i],
                    WiredTiger = wiredTiger[i] == "" ? null : wiredTiger[i],
                    NIndexes = nindexes[i] == "" ? null : nindexes[i],
                    TotalIndexSize = totalIndexSize[i] == "" ? null : totalIndexSize[i],
                    TotalSizePluxIndexes = totalSize[i] == "" ? null : totalSize[i],
                    IndexSizes = indexSize[i] == "" ? null : indexSize[i],
                    ScaleFactor = scaleFactor[i] == "" ? null : scaleFactor[i],
                    Ok = ok[i] == "" ? null : ok[i],
                    IndexKeyValues = IndexKeyValues[i] == "" ? null : IndexKeyValues[i],
                    IndexUniqueness = IndexUniqueness[i] == "" ? null : IndexUniqueness[i],
                    Background = Background[i] == "" ? null : Background[i],
                    PartialFilterExpression = PartialFilterExpression[i] == "" ? null : PartialFilterExpression[i],
                    Sparse = Sparse[i] == "" ? null : Sparse[i],
                    ExpireAfterSeconds = ExpireAfterSeconds[i] == "" ? null : ExpireAfterSeconds[i],
                    Hidden = Hidden[i] == "" ? null : Hidden[i],
                    StorageEngine = StorageEngine[i] == "" ? null : StorageEngine[i],
                    Collation = Collation[i] == "" ? null : Collation[i],
                    Weights = Weights[i] == "" ? null : Weights[i],
                    IndexName = IndexName[i] == "" ? null : IndexName[i],


                    DefaultLanguage = DefaultLanguage[i] == "" ? null : DefaultLanguage[i],
                    Language_override = Language_override[i] == "" ? null : Language_override[i],
                    TextIndexVersion = TextIndexVersion[i] == "" ? null : TextIndexVersion[i],
                    sphereIndexVersion = sphereIndexVersion[i] == "" ? null : sphereIndexVersion[i],

                    Bits = Bits[i] == "" ? null : Bits[i],
                    Min = Min[i] == "" ? null : Min[i],
                    Max = Max[i] == "" ? null : Max[i],
                    BucketSize = BucketSize[i] == "" ? null : BucketSize[i],
                    WildcardProjection = WildcardProjection[i] == "" ? null : WildcardProjection[i],
                    PropertyHierarchy = PropertyHierarchy[i] == "" ? null : PropertyHierarchy[i],
                    PropertyName = PropertyName[i] == "" ? null : PropertyName[i],
                    PropertyTitle = PropertyTitle[i] == "" ? null : PropertyTitle[i],
                    PropertyDescription = PropertyDescription[i] == "" ? null : PropertyDescription[i],
                    PropertyTypeKey = PropertyTypeKey[i] == "" ? null : PropertyTypeKey[i],
                    PropertyDataType = PropertyDataType[i] == "" ? null : PropertyDataType[i],
                    IsOptionalProperty = IsOptionalProperty[i] == "" ? null : IsOptionalProperty[i],
                    MinimumProperties = MinimumProperties[i] == "" ? null : MinimumProperties[i],
                    MaximumProperties = MaximumProperties[i] == "" ? null : MaximumProperties[i],
                    RequiredProperties = RequiredProperties[i] == "" ? null : RequiredProperties[i],
                    Properties = Properties[i] == "" ? null : Properties[i],
                    PatternProperties = PatternProperties[i] == "" ? null : PatternProperties[i],
                    AdditionalProperties = AdditionalProperties[i] == "" ? null : AdditionalProperties[i],
                    Dependencies = Dependencies[i] == "" ? null : Dependencies[i],
                    PropertyItems = PropertyItems[i] == "" ? null : PropertyItems[i],
                    PropertyAdditionalItems = PropertyAdditionalItems[i] == "" ? null : PropertyAdditionalItems[i],
                    PropertyMinimumItems = PropertyMinimumItems[i] == "" ? null : PropertyMinimumItems[i],
                    PropertyMaximumItems = PropertyMaximumItems[i] == "" ? null : PropertyMaximumItems[i],
                    PropertyUniqueItems = PropertyUniqueItems[i] == "" ? null : PropertyUniqueItems[i],
                    MaximumLength = MaximumLength[i] == "" ? null : MaximumLength[i],
                    MinimumLength = MinimumLength[i] == "" ? null : MinimumLength[i],
                    PropertyPattern = PropertyPattern[i] == "" ? null : PropertyPattern[i],
                    MultipleOf = MultipleOf[i] == "" ? null : MultipleOf[i],
                    Maximum = Maximum[i] == "" ? null : Maximum[i],
                    ExclusiveMaximum = ExclusiveMaximum[i] == "" ? null : ExclusiveMaximum[i],
                    IsSelected = IsSelected[i] == "" ? null : IsSelected[i],
                    Minimum = Minimum[i] == "" ? null : Minimum[i],
                    ExclusiveMinimum = ExclusiveMinimum[i] == "" ? null : ExclusiveMinimum[i]
                };
                // Each row goes to Insert inside the loop, one call per position. The variable is
                // overwritten on every pass, so after the loop it holds only the result for the
                // last position.
                savenewschemamongocollentitydetail = _unitOfWork.GetRepository<Etl_schemamongocollectionentitydetail>().Insert(savenewschemamongocollentitydetail);
            }
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBCollDetail method called.");
            // For a request with two positions, the first row is inserted but only the second is
            // returned. Callers cannot reach the earlier rows through this value.
            return savenewschemamongocollentitydetail;
        }
        /// <summary>
        /// Builds the schema entity row for a database-level request, with SchemaDetailsId from
        /// request.id, EntityName from request.db and EntityType from request.Entity. It passes the
        /// row to Insert and returns what Insert returns. Nothing is saved or committed here.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaMongoDBEntity(SchemaMongoDatabaseEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBEntity method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            savenewschemaentity = new ETL_schemaentity()
            {
                SchemaDetailsId = request.id,
                EntityName = request.db,
                EntityType = request.Entity
            };
            // The returned value is Insert's result rather than the object built above, so callers
            // see whatever the repository hands back.
            savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBEntity method called.");
            return savenewschemaentity;
        }
        /// <summary>
        /// Has the same shape as SaveNewSchemaMongoDBEntity, but EntityName comes from
        /// request.TableName of a current-operations request instead of a database name. Only id,
        /// TableName and Entity are read from the request.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaMongoDBCurrentOps(SchemaMongoCurrentOpsEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaMongoCurrentOpsEntity method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            savenewschemaentity = new ETL_schemaentity()
            {
                SchemaDetailsId = request.id,
                EntityName = request.TableName,
                EntityType = request.Entity
            };
            savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBurrentOpsEntity method called.");
            return savenewschemaentity;
        }
        /// <summary>
        /// Builds the schema entity row for a collection request, with EntityName from
        /// request.TableName. The per-field detail rows for the same request type come from
        /// SaveNewSchemaMongoDBCollDetail, which reads the comma-separated fields that this method
        /// ignores.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaMongoDBColl(SchemaMongoCollectionEntity request)
        {
            _logger.Debug("AppDataService.SchemaMongoCollectionEntity method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            savenewschemaentity = new ETL_schemaentity()
            {
                SchemaDetailsId = request.id,
                EntityName = request.TableName,
                EntityType = request.Entity
            };
            // As with the other entity helpers, this single Insert is not followed by Save here.
            savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            _logger.Debug("AppDataService.SchemaMongoCollectionEntity method called.");
            return savenewschemaentity;
        }
        /// <summary>
        /// Stores an event as one schema entity row named by EVENT_NAME, then one detail row per
        /// EVENT_TYPE entry, then calls Save and Commit. There is no try block, so an exception
        /// from any step, including a null field reaching Split, propagates to the caller and no
        /// MessageInfo is returned.
        /// </summary>
        public MessageInfo CreateEventEntityData(SchemaEventEntity detail)
        {
            _logger.Debug("AppDataService.CreateEventEntityData method calling.");
            MessageInfo savemessageinfo = new MessageInfo();
            // The entity row is inserted before the detail rows, and both inserts happen before
            // Save.
            ETL_schemaentity schemaentityDetail = SaveNewSchemaEventEntity(detail);
            Etl_schemaevententitydetail schemaviewentitydetailDetail = SaveNewSchemaEventEntityDetail(detail);
            // Save runs before Commit. If Save throws, Commit is not reached and the exception
            // leaves this method.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            // Set only when both Save and Commit have returned without throwing.
            savemessageinfo.IsValid = true;
            _logger.Debug("AppDataService.CreateEventEntityData method called.");
            return savemessageinfo;
        }
        /// <summary>
        /// Splits each comma-separated event field and inserts one detail row per EVENT_TYPE
        /// position, returning Insert's result for the last position. All sixteen fields read here
        /// must be non-null and must have at least as many entries as EVENT_TYPE.
        /// </summary>
        private Etl_schemaevententitydetail SaveNewSchemaEventEntityDetail(SchemaEventEntity data)
        {
            Etl_schemaevententitydetail savenewschemaevententity = new Etl_schemaevententitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaEventEntityDetail method calling.");
            // EVENT_TYPE fixes the row count, so it is the field that every other field must match
            // in length. An empty EVENT_TYPE still yields one row.
            string[] eventType = data.EVENT_TYPE.Split(',');
            string[] eventDefinition = data.EVENT_DEFINITION.Split(',');
            string[] eventSchema = data.EVENT_SCHEMA.Split(',');
            string[] intervalValue = data.INTERVAL_VALUE.Split(',');
            string[] intervalField = data.INTERVAL_FIELD.Split(',');
            string[] definer = data.DEFINER.Split(',');
            string[] timeZone = data.TIME_ZONE.Split(',');
            string[] eventBody = data.EVENT_BODY.Split(',');
            string[] status = data.STATUS.Split(',');
            string[] executeAt = data.EXECUTE_AT.Split(',');
            string[] sqlMode = data.SQL_MODE.Split(',');
            string[] starts = data.STARTS.Split(',');
            string[] ends = data.ENDS.Split(',');
            string[] onCompletion = data.ON_COMPLETION.Split(',');
            string[] filter = data.FILTER.Split(',');
            string[] IsSelected = data.IsSelected.Split(',');


            // Example: EVENT_TYPE "ONE TIME,RECURRING" with STATUS "ENABLED," gives two rows. The
            // first row has Status "ENABLED" and the second has Status null.
            for (int i = 0; i < eventType.Length; i++)
            {
                // EVENT_NAME is not part of this row; it goes only to the schema entity row as
                // EntityName. Each empty entry is stored as null.
                savenewschemaevententity = new Etl_schemaevententitydetail()
                {

                    EvenSchema = eventSchema[i] == "" ? null : eventSchema[i],
                    Definer = definer[i] == "" ? null : definer[i],
                    TimeZone = timeZone[i] == "" ? null : timeZone[i],
                    EventBody = eventBody[i] == "" ? null : eventBody[i],
                    EventDefinition = eventDefinition[i] == "" ? null : eventDefinition[i],
                    EventType = eventType[i] == "" ? null : eventType[i],
                    ExecuteAt = executeAt[i] == "" ? null : executeAt[i],
                    IntervalValue = intervalValue[i] == "" ? null : intervalValue[i],
                    IntervalField = intervalField[i] == "" ? null : intervalField[i],
                    SqlMode = sqlMode[i] == "" ? null : sqlMode[i],
                    Starts = starts[i] == "" ? null : starts[i],
                    Ends = ends[i] == "" ? null : ends[i],
                    Status = status[i] == "" ? null : status[i],
                    OnCompletion = onCompletion[i] == "" ? null : onCompletion[i],
                    Filter = filter[i] == "" ? null : filter[i],
                    IsSelected = IsSelected[i] == "" ? null : IsSelected[i]
                };
                // One Insert per position. Each result replaces the previous one in the variable.
                savenewschemaevententity = _unitOfWork.GetRepository<Etl_schemaevententitydetail>().Insert(savenewschemaevententity);
            }
            _logger.Debug("AppDataService.SaveNewSchemaEventEntityDetail method called.");



            // Only the last position's inserted row is returned to CreateEventEntityData.
            return savenewschemaevententity;
        }
        /// <summary>
        /// Builds the event's schema entity row, with SchemaDetailsId from id, EntityName from
        /// EVENT_NAME and EntityType from Entity. It inserts the row and returns Insert's result
        /// without saving.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaEventEntity(SchemaEventEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaEventEntity method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            savenewschemaentity = new ETL_schemaentity()
            {
                SchemaDetailsId = request.id,
                EntityName = request.EVENT_NAME,
                EntityType = request.Entity
            };
            savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            _logger.Debug("AppDataService.SaveNewSchemaEventEntity method called.");
            return savenewschemaentity;
        }

        /// <summary>
        /// Stores a trigger as a schema entity row named by TableName and exactly one detail row,
        /// then calls Save and Commit. There is no try block, so exceptions from inserts, Save or
        /// Commit reach the caller instead of a MessageInfo.
        /// </summary>
        public MessageInfo CreateTriggerEntityData(SchemaTriggerEntity detail)
        {
            _logger.Debug("AppDataService.CreateTriggerEntityData method calling.");
            MessageInfo savemessageinfo = new MessageInfo();
            // The entity row is inserted first, then the single detail row, and both are inserted
            // before Save.
            ETL_schemaentity schemaentityDetail = SaveNewSchemaTriggerEntity(detail);
            Etl_schematriggerentitydetail schemaviewentitydetailDetail = SaveNewSchemaTriggerEntityDetail(detail);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            // Reached only after Commit returns.
            savemessageinfo.IsValid = true;
            _logger.Debug("AppDataService.CreateTriggerEntityData method called.");
            return savemessageinfo;
        }
        /// <summary>
        /// Unlike the event and collection helpers, this method splits no field. Each request value
        /// is copied whole into a single detail row, so commas inside a value are kept. A null
        /// field stays null because null == "" is false, so missing fields raise no exception here;
        /// only a null data does.
        /// </summary>
        private Etl_schematriggerentitydetail SaveNewSchemaTriggerEntityDetail(SchemaTriggerEntity data)
        {
            Etl_schematriggerentitydetail savenewschematrigentitydetail = new Etl_schematriggerentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaTriggerEntityDetail method calling.");

            // Each field is first copied into a local. The initializer below maps these onto
            // entity properties whose names differ, for example ACTION_CONDITION to
            // action_condition and Func_Path to FuncPath.
            string EVENT_MANIPULATION = data.EVENT_MANIPULATION;
            string EVENT_OBJECT_CATALOG = data.EVENT_OBJECT_CATALOG;
            string EVENT_OBJECT_SCHEMA = data.EVENT_OBJECT_SCHEMA;
            string EVENT_OBJECT_TABLE = data.EVENT_OBJECT_TABLE;
            string ACTION_ORDER = data.ACTION_ORDER;
            string ACTION_CONDITION = data.ACTION_CONDITION;
            string ACTION_STATEMENT = data.ACTION_STATEMENT;
            string ACTION_ORIENTATION = data.ACTION_ORIENTATION;
            string ACTION_TIMING = data.ACTION_TIMING;
            string ACTION_REFERENCE_OLD_TABLE = data.ACTION_REFERENCE_OLD_TABLE;
            string ACTION_REFERENCE_NEW_TABLE = data.ACTION_REFERENCE_NEW_TABLE;
            string ACTION_REFERENCE_OLD_ROW = data.ACTION_REFERENCE_OLD_ROW;
            string ACTION_REFERENCE_NEW_ROW = data.ACTION_REFERENCE_NEW_ROW;
            string SQL_MODE = data.SQL_MODE;
            string DEFINER = data.DEFINER;
            string CHARACTER_SET_CLIENT = data.CHARACTER_SET_CLIENT;
            string COLLATION_CONNECTION = data.COLLATION_CONNECTION;
            string DATABASE_COLLATION = data.DATABASE_COLLATION;
            string DEFINITION = data.DEFINITION;
            string TRIGGERING_EVENT = data.TRIGGERING_EVENT;
            string TRIGGER_TYPE = data.TRIGGER_TYPE;
            string TABLE_OWNER = data.TABLE_OWNER;
            string BASE_OBJECT_TYPE = data.BASE_OBJECT_TYPE;
            string TABLE_NAME = data.TABLE_NAME;
            string COLUMN_NAME = data.COLUMN_NAME;
            string REFERENCING_NAMES = data.REFERENCING_NAMES;
            string WHEN_CLAUSE = data.WHEN_CLAUSE;
            string STATUS = data.STATUS;
            string DESCRIPTION = data.DESCRIPTION;
            string ACTION_TYPE = data.ACTION_TYPE;
            string TRIGGER_BODY = data.TRIGGER_BODY;
            string CROSSEDITION = data.CROSSEDITION;
            string BEFORE_STATEMENT = data.BEFORE_STATEMENT;
            string BEFORE_ROW = data.BEFORE_ROW;
            string AFTER_STATEMENT = data.AFTER_STATEMENT;
            string AFTER_ROW = data.AFTER_ROW;
            string INSTEAD_OF_ROW = data.INSTEAD_OF_ROW;
            string FIRE_ONCE = data.FIRE_ONCE;
            string APPLY_SERVER_ONLY = data.APPLY_SERVER_ONLY;
            string SCHEMA = data.SCHEMA;
            string TbName = data.TbName;
            string TbCreator = data.TbCreator;
            string TrigTime = data.TrigTime;
            string TrigEvent = data.TrigEvent;
            string Granularity = data.Granularity;
            string Valid = data.Valid;
            string Text = data.Text;
            string Func_Path = data.Func_Path;
            string Remarks = data.Remarks;
            string Qualifier = data.Qualifier;
            string DefinerType = data.DefinerType;
            string CollationId = data.CollationId;
            string CollationId_OrderBy = data.CollationId_OrderBy;
            string Secure = data.Secure;
            string Enabled = data.Enabled;
            string Lib_Id = data.Lib_Id;
            string Debug_Mode = data.Debug_Mode;
            string StringUnits = data.StringUnits;
            string EnvId = data.EnvId;
            string IsSelected = data.IsSelected;
            string TRIGGER_SCHEMA = data.TRIGGER_SCHEMA;

            // This group of lower-case request properties maps onto PascalCase entity properties,
            // for example last_committed_on to LastCommitedOn and allow_overlapping_execution to
            // AllowOverlappingExecution.
            string database_name = data.database_name;
            string allow_overlapping_execution = data.allow_overlapping_execution;
            string comment = data.comment;
            string condition = data.condition;
            string created_on = data.created_on;
            string definition = data.definition;
            string error_integration = data.error_integration;
            string ID = data.ID;
            string last_committed_on = data.last_committed_on;
            string last_suspended_on = data.last_suspended_on;
            string predecessors = data.predecessors;
            string schedule = data.schedule;
            string schema_name = data.schema_name;
            string state = data.state;
            string warehouse = data.warehouse;
            string owner = data.owner;



            // Each value maps "" to null and keeps anything else, null included. Example: STATUS
            // "" stores null, while STATUS "ENABLED" stores "ENABLED".
            savenewschematrigentitydetail = new Etl_schematriggerentitydetail()
            {
                EventManipulation = EVENT_MANIPULATION == "" ? null : EVENT_MANIPULATION,
                EventObjectCatalog = EVENT_OBJECT_CATALOG == "" ? null : EVENT_OBJECT_CATALOG,
                EventObjectSchema = EVENT_OBJECT_SCHEMA == "" ? null : EVENT_OBJECT_SCHEMA,
                EventObjectTable = EVENT_OBJECT_TABLE == "" ? null : EVENT_OBJECT_TABLE,
                ActionOrder = ACTION_ORDER == "" ? null : ACTION_ORDER,
                action_condition = ACTION_CONDITION == "" ? null : ACTION_CONDITION,
                ActionStatement = ACTION_STATEMENT == "" ? null : ACTION_STATEMENT,
                ActionOrientation = ACTION_ORIENTATION == "" ? null : ACTION_ORIENTATION,
                ActionTiming = ACTION_TIMING == "" ? null : ACTION_TIMING,
                ActionReferenceOldTable = ACTION_REFERENCE_OLD_TABLE == "" ? null : ACTION_REFERENCE_OLD_TABLE,
                ActionReferenceNewTable = ACTION_REFERENCE_NEW_TABLE == "" ? null : ACTION_REFERENCE_NEW_TABLE,
                ActionReferenceOldRow = ACTION_REFERENCE_OLD_ROW == "" ? null : ACTION_REFERENCE_OLD_ROW,
                ActionReferenceNewRow = ACTION_REFERENCE_NEW_ROW == "" ? null : ACTION_REFERENCE_NEW_ROW,
                SqlMode = SQL_MODE == "" ? null : SQL_MODE,
                Definer = DEFINER == "" ? null : DEFINER,
                CharacterSetClient = CHARACTER_SET_CLIENT == "" ? null : CHARACTER_SET_CLIENT,
                CollationConnection = COLLATION_CONNECTION == "" ? null : COLLATION_CONNECTION,
                DatabaseCollation = DATABASE_COLLATION == "" ? null : DATABASE_COLLATION,
                TriggerType = TRIGGER_TYPE == "" ? null : TRIGGER_TYPE,
                TriggeringEvent = TRIGGERING_EVENT == "" ? null : TRIGGERING_EVENT,
                TableOwner = TABLE_OWNER == "" ? null : TABLE_OWNER,
                BaseObjectType = BASE_OBJECT_TYPE == "" ? null : BASE_OBJECT_TYPE,
                TableName = TABLE_NAME == "" ? null : TABLE_NAME,
                ColumnName = COLUMN_NAME == "" ? null : COLUMN_NAME,
                ReferencingNames = REFERENCING_NAMES == "" ? null : REFERENCING_NAMES,
                WhenClause = WHEN_CLAUSE == "" ? null : WHEN_CLAUSE,
                Status = STATUS == "" ? null : STATUS,
                Description = DESCRIPTION == "" ? null : DESCRIPTION,
                ActionType = ACTION_TYPE == "" ? null : ACTION_TYPE,
                TriggerBody = TRIGGER_BODY == "" ? null : TRIGGER_BODY,
                Crossedition = CROSSEDITION == "" ? null : CROSSEDITION,
                BeforeStatement = BEFORE_STATEMENT == "" ? null : BEFORE_STATEMENT,
                BeforeRow = BEFORE_ROW == "" ? null : BEFORE_ROW,
                AfterRow = AFTER_ROW == "" ? null : AFTER_ROW,
                AfterStatement = AFTER_STATEMENT == "" ? null : AFTER_STATEMENT,
                InsteadOfRow = INSTEAD_OF_ROW == "" ? null : INSTEAD_OF_ROW,
                FireOnce = FIRE_ONCE == "" ? null : FIRE_ONCE,
                ApplyServerOnly = APPLY_SERVER_ONLY == "" ? null : APPLY_SERVER_ONLY,
                Schema = SCHEMA == "" ? null : SCHEMA,
                TbName = TbName == "" ? null : TbName,
                TbCreator = TbCreator == "" ? null : TbCreator,
                TrigTime = TrigTime == "" ? null : TrigTime,
                TrigEvent = TrigEvent == "" ? null : TrigEvent,
                Granularity = Granularity == "" ? null : Granularity,
                Valid = Valid == "" ? null : Valid,
                Text = Text == "" ? null : Text,
                FuncPath = Func_Path == "" ? null : Func_Path,
                Remarks = Remarks == "" ? null : Remarks,
                Qualifier = Qualifier == "" ? null : Qualifier,
                DefinerType = DefinerType == "" ? null : DefinerType,
                CollationId = CollationId == "" ? null : CollationId,
                CollationIdOrderBy = CollationId_OrderBy == "" ? null : CollationId_OrderBy,
                Secure = Secure == "" ? null : Secure,
                Enabled = Enabled == "" ? null : Enabled,
                LibId = Lib_Id == "" ? null : Lib_Id,
                DebugMode = Debug_Mode == "" ? null : Debug_Mode,
                StringUnits = StringUnits == "" ? null : StringUnits,
                IsSelected = IsSelected == "" ? null : IsSelected,
                EnvId = EnvId == "" ? null : EnvId,

                TriggerSchema = TRIGGER_SCHEMA == "" ? null : TRIGGER_SCHEMA,
                DatabaseName = database_name == "" ? null : database_name,
                AllowOverlappingExecution = allow_overlapping_execution == "" ? null : allow_overlapping_execution,
                Comment = comment == "" ? null : comment,
                Condition = condition == "" ? null : condition,
                CreatedOn = created_on == "" ? null : created_on,
                Definition = definition == "" ? null : definition,
                ErrorIntegration = error_integration == "" ? null : error_integration,
                ID = ID == "" ? null : ID,
                LastCommitedOn = last_committed_on == "" ? null : last_committed_on,
                LastSuspendedOn = last_suspended_on == "" ? null : last_suspended_on,
                Predecessors = predecessors == "" ? null : predecessors,
                Schedule = schedule == "" ? null : schedule,
                SchemaName = schema_name == "" ? null : schema_name,
                State = state == "" ? null : state,
                Warehouse = warehouse == "" ? null : warehouse,
                Owner = owner == "" ? null : owner
            };
            // A single Insert call; its result is what CreateTriggerEntityData receives.
            savenewschematrigentitydetail = _unitOfWork.GetRepository<Etl_schematriggerentitydetail>().Insert(savenewschematrigentitydetail);
            _logger.Debug("AppDataService.SaveNewSchemaTriggerEntityDetail method called.");
            return savenewschematrigentitydetail;
        }
        /// <summary>
        /// Builds the trigger's schema entity row with EntityName from request.TableName. The
        /// separate TABLE_NAME field goes only to the detail row's TableName. The row is inserted
        /// but not saved here.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaTriggerEntity(SchemaTriggerEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaTriggerEntity method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            savenewschemaentity = new ETL_schemaentity()
            {
                SchemaDetailsId = request.id,
                EntityName = request.TableName,
                EntityType = request.Entity
            };
            savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            _logger.Debug("AppDataService.SaveNewSchemaTriggerEntity method called.");
            return savenewschemaentity;
        }
        /// <summary>
        /// Queues the entity row and the view detail rows, then saves and commits. Any exception
        /// from these steps is written to the console and answered with IsValid false and its
        /// message.
        /// </summary>
        public MessageInfo CreateEntityData(SchemaViewEntity detail)
        {
            _logger.Debug("AppDataService.CreateEntityData method calling.");
            MessageInfo savemessageinfo = new MessageInfo();
            try
            {
                // The entity row is inserted first and the view detail rows second, both inside
                // the try. An exception from either insert therefore skips Save and Commit and is
                // reported through the catch.
                ETL_schemaentity schemaentityDetail = SaveNewSchemaEntity(detail);
                ETL_schemaviewentitydetail schemaviewentitydetailDetail = SaveNewSchemaViewEntityDetailDetail(detail);
                // Save precedes Commit, and a failure in either one is caught below.
                _unitOfWork.Save();
                _unitOfWork.Commit();
                // This is set only once Save and Commit have returned.
                savemessageinfo.IsValid = true;
            }
            catch (Exception ex)
            {
                // Only the exception message is printed, not the stack trace, and the same text is
                // returned in Message.
                Console.WriteLine(ex.Message);
                savemessageinfo.IsValid = false;
                savemessageinfo.Message = ex.Message;
            }

            _logger.Debug("AppDataService.CreateEntityData method called.");
            return savemessageinfo;
        }
        /// <summary>
        /// Stores a table as a schema entity row, a table detail row and an index detail row, then
        /// calls Save and Commit. On an exception, the exception is printed and the MessageInfo is
        /// returned as constructed: IsValid is not set to true, no Message is filled in, and the
        /// completion debug line is skipped.
        /// </summary>
        public MessageInfo CreateTableEntityData(SchemaTableEntity detail)
        {
            _logger.Debug("AppDataService.CreateTableEntityData method calling.");
            MessageInfo savemessageinfo = new MessageInfo();
            try
            {
                // SaveNewSchemaEntityDetail catches its own exceptions, so a failed entity insert
                // does not stop the two detail inserts or the Save that follow it.
                ETL_schemaentity schemaentity = SaveNewSchemaEntityDetail(detail);
                ETL_schematableentitydetail schemaentitydetail = SaveNewSchemaTableEntityDetail(detail);
                ETL_schematableindexentitydetail schemaindexentitydetail = SaveNewSchemaTableIndexEntityDetail(detail);

                // Runs only after all three inserts have returned.
                _unitOfWork.Save();
                _unitOfWork.Commit();
                // Set only after Commit returns. The debug line below sits inside the try, so it
                // is logged only on success.
                savemessageinfo.IsValid = true;
                _logger.Debug("AppDataService.CreateTableEntityData method called.");
            }
            catch (Exception ex)
            {
                // The whole exception, stack trace included, is printed. The caller sees only the
                // unchanged MessageInfo.
                Console.WriteLine(ex);
            }
            return savemessageinfo;
        }
        /// <summary>
        /// Builds the schema entity row from request.Id, TableName and Entity. Any exception is
        /// printed and swallowed. If Insert throws, the built but not inserted object is returned;
        /// if request is null, reading request.Id throws before the assignment, and the blank
        /// instance created at the start is returned.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaEntityDetail(SchemaTableEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaEntityDetail method calling.");
            ETL_schemaentity savenewschemaentity = new ETL_schemaentity();
            try
            {
                savenewschemaentity = new ETL_schemaentity()
                {
                    SchemaDetailsId = request.Id,
                    EntityName = request.TableName,
                    EntityType = request.Entity
                };
                // On success, the returned value is Insert's result rather than the object built
                // above.
                savenewschemaentity = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(savenewschemaentity);
            }
            catch (Exception ex)
            {
                // Swallowing the exception here lets CreateTableEntityData go on to insert the
                // detail rows and call Save anyway.
                Console.WriteLine(ex);
            }
            _logger.Debug("AppDataService.SaveNewSchemaEntityDetail method called.");
            return savenewschemaentity;

        }
        /// <summary>
        /// Queues a view detail row naming a table the view uses (its COLUMN_NAME "undefined"
        /// is stored as null), then runs the shared save and commit.
        /// </summary>
        public MessageInfo CreateTableGridData(SchemaViewEntity detail)
        {
            // There is no try here. An exception thrown while building or inserting the detail row
            // reaches the caller directly; only Save and Commit failures become a MessageInfo.
            ETL_schemaviewentitydetail schemaviewentitydetailDetail = SaveNewSchemaColumnEntityDetail(detail);

            return SchemaEntitySaveCommit("CreateTableGridData");
        }
        /// <summary>
        /// Shared finish for the grid methods. It calls Save then Commit and returns IsValid true
        /// on success, or IsValid false with the exception message on failure. methodName is used
        /// only in the debug log text.
        /// </summary>
        private MessageInfo SchemaEntitySaveCommit(string methodName)
        {
            MessageInfo savemessageinfo = new MessageInfo();
            try
            {
                // If Save throws, Commit is skipped, and the catch reports Save's message.
                _unitOfWork.Save();
                _unitOfWork.Commit();
                savemessageinfo.IsValid = true;
                _logger.Debug("AppDataService." + methodName + " method called.");
            }
            catch (Exception ex)
            {
                // Unlike CreateTableEntityData, this path sets IsValid to false explicitly and
                // fills in Message, so callers can tell failure apart from success.
                savemessageinfo.IsValid = false;
                savemessageinfo.Message = ex.Message.ToString();
                // Failures are logged at Debug level, the same level as success, and carry only
                // the message.
                _logger.Debug("AppDataService." + methodName + " method called. But exception occured " + ex.Message);
            }
            return savemessageinfo;
        }
        /// <summary>
        /// Takes the same steps as CreateTableGridData: both call SaveNewSchemaColumnEntityDetail
        /// and differ only in the name passed to the log text.
        /// </summary>
        public MessageInfo CreateColumnGridData(SchemaViewEntity detail)
        {
            // As in CreateTableGridData, an exception from this insert is not caught and reaches
            // the caller.
            ETL_schemaviewentitydetail schemaviewentitydetailDetail = SaveNewSchemaColumnEntityDetail(detail);

            return SchemaEntitySaveCommit("CreateColumnGridData");
        }
        /// <summary>
        /// Inserts view detail rows through the same helper CreateEntityData uses, but without a
        /// schema entity row, then uses the shared save-and-commit.
        /// </summary>
        public MessageInfo CreateViewGridData(SchemaViewEntity detail)
        {
            // The detail insert runs outside any try, so only Save and Commit failures are turned
            // into IsValid false.
            ETL_schemaviewentitydetail schemaviewentitydetailDetail = SaveNewSchemaViewEntityDetailDetail(detail);
            return SchemaEntitySaveCommit("CreateViewGridData");
        }
        /// <summary>
        /// Queues the view detail row of the request for its schema entity (request.Id), then
        /// saves and commits it. IsValid is true once the commit returns.
        /// </summary>
        public MessageInfo CreateGridDataSchemaviewentitydetail(SchemaViewEntity request)
        {
            // Performs the same insert as CreateViewGridData but with no try anywhere. Exceptions
            // from the insert, Save or Commit propagate instead of producing IsValid false.
            _logger.Debug("AppDataService.CreateGridDataSchemaviewentitydetail method calling.");
            MessageInfo messageInfo = new MessageInfo();
            ETL_schemaviewentitydetail schemaviewentitydetail = SaveNewSchemaViewEntityDetailDetail(request);
            // Save is called before Commit. If Save throws, Commit is skipped and IsValid is never
            // set.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            messageInfo.IsValid = true;
            _logger.Debug("AppDataService.CreateGridDataSchemaviewentitydetail method called.");
            return messageInfo;
        }
    }
}
