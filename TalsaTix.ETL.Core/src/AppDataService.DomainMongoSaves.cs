/*
 * Turns flat requests into a parent ETL_schemaentity row plus detail rows, and persists them
 * through the shared _unitOfWork. Each field of a request holds comma-joined values that line up
 * by position. Each public Create method calls an entity helper and then a detail helper; only
 * after both return does it call Save, then Commit, and set IsValid on the MessageInfo it returns.
 * In every detail helper shown, each field string is split on commas, part k of every list becomes
 * detail row k, an empty part is stored as null, and one chosen list sets the row count. The shown
 * helpers call Insert but never Save or Commit, and an exception in any of them skips both and
 * reaches the caller.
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
        #region Save New Schema Details
        /// <summary>
        /// Builds Etl_schemadomainentitydetail rows from thirty-one comma-joined request strings,
        /// and part k of every list becomes one row. The number of DOMAIN_CATALOG parts sets the
        /// row count, so every other list needs at least that many parts or indexing throws
        /// IndexOutOfRangeException; extra parts are ignored. A null request string throws
        /// NullReferenceException at its Split before any row is inserted.
        /// </summary>
        private Etl_schemadomainentitydetail SaveNewSchemaDomainEntityDetail(SchemaDomainEntity data)
        {
            Etl_schemadomainentitydetail entityModel = new Etl_schemadomainentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaDomainEntityDetail method calling.");
            // Each part is one column value for the row at that position, so a value that itself
            // contains a comma shifts every later part of that list by one. Example:
            // DOMAIN_CATALOG "a,,c" gives ["a","","c"], three rows, and the second row's
            // DomainCatalog is stored as null.
            string[] domainCatalog = data.DOMAIN_CATALOG.Split(',');
            string[] dataType = data.DOMAIN_TYPE.Split(',');
            string[] characterMaximumLength = data.CHARACTER_MAXIMUM_LENGTH.Split(',');
            string[] characterOctetLength = data.CHARACTER_OCTET_LENGTH.Split(',');
            string[] collationCatalog = data.COLLATION_CATALOG.Split(',');
            string[] collationSchema = data.COLLATION_SCHEMA.Split(',');
            string[] collationName = data.COLLATION_NAME.Split(',');
            string[] characterSetCatalog = data.CHARACTER_SET_CATALOG.Split(',');
            string[] characterSetSchema = data.CHARACTER_SET_SCHEMA.Split(',');
            string[] characterSetName = data.CHARACTER_SET_NAME.Split(',');
            string[] numericPrecision = data.NUMERIC_PRECISION.Split(',');
            string[] numericPrecisionRadix = data.NUMERIC_PRECISION_RADIX.Split(',');
            string[] numericScale = data.NUMERIC_SCALE.Split(',');
            string[] datetimePrecision = data.DATETIME_PRECISION.Split(',');
            string[] domainDefault = data.DOMAIN_DEFAULT.Split(',');
            string[] intervalType = data.INTERVAL_TYPE.Split(',');
            string[] intervalPrecision = data.INTERVAL_PRECISION.Split(',');
            string[] udtCatalog = data.UDT_CATALOG.Split(',');
            string[] udtSchema = data.UDT_SCHEMA.Split(',');
            string[] udtName = data.UDT_NAME.Split(',');
            string[] scopeCatalog = data.SCOPE_CATALOG.Split(',');
            string[] scopeSchema = data.SCOPE_SCHEMA.Split(',');
            string[] scopeName = data.SCOPE_NAME.Split(',');
            string[] maximumCardinality = data.MAXIMUM_CARDINALITY.Split(',');
            string[] dtdIdentifier = data.DTD_IDENTIFIER.Split(',');

            // add additional fields
            string[] tableName = data.TABLE_NAME.Split(',');
            // These six lists are read with the same index k as the lists above, so they must line
            // up with DOMAIN_CATALOG part for part as well.
            string[] columnName = data.COLUMN_NAME.Split(',');
            // IsSelected stays a string; an empty part becomes null like every other part, and no
            // conversion to a boolean happens here.
            string[] IsSelected = data.IsSelected.Split(',');
            string[] tableCatalog = data.TABLE_CATALOG.Split(',');
            string[] domainSchema = data.DOMAIN_SCHEMA.Split(',');
            string[] tableSchema = data.TABLE_SCHEMA.Split(',');

            // Split without options never returns an empty array, so the loop runs at least once
            // and k = 0 is always in range. An empty DOMAIN_CATALOG yields [""] and one row whose
            // DomainCatalog is null. A trailing comma, as in "a,b,", adds a third part and so a
            // third row.
            for (int k = 0; k < domainCatalog.Length; k++)
            {
                // A new object is built on each pass, so each Insert call receives its own
                // instance. Empty parts are mapped to null rather than kept as empty strings.
                entityModel = new Etl_schemadomainentitydetail
                {
                    DomainCatalog = domainCatalog[k] == "" ? null : domainCatalog[k],
                    DataType = dataType[k] == "" ? null : dataType[k],
                    CharacterMaximumLength = characterMaximumLength[k] == "" ? null : characterMaximumLength[k],
                    CharacterOctetLength = characterOctetLength[k] == "" ? null : characterOctetLength[k],
                    CollationCatalog = collationCatalog[k] == "" ? null : collationCatalog[k],
                    CollationSchema = collationSchema[k] == "" ? null : collationSchema[k],
                    CollationName = collationName[k] == "" ? null : collationName[k],
                    CharacterSetCatalog = characterSetCatalog[k] == "" ? null : characterSetCatalog[k],
                    CharacterSetSchema = characterSetSchema[k] == "" ? null : characterSetSchema[k],
                    CharacterSetName = characterSetName[k] == "" ? null : characterSetName[k],
                    NumericPrecision = numericPrecision[k] == "" ? null : numericPrecision[k],
                    NumericPrecisionRadix = numericPrecisionRadix[k] == "" ? null : numericPrecisionRadix[k],
                    NumericScale = numericScale[k] == "" ? null : numericScale[k],
                    DatetimePrecision = datetimePrecision[k] == "" ? null : datetimePrecision[k],
                    DomainDefault = domainDefault[k] == "" ? null : domainDefault[k],
                    IntervalType = intervalType[k] == "" ? null : intervalType[k],
                    IntervalPrecision = intervalPrecision[k] == "" ? null : intervalPrecision[k],
                    UdtCatalog = udtCatalog[k] == "" ? null : udtCatalog[k],
                    UdtSchema = udtSchema[k] == "" ? null : udtSchema[k],
                    UdtName = udtName[k] == "" ? null : udtName[k],
                    ScopeCatalog = scopeCatalog[k] == "" ? null : scopeCatalog[k],
                    ScopeSchema = scopeSchema[k] == "" ? null : scopeSchema[k],
                    ScopeName = scopeName[k] == "" ? null : scopeName[k],
                    MaximumCardinality = maximumCardinality[k] == "" ? null : maximumCardinality[k],
                    DtdIdentifier = dtdIdentifier[k] == "" ? null : dtdIdentifier[k],

                    TableName = tableName[k] == "" ? null : tableName[k],
                    ColumnName = columnName[k] == "" ? null : columnName[k],
                    IsSelected = IsSelected[k] == "" ? null : IsSelected[k],
                    TableCatalog = tableCatalog[k] == "" ? null : tableCatalog[k],
                    DomainSchema = domainSchema[k] == "" ? null : domainSchema[k],
                    TableSchema = tableSchema[k] == "" ? null : tableSchema[k]
                };

                // Insert runs once per row, and nothing in this method calls Save or Commit, so
                // these rows are persisted only when a caller runs the unit of work's Save and
                // Commit. entityModel is replaced by what Insert returns.
                entityModel = _unitOfWork.GetRepository<Etl_schemadomainentitydetail>().Insert(entityModel);
            }

            _logger.Debug("AppDataService.SaveNewSchemaEventEntityDetail method called.");
            // Returns only the row from the last pass, the one for the highest k; earlier rows are
            // reached only through the unit of work.
            return entityModel;
        }

        /// <summary>
        /// Builds the single parent ETL_schemaentity row for a domain-schema request from its id,
        /// TableName and Entity values. It inserts the row without saving it and returns whatever
        /// the repository's Insert gives back.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaDomainEntity(SchemaDomainEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaDomainEntity method calling.");
            ETL_schemaentity entityModel = new ETL_schemaentity();
            entityModel = new ETL_schemaentity
            {
                SchemaDetailsId = request.id,
                EntityName = request.TableName,
                EntityType = request.Entity
            };
            var restOp = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(entityModel);
            _logger.Debug("AppDataService.SaveNewSchemaDomainEntity method called.");
            return restOp;
        }
        // Code for inserting MongoDB Database data

        public MessageInfo CreateMongoDBEntityData(SchemaMongoDatabaseEntity detail)
        {
            // Writes one database-statistics request as a parent entity row plus one detail row
            // per comma-separated part, then persists both in a single Save and Commit.
            _logger.Debug("AppDataService.CreateMongoDBEntityData method calling.");
            var model = new MessageInfo();
            var entityModel = SaveNewSchemaMongoDBEntity(detail);
            // If any list in the request is null or is shorter than the collections list, this
            // call throws and control leaves the method here. Neither Save nor Commit then runs
            // for the rows already inserted above.
            var redOp = SaveNewSchemaMongoDBEntityDetail(detail);

            // Save runs before Commit, and each runs once per request, so every Insert from both
            // helpers is handled by the same Save and Commit pair.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            // IsValid is set only on this path; any exception above skips it and reaches the
            // caller instead of a MessageInfo being returned.
            model.IsValid = true;
            _logger.Debug("AppDataService.CreateMongoDBEntityData method called.");
            return model;
        }

        /// <summary>
        /// Stages the operations entity and its detail rows, then saves and commits them together.
        /// An exception from the detail writer propagates, so nothing is saved or committed for
        /// that call.
        /// </summary>
        public MessageInfo CreateMongoDBCurrentOpsEntityData(SchemaMongoCurrentOpsEntity detail)
        {
            _logger.Debug("AppDataService.CreateMongoDBCurrentOpsData method calling.");
            var model = new MessageInfo();
            var entityModel = SaveNewSchemaMongoDBCurrentOps(detail);
            var redOp = SaveNewSchemaMongoDBCurrentOpsDetail(detail);

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.CreateMongoDBCurrentOpsData method called.");
            return model;
        }

        /// <summary>
        /// A collection request follows the same sequence: entity helper, then detail helper, then
        /// one Save and one Commit. IsValid becomes true only once both helpers and both
        /// unit-of-work calls return without throwing.
        /// </summary>
        public MessageInfo CreateMongoDBCollEntityData(SchemaMongoCollectionEntity detail)
        {
            _logger.Debug("AppDataService.CreateMongoDBCollEntityData method calling.");
            var model = new MessageInfo();
            var entityModel = SaveNewSchemaMongoDBColl(detail);
            var redOp = SaveNewSchemaMongoDBCollDetail(detail);

            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.CreateMongoDBCollEntityData method called.");
            return model;
        }

        /// <summary>
        /// For a role request, the parent row takes id, TableName and Entity, and the detail helper
        /// turns seven comma-joined role lists into rows before the shared Save and Commit.
        /// </summary>
        public MessageInfo CreateMongoRoleEntityData(SchemaMongoRoleEntity detail)
        {
            _logger.Debug("AppDataService.CreateMongoRoleEntityData method calling.");
            var model = new MessageInfo();
            var entityModel = SaveNewSchemaMongoRoleEntity(detail);
            var redOp = SaveNewSchemaMongoRoleEntityDetail(detail);

            // Same Save then Commit order as the other Create methods; a throw from either role
            // helper skips both calls.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.CreateMongoRoleEntityData method called.");
            return model;
        }
        /// <summary>
        /// Splits seven role lists and inserts one Etl_schemamongoroleentitydetail row per part of
        /// roles. roles sets the count, so inheritedRoles, isBuiltIn, priviledges,
        /// inheritedPriviledges, db and IsSelected each need at least as many parts. Otherwise
        /// IndexOutOfRangeException stops the loop after the rows for earlier k have already been
        /// inserted.
        /// </summary>
        private Etl_schemamongoroleentitydetail SaveNewSchemaMongoRoleEntityDetail(SchemaMongoRoleEntity data)
        {
            Etl_schemamongoroleentitydetail entityModel = new Etl_schemamongoroleentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntityDetail method calling.");

            // Example: roles "a,b" with db "x," gives two rows. The second row's Database is null
            // because the part after the trailing comma is empty.
            string[] inheritedRoles = data.inheritedRoles.Split(',');
            string[] isBuiltIn = data.isBuiltIn.Split(',');
            string[] priviledges = data.priviledges.Split(',');
            string[] roles = data.roles.Split(',');
            string[] inheritedPriviledges = data.inheritedPriviledges.Split(',');
            string[] database = data.db.Split(',');
            string[] IsSelected = data.IsSelected.Split(',');

            // The row count comes from roles, not from inheritedRoles, which is split first.
            for (int k = 0; k < roles.Length; k++)
            {
                entityModel = new Etl_schemamongoroleentitydetail
                {
                    Roles = roles[k] == "" ? null : roles[k],
                    InheritedRoles = inheritedRoles[k] == "" ? null : inheritedRoles[k],
                    InheritedPriviledges = inheritedPriviledges[k] == "" ? null : inheritedPriviledges[k],
                    Priviledges = priviledges[k] == "" ? null : priviledges[k],
                    IsBuiltIn = isBuiltIn[k] == "" ? null : isBuiltIn[k],
                    IsSelected = IsSelected[k] == "" ? null : IsSelected[k],
                    Database = database[k] == "" ? null : database[k]
                };

                // Insert only; these rows are persisted by the caller's Save and Commit.
                entityModel = _unitOfWork.GetRepository<Etl_schemamongoroleentitydetail>().Insert(entityModel);
            }
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntityDetail method called.");
            // Returns the last inserted role detail row, the one for the highest k.
            return entityModel;
        }
        /// <summary>
        /// Builds the parent row for a role request from id, Entity and TableName. The row is
        /// inserted here but not saved.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaMongoRoleEntity(SchemaMongoRoleEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntity method calling.");
            ETL_schemaentity entityModel = new ETL_schemaentity();
            entityModel = new ETL_schemaentity
            {
                SchemaDetailsId = request.id,
                EntityType = request.Entity,
                EntityName = request.TableName
            };
            entityModel = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(entityModel);
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntity method called.");
            return entityModel;
        }
        // code for inserting mongoDB user data

        public MessageInfo CreateMongoUserEntityData(SchemaMongoUserEntity detail)
        {
            // For a user request, the parent row is named from userName rather than TableName, and
            // the detail helper writes one row per part of roles.
            _logger.Debug("AppDataService.CreateMongoUserEntityData method calling.");
            var model = new MessageInfo();
            var entityModel = SaveNewSchemaMongoUserEntity(detail);
            var redOp = SaveNewSchemaMongoUserEntityDetail(detail);

            // One Save followed by one Commit covers the inserts from both user helpers.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            model.IsValid = true;
            _logger.Debug("AppDataService.CreateMongoUserEntityData method called.");
            return model;
        }
        /// <summary>
        /// Builds Etl_schemamongouserentitydetail rows from the roles, mechanism, db and IsSelected
        /// lists, one row per roles part, and sets four fields on each row. _id is split as well,
        /// so a null _id throws NullReferenceException before any row is inserted.
        /// </summary>
        private Etl_schemamongouserentitydetail SaveNewSchemaMongoUserEntityDetail(SchemaMongoUserEntity data)
        {
            Etl_schemamongouserentitydetail entityModel = new Etl_schemamongouserentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntityDetail method calling.");

            string[] id = data._id.Split(',');
            string[] roles = data.roles.Split(',');
            string[] mechanisms = data.mechanism.Split(',');
            string[] database = data.db.Split(',');
            string[] IsSelected = data.IsSelected.Split(',');

            // Example: roles "r1,r2,r3" with mechanism "m1,m2" throws IndexOutOfRangeException at
            // k = 2, after rows 0 and 1 were passed to Insert. The caller then skips Save and
            // Commit.
            for (int k = 0; k < roles.Length; k++)
            {
                // Empty parts become null, so roles "r1,,r3" stores a null Roles value in the
                // second row.
                entityModel = new Etl_schemamongouserentitydetail
                {
                    Roles = roles[k] == "" ? null : roles[k],
                    Mechanisms = mechanisms[k] == "" ? null : mechanisms[k],
                    IsSelected = IsSelected[k] == "" ? null : IsSelected[k],
                    Db = database[k] == "" ? null : database[k]
                };

                // Insert only; persistence happens in CreateMongoUserEntityData.
                entityModel = _unitOfWork.GetRepository<Etl_schemamongouserentitydetail>().Insert(entityModel);
            }
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntityDetail method called.");
            // Returns the row for the last roles part.
            return entityModel;
        }
        /// <summary>
        /// Builds the parent row for a user request; EntityName comes from request.userName, unlike
        /// the role and domain helpers, which use TableName. The row is inserted here but not
        /// saved.
        /// </summary>
        private ETL_schemaentity SaveNewSchemaMongoUserEntity(SchemaMongoUserEntity request)
        {
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntity method calling.");
            ETL_schemaentity entityModel = new ETL_schemaentity();
            entityModel = new ETL_schemaentity
            {
                SchemaDetailsId = request.id,
                EntityName = request.userName,
                EntityType = request.Entity,
            };
            entityModel = _unitOfWork.GetRepository<ETL_schemaentity>().Insert(entityModel);
            _logger.Debug("AppDataService.SaveNewSchemaMongoUserEntity method called.");
            return entityModel;
        }

        /// <summary>
        /// Maps database-statistics lists to Etl_schemamongodatabaseentitydetail rows. The loop is
        /// driven by collections even though db is split first, so db and the fifteen other lists
        /// must each have at least as many parts as collections.
        /// </summary>
        private Etl_schemamongodatabaseentitydetail SaveNewSchemaMongoDBEntityDetail(SchemaMongoDatabaseEntity data)
        {
            Etl_schemamongodatabaseentitydetail entityModel = new Etl_schemamongodatabaseentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBEntityDetail method calling.");
            string[] database = data.db.Split(',');
            // Example: collections "4,9" with views "0,1" and db "x,y" yields two rows, row 0 with
            // CollectionCount "4" and row 1 with "9". All values stay text, with no numeric
            // parsing here.
            string[] collectionCount = data.collections.Split(',');
            string[] viewCount = data.views.Split(',');
            string[] objectCount = data.objects.Split(',');
            string[] averageObjectSize = data.avgObjSize.Split(',');
            string[] dataSize = data.dataSize.Split(',');
            string[] storageSize = data.storageSize.Split(',');
            string[] freeStorageSize = data.freeStorageSize.Split(',');
            string[] indexCount = data.indexes.Split(',');
            string[] indexSize = data.indexSize.Split(',');
            string[] indexFreeStorageSize = data.indexFreeStorageSize.Split(',');
            string[] totalSize = data.totalSize.Split(',');
            string[] scaleFactor = data.scaleFactor.Split(',');
            string[] fsUsedSize = data.fsUsedSize.Split(',');
            string[] fsTotalSize = data.fsTotalSize.Split(',');
            string[] ok = data.ok.Split(',');
            string[] IsSelected = data.IsSelected.Split(',');

            // Row count is the number of collections parts; a longer list elsewhere has its extra
            // parts ignored.
            for (int k = 0; k < collectionCount.Length; k++)
            {
                // Each field is copied as text, and only an empty part is turned into null, so a
                // part "0" is stored as the string "0".
                entityModel = new Etl_schemamongodatabaseentitydetail
                {
                    CollectionCount = collectionCount[k] == "" ? null : collectionCount[k],
                    ViewCount = viewCount[k] == "" ? null : viewCount[k],
                    ObjectCount = objectCount[k] == "" ? null : objectCount[k],
                    AverageObjectSize = averageObjectSize[k] == "" ? null : averageObjectSize[k],
                    DataSize = dataSize[k] == "" ? null : dataSize[k],
                    StorageSize = storageSize[k] == "" ? null : storageSize[k],
                    FreeStorageSize = freeStorageSize[k] == "" ? null : freeStorageSize[k],
                    IndexCount = indexCount[k] == "" ? null : indexCount[k],
                    IndexSize = indexSize[k] == "" ? null : indexSize[k],
                    IndexFreeStorageSize = indexFreeStorageSize[k] == "" ? null : indexFreeStorageSize[k],
                    TotalSize = totalSize[k] == "" ? null : totalSize[k],
                    ScaleFactor = scaleFactor[k] == "" ? null : scaleFactor[k],
                    FSUsedSize = fsUsedSize[k] == "" ? null : fsUsedSize[k],
                    FSTotalSize = fsTotalSize[k] == "" ? null : fsTotalSize[k],
                    IsSelected = IsSelected[k] == "" ? null : IsSelected[k],
                    Database = database[k] == "" ? null : database[k],
                    Ok = ok[k] == "" ? null : ok[k],
                };

                // Insert only; CreateMongoDBEntityData saves and commits after this method
                // returns.
                entityModel = _unitOfWork.GetRepository<Etl_schemamongodatabaseentitydetail>().Insert(entityModel);
            }

            _logger.Debug("AppDataService.SaveNewSchemaMongoDBEntityDetail method called.");
            // Returns the last inserted row, the one for the highest k.
            return entityModel;
        }

        /// <summary>
        /// Maps the current-operations lists, each split on commas, to
        /// Etl_schemamongocurrentopsentitydetail rows, one per part of desc. Unlike the other
        /// detail helpers, it wraps the whole split-and-insert sequence in try/catch.
        /// </summary>
        private Etl_schemamongocurrentopsentitydetail SaveNewSchemaMongoDBCurrentOpsDetail(SchemaMongoCurrentOpsEntity data)
        {
            Etl_schemamongocurrentopsentitydetail entityModel = new Etl_schemamongocurrentopsentitydetail();
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBurrentOpsEntityDetail method calling.");

            try
            {
                // Free-text values such as command, msg or info are split on commas like every
                // other field. A comma inside one value turns it into two parts and misaligns that
                // list against desc from that point on.
                string[] type = data.type.Split(',');
                string[] host = data.host.Split(',');
                string[] desc = data.desc.Split(',');
                string[] connectionId = data.connectionId.Split(',');
                string[] client = data.client.Split(',');
                string[] appName = data.appName.Split(',');
                string[] clientMetadata = data.clientMetadata.Split(',');
                string[] active = data.active.Split(',');
                string[] currentOpTime = data.currentOpTime.Split(',');
                string[] effectiveUsers = data.effectiveUsers.Split(',');
                string[] opid = data.opid.Split(',');
                string[] lsid = data.lsid.Split(',');
                string[] secsRunning = data.secs_running.Split(',');
                string[] microsecsRunning = data.microsecs_running.Split(',');
                string[] op = data.op.Split(',');
                string[] ns = data.ns.Split(',');
                string[] command = data.command.Split(',');
                string[] planSummary = data.planSummary.Split(',');
                string[] cursor = data.cursor.Split(',');
                string[] msg = data.msg.Split(',');
                string[] progress = data.progress.Split(',');
                string[] killPending = data.killPending.Split(',');
                string[] numYields = data.numYields.Split(',');
                string[] dataThroughputLastSecond = data.dataThroughputLastSecond.Split(',');
                string[] dataThroughputAverage = data.dataThroughputAverage.Split(',');
                string[] waitingForLatch = data.waitingForLatch.Split(',');
                string[] locks = data.locks.Split(',');
                string[] waitingForLock = data.waitingForLock.Split(',');
                string[] lockStats = data.lockStats.Split(',');
                string[] waitingForFlowControl = data.waitingForFlowControl.Split(',');
                string[] remainingOperationTimeEstimated = data.remainingOperationTimeEstimated.Split(',');
                string[] approxDocumentsToCopy = data.approxDocumentsToCopy.Split(',');
                string[] documentsCopied = data.documentsCopied.Split(',');
                string[] approxBytesToCopy = data.approxBytesToCopy.Split(',');
                string[] bytesCopied = data.bytesCopied.Split(',');
                string[] totalCopyTimeElapsed = data.totalCopyTimeElapsed.Split(',');
                string[] oplogEntriesFetched = data.oplogEntriesFetched.Split(',');
                string[] oplogEntriesApplied = data.oplogEntriesApplied.Split(',');
                string[] totalApplyTimeElapsed = data.totalApplyTimeElapsed.Split(',');
                string[] countWritesDuringCriticalSection = data.countWritesDuringCriticalSection.Split(',');
                string[] totalCriticalSectionTimeElapsed = data.totalCriticalSectionTimeElapsed.Split(',');
                string[] donorState = data.donorState.Split(',');
                string[] recipientState = data.recipientState.Split(',');
                string[] coordinatorState = data.coordinatorState.Split(',');
                string[] opStatus = data.opStatus.Split(',');
                string[] flowControlStats = data.flowControlStats.Split(',');
                string[] totalOperationTimeElapsed = data.totalOperationTimeElapsed.Split(',');
                string[] fsyncLock = data.fsyncLock.Split(',');
                string[] info = data.info.Split(',');
                string[] ok = data.ok.Split(',');
                string[] IsSelected = data.IsSelected.Split(',');

                // The desc list drives the row count, so every other list must have at least as
                // many parts as desc. A shorter list throws IndexOutOfRangeException, which the
                // catch below logs and rethrows; a longer list has its extra parts ignored.
                for (int k = 0; k < desc.Length; k++)
                {
                    // Field names differ from the request names in places (secs_running becomes
                    // RunningSeconds, active becomes IsActive, desc becomes Description), but each
                    // takes part k of its matching list, with empty parts turned into null.
                    entityModel = new Etl_schemamongocurrentopsentitydetail
                    {
                        Type = type[k] == "" ? null : type[k],
                        Host = host[k] == "" ? null : host[k],
                        Description = desc[k] == "" ? null : desc[k],
                        ConnectionID = connectionId[k] == "" ? null : connectionId[k],
                        Client = client[k] == "" ? null : client[k],
                        AppName = appName[k] == "" ? null : appName[k],
                        ClientMetaData = clientMetadata[k] == "" ? null : clientMetadata[k],
                        IsActive = active[k] == "" ? null : active[k],
                        CurrentOpTime = currentOpTime[k] == "" ? null : currentOpTime[k],
                        EffectiveUsers = effectiveUsers[k] == "" ? null : effectiveUsers[k],
                        OPID = opid[k] == "" ? null : opid[k],
                        LSID = lsid[k] == "" ? null : lsid[k],
                        RunningSeconds = secsRunning[k] == "" ? null : secsRunning[k],
                        RunningMicroSeconds = microsecsRunning[k] == "" ? null : microsecsRunning[k],
                        OP = op[k] == "" ? null : op[k],
                        NS = ns[k] == "" ? null : ns[k],
                        Command = command[k] == "" ? null : command[k],
                        PlanSummary = planSummary[k] == "" ? null : planSummary[k],
                        Cursor = cursor[k] == "" ? null : cursor[k],
                        MSG = msg[k] == "" ? null : msg[k],
                        Progress = progress[k] == "" ? null : progress[k],
                        KillPending = killPending[k] == "" ? null : killPending[k],
                        NumYields = numYields[k] == "" ? null : numYields[k],
                        DataThroughputLastSecond = dataThroughputLastSecond[k] == "" ? null : dataThroughputLastSecond[k],
                        DataThroughputAverage = dataThroughputAverage[k] == "" ? null : dataThroughputAverage[k],
                        WaitingForLatch = waitingForLatch[k] == "" ? null : waitingForLatch[k],
                        Locks = locks[k] == "" ? null : locks[k],
                        WaitingForLock = waitingForLock[k] == "" ? null : waitingForLock[k],
                        LockStats = lockStats[k] == "" ? null : lockStats[k],
                        WaitingForFlowControl = waitingForFlowControl[k] == "" ? null : waitingForFlowControl[k],
                        RemainingOperationTimeEstimated = remainingOperationTimeEstimated[k] == "" ? null : remainingOperationTimeEstimated[k],
                        ApproxDocumentsToCopy = approxDocumentsToCopy[k] == "" ? null : approxDocumentsToCopy[k],
                        DocumentsCopied = documentsCopied[k] == "" ? null : documentsCopied[k],
                        ApproxBytesToCopy = approxBytesToCopy[k] == "" ? null : approxBytesToCopy[k],
                        BytesCopied = bytesCopied[k] == "" ? null : bytesCopied[k],
                        TotalCopyTimeElapsed = totalCopyTimeElapsed[k] == "" ? null : totalCopyTimeElapsed[k],
                        OplogEntriesFetched = oplogEntriesFetched[k] == "" ? null : oplogEntriesFetched[k],
                        OplogEntriesApplied = oplogEntriesApplied[k] == "" ? null : oplogEntriesApplied[k],
                        TotalApplyTimeElapsed = totalApplyTimeElapsed[k] == "" ? null : totalApplyTimeElapsed[k],
                        CountWritesDuringCriticalSection = countWritesDuringCriticalSection[k] == "" ? null : countWritesDuringCriticalSection[k],
                        DonorState = donorState[k] == "" ? null : donorState[k],
                        RecipientState = recipientState[k] == "" ? null : recipientState[k],
                        CoordinatorState = coordinatorState[k] == "" ? null : coordinatorState[k],
                        OpStatus = opStatus[k] == "" ? null : opStatus[k],
                        FlowControlStats = flowControlStats[k] == "" ? null : flowControlStats[k],
                        TotalOperationTimeElapsed = totalOperationTimeElapsed[k] == "" ? null : totalOperationTimeElapsed[k],
                        FsyncLock = fsyncLock[k] == "" ? null : fsyncLock[k],
                        Info = info[k] == "" ? null : info[k],
                        IsSelected = IsSelected[k] == "" ? null : IsSelected[k],
                        Ok = ok[k] == "" ? null : ok[k],
                    };

                    // If a later k throws, the rows for earlier k have already been passed to
                    // Insert; the rethrow in the catch keeps the caller from saving them.
                    entityModel = _unitOfWork.GetRepository<Etl_schemamongocurrentopsentitydetail>().Insert(entityModel);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the split or insert steps is written to the console and
                // rethrown, so the caller does not save, commit or report IsValid as true.
                Console.WriteLine(ex);
                throw;
            }
            _logger.Debug("AppDataService.SaveNewSchemaMongoDBEntityDetail method called.");
            // Returns the row built for the last part of desc.
            return entityModel;
        }
        #endregion
    }
}
