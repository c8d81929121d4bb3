/*
 * Reads stored schema detail rows for a set of requested schema entities and turns them into
 * response models for MongoDB users, roles, collection statistics, collection indexes, collection
 * properties and privilege rows. Every method follows one pattern: for each SchemaEntityId in the
 * request it filters a detail repository and the ETL_schemaentity repository through _unitOfWork,
 * joins them on that id, runs the query with ToList, and appends the result to a growing sequence.
 * The methods use the _unitOfWork and _logger fields of the partial class and do not call one
 * another, so they can be used in any order. The three collection methods read the same detail
 * table and divide its rows by which of the index, property and hierarchy columns are null.
 */
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : Abstractions.IAppData
    {
        /// <summary>
        /// Returns the user rows for every requested entity, in request order. An empty array gives
        /// an empty sequence, and a null array throws on request.Length. A repeated id is queried
        /// again, so its rows appear twice. For example, ids 3 and 5, where 3 has two user rows and
        /// 5 has none, yield two results, both carrying the name of entity 3.
        /// </summary>
        public IEnumerable<SchemaMongoUserEntity> GetSelectedMongoUserData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedMongoUserData method calling.");
            // Starting from an empty sequence rather than null means callers can always enumerate
            // the result, even when no ids match.
            IEnumerable<SchemaMongoUserEntity> responselist = Enumerable.Empty<SchemaMongoUserEntity>();
            for(int i= 0; i < request.Length; i++)
            {
                // The id is copied into a local declared inside the loop, so each pass's query
                // expressions capture their own value.
                var schemaEntity = request[i].SchemaEntityId;
                var schemaMongoUser = _unitOfWork.GetRepository<Etl_schemamongouserentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                // Both sides are already filtered to the same id, so the join pairs each detail
                // row with its entity row to pick up EntityName. It is an inner join, so a detail
                // row whose id has no ETL_schemaentity row is dropped. ToList runs the query
                // during this pass.
                List<SchemaMongoUserEntity> response = schemaMongoUser.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoUserEntity()
                {
                    roles = k.Roles,
                    mechanism = k.Mechanisms,
                    db = k.Db,
                    Entity = u.EntityName,
                    IsSelected = k.IsSelected,
                }).ToList();
                // Concat only chains the materialized lists and does not query the database again,
                // so enumerating the result later reads what was fetched here.
                responselist = responselist.Concat(response);
            }
            _logger.Debug("AppDataService.GetSelectedMongoUserData method called.");
            return responselist;
        }
        /// <summary>
        /// Same loop-and-join pattern as the user query, but over role detail rows. The Database
        /// column is mapped to db, and both inherited fields are copied alongside the direct roles
        /// and privileges.
        /// </summary>
        public IEnumerable<SchemaMongoRoleEntity> GetSelectedMongoUserRoleData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedMongoUserRoleData method calling.");
            IEnumerable<SchemaMongoRoleEntity> responselist = Enumerable.Empty<SchemaMongoRoleEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                var schemaEntity = request[i].SchemaEntityId;
                var schemaMongoUserRole = _unitOfWork.GetRepository<Etl_schemamongoroleentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                List<SchemaMongoRoleEntity> response = schemaMongoUserRole.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoRoleEntity()
                {
                    isBuiltIn = k.IsBuiltIn,
                    Entity = u.EntityName,
                    roles = k.Roles,
                    inheritedRoles = k.InheritedRoles,
                    priviledges = k.Priviledges,
                    inheritedPriviledges = k.InheritedPriviledges,
                    db = k.Database,
                    IsSelected = k.IsSelected,
                }).ToList();
                responselist = responselist.Concat(response);
            }
            _logger.Debug("AppDataService.GetSelectedMongoUserRoleData method called.");
            return responselist;
        }
        /// <summary>
        /// Returns collection-level statistics, one entry per matching detail row, for each
        /// requested entity.
        /// </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityData method calling.");
            IEnumerable<SchemaMongoCollectionEntity> responselist = Enumerable.Empty<SchemaMongoCollectionEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                var schemaEntity = request[i].SchemaEntityId;
                // Only rows with no index name, property name or property hierarchy count as
                // statistics rows. The index and property queries below pick their rows from this
                // same table by other null tests.
                var collEntity = _unitOfWork.GetRepository<Etl_schemamongocollectionentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity && u.IndexName == null && u.PropertyName == null && u.PropertyHierarchy == null);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                List<SchemaMongoCollectionEntity> response = collEntity.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoCollectionEntity()
                {
                    Entity = u.EntityType,
                    TableName = u.EntityName,
                    ns = k.NIndexes,
                    wiredTiger = k.WiredTiger,
                    size = k.CollectionSize,
                    count = k.DocumentCount,
                    avgObjSize = k.AvgObjSize,
                    storageSize = k.StorageSize,
                    freeStorageSize = k.FreeStorageSize,
                    capped = k.Capped,
                    nindexes = k.NIndexes,
                    totalIndexSize = k.TotalIndexSize,
                    totalSize = k.TotalSizePluxIndexes,
                    indexSize = k.IndexSizes,
                    scaleFactor = k.ScaleFactor,
                    ok = k.Ok,
                    IsSelected = k.IsSelected,
                }).ToList();
                responselist = responselist.Concat(response);
            }
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityData method called.");
            return responselist;
        }
        /// <summary>
        /// Returns one entry per index-definition row for each requested entity. The statistics
        /// fields are left unset.
        /// </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityIndexData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityIndexData method calling.");
            IEnumerable<SchemaMongoCollectionEntity> responselist = Enumerable.Empty<SchemaMongoCollectionEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                var schemaEntity = request[i].SchemaEntityId;
                // A non-null IndexName marks an index row. Property columns are not tested here,
                // so a row carrying both an index name and a property name would also be returned
                // by the property query.
                var collEntity = _unitOfWork.GetRepository<Etl_schemamongocollectionentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity && u.IndexName != null);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                List<SchemaMongoCollectionEntity> response = collEntity.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoCollectionEntity()
                {
                    Entity = u.EntityType,
                    TableName = u.EntityName,
                    TestType = k.TestType,
                    IndexName = k.IndexName,
                    name = k.IndexName,
                    IndexKeyValues = k.IndexKeyValues,
                    keys = k.IndexKeyValues,
                    IndexUniqueness = k.IndexUniqueness,
                    Background = k.Background,
                    PartialFilterExpression = k.PartialFilterExpression,
                    Sparse = k.Sparse,
                    ExpireAfterSeconds = k.ExpireAfterSeconds,
                    Hidden = k.Hidden,
                    StorageEngine = k.StorageEngine,
                    Collation = k.Collation,
                    Weights = k.Weights,
                    DefaultLanguage = k.DefaultLanguage,
                    Language_override = k.Language_override,
                    TextIndexVersion = k.TextIndexVersion,
                    sphereIndexVersion = k.sphereIndexVersion,
                    Bits = k.Bits,
                    Min = k.Min,
                    Max = k.Max,
                    BucketSize = k.BucketSize,
                    WildcardProjection = k.WildcardProjection,
                    IsSelected = k.IsSelected
                }).ToList();
                responselist = responselist.Concat(response);
            }
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityIndexData method called.");
            return responselist;
        }
        /// <summary>
        /// Returns one entry per schema-property row for each requested entity, carrying the
        /// validation settings stored with that property.
        /// </summary>
        public IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityPropertyData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityPropertyData method calling.");
            IEnumerable<SchemaMongoCollectionEntity> responselist = Enumerable.Empty<SchemaMongoCollectionEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                var schemaEntity = request[i].SchemaEntityId;
                // Rows are selected by a non-null PropertyName alone. A row with a
                // PropertyHierarchy but no PropertyName is returned neither here nor by the
                // statistics query, which requires the hierarchy to be null.
                var collEntity = _unitOfWork.GetRepository<Etl_schemamongocollectionentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity && u.PropertyName != null);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                List<SchemaMongoCollectionEntity> response = collEntity.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaMongoCollectionEntity()
                {
                    Entity = u.EntityType,
                    TableName = u.EntityName,
                    PropertyHierarchy = k.PropertyHierarchy,
                    PropertyName = k.PropertyName,
                    PropertyTitle = k.PropertyTitle,
                    PropertyDescription = k.PropertyDescription,
                    PropertyTypeKey = k.PropertyTypeKey,
                    PropertyDataType = k.PropertyDataType,
                    IsOptionalProperty = k.IsOptionalProperty,
                    MinimumProperties = k.MinimumProperties,
                    MaximumProperties = k.MaximumProperties,
                    RequiredProperties = k.RequiredProperties,
                    Properties = k.Properties,
                    PatternProperties = k.PatternProperties,
                    AdditionalProperties = k.AdditionalProperties,
                    Dependencies = k.Dependencies,
                    PropertyItems = k.PropertyItems,
                    PropertyAdditionalItems = k.PropertyAdditionalItems,
                    PropertyMinimumItems = k.PropertyMinimumItems,
                    PropertyMaximumItems = k.PropertyMaximumItems,
                    PropertyUniqueItems = k.PropertyUniqueItems,
                    MaximumLength = k.MaximumLength,
                    MinimumLength = k.MinimumLength,
                    PropertyPattern = k.PropertyPattern,
                    MultipleOf = k.MultipleOf,
                    Maximum = k.Maximum,
                    ExclusiveMaximum = k.ExclusiveMaximum,
                    Minimum = k.Minimum,
                    ExclusiveMinimum = k.ExclusiveMinimum,
                    IsSelected = k.IsSelected
                }).ToList();
                responselist = responselist.Concat(response);
            }
            _logger.Debug("AppDataService.GetSelectedMongoCollEntityPropertyData method called.");
            return responselist;
        }
        /// <summary>
        /// Returns privilege detail rows for each requested entity, with the response fields named
        /// in upper case.
        /// </summary>
        public IEnumerable<SchemaPriviledgeEntity> GetSelectedPreData(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedPreData method calling.");
            IEnumerable<SchemaPriviledgeEntity> responselist = Enumerable.Empty<SchemaPriviledgeEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                var schemaEntity = request[i].SchemaEntityId;
                // The projection reads only the detail row k. The join with ETL_schemaentity still
                // matters because it drops privilege rows whose id has no entity row.
                var priviledgeEntity = _unitOfWork.GetRepository<Etl_schemapriviledgeentitydetail>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                var schemaEntiy = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == schemaEntity);
                List<SchemaPriviledgeEntity> response = priviledgeEntity.Join(schemaEntiy, k => k.SchemaEntityId, u => u.SchemaEntityId, (k, u) => new SchemaPriviledgeEntity()
                {
                    TABLE_NAME = k.TableName,
                    PRIVILEGE_TYPE = k.TablePriviledgeType,
                    OWNER = k.UserPriviledgeType,
                    COLUMN_NAME = k.ColumnName,
                    GRANTOR = k.ColumnPriviledgeType,
                    IS_GRANTABLE = k.IsGrantable,
                    IsSelected = k.IsSelected,
                    TABLE_CATALOG = k.TableCatalog,
                    TABLE_SCHEMA = k.TableSchema,
                    GRANTEE = k.Grantee
                }).ToList();
                // As in the other methods, results for each id are appended in request order, so
                // duplicates in the request produce duplicate rows.
                responselist = responselist.Concat(response);
            }

            // The closing debug message is logged only when the loop completes, so a failed query
            // leaves the opening message without its pair.
            _logger.Debug("AppDataService.GetSelectedPreData method called.");
            return responselist;
        }
    }
}
