/*
 * Reads ETL metadata through the shared `_unitOfWork` repositories and turns the rows into the
 * domain objects callers use: schema column details, schema-validation entities, connection names,
 * and data-validation mappings and rules. Each method builds a LINQ query from a repository's
 * `Queryable()`, filters it by one id, and either joins two tables or projects one. It then runs
 * the query at once with `ToList`, `ToArray` or `FirstOrDefault`, and brackets the work with two
 * `_logger.Debug` calls. `GetValidationdetail` is the one composite method: it loads validation
 * rows and then fills each one through the single-value and mapping lookups further down. The
 * methods keep no state between calls beyond the `_logger` and `_unitOfWork` fields of the partial
 * class, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one `SchemaTableEntity` per stored column detail of each requested schema
        /// entity, in request order. An empty array gives an empty sequence. A schema entity id
        /// that appears twice in the request has its columns returned twice.
        /// </summary>
        public IEnumerable<SchemaTableEntity> GetSelectedDataDetail(SchemaEntity[] request)
        {
            _logger.Debug("AppDataService.GetSelectedDataDetail method calling.");
            IEnumerable<SchemaTableEntity> results = Enumerable.Empty<SchemaTableEntity>();
            for (int i = 0; i < request.Length; i++)
            {
                // The id is copied into a local so the query expressions capture a plain int
                // instead of the array element access.
                int id = request[i].SchemaEntityId;
                IQueryable<ETL_schemaentity> queSchemaEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaEntityId == id);
                IQueryable<ETL_schematableentitydetail> queSchemaTable = _unitOfWork.GetRepository<ETL_schematableentitydetail>().Queryable().Where(u => u.SchemaEntityId == id);
                // This is an inner join on `SchemaEntityId`, so an entity with no detail rows adds
                // nothing. An entity with several detail rows gives one result per row.
                // `TABLE_NAME` and `EntityName` both take the entity's name, and every other
                // column attribute comes from the detail row.
                var data = queSchemaEntity.Join(queSchemaTable,
                 u => u.SchemaEntityId,
                 k => k.SchemaEntityId,
                 (u, k) => new SchemaTableEntity
                 {
                     EntityName = u.EntityName,
                     TABLE_NAME = u.EntityName,
                     TABLE_CATALOG = k.TableCatalog,
                     COLUMN_NAME = k.ColumnName,
                     ORDINAL_POSITION = k.OrdinalPosition,
                     COLUMN_DEFAULT = k.ColumnDefault,
                     IS_NULLABLE = k.IsNullable,
                     DATA_TYPE = k.DataType,
                     CHARACTER_MAXIMUM_LENGTH = k.CharacterMaximumLength,
                     CHARACTER_OCTET_LENGTH = k.CharacterOctetLength,
                     NUMERIC_PRECISION = k.NumericPrecision,
                     NUMERIC_PRECISION_RADIX = k.NumericPrecisionRadix,
                     NUMERIC_SCALE = k.NumericScale,
                     DATETIME_PRECISION = k.DatetimePrecision,
                     CHARACTER_SET_CATALOG = k.CharacterSetCatalog,
                     CHARACTER_SET_NAME = k.CharacterSetName,
                     COLLATION_SCHEMA = k.CollationSchema,
                     COLLATION_NAME = k.CollationName,
                     DOMAIN_CATALOG = k.DomainCatalog,
                     DOMAIN_SCHEMA = k.DomainSchema,
                     DOMAIN_NAME = k.DomainName,
                     COLUMN_TYPE = k.ColumnType,
                     EXTRA = k.Extra,
                     PRIVILEGES = k.Privileges,
                     COLUMN_COMMENT = k.ColumnComment,
                     GENERATION_EXPRESSION = k.GenerationExpression,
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
                     IS_SELF_REFERENCING = k.IsSelfReferencing,
                     IS_IDENTITY = k.IsIdentity,
                     IDENTITY_GENERATION = k.IdentityGeneration,
                     IDENTITY_INCREMENT = k.IdentityIncrement,
                     IDENTITY_MAXIMUM = k.IdentityMaximum,
                     IDENTITY_MINIMUM = k.IdentityMinimum,
                     IDENTITY_CYCLE = k.IdentityCycle,
                     IS_GENERATED = k.IsGenerated,
                     DATA_TYPE_MOD = k.DataTypeMod,
                     DATA_TYPE_OWNER = k.DataTypeOwner,
                     DATA_PRECISION = k.DataPrecision,
                     DATA_SCALE = k.DataScale,
                     COLUMN_ID = k.ColumnId,
                     DEFAULT_LENGTH = k.DefaultLength,
                     DATA_DEFAULT = k.DataDefault,
                     NUM_DISTINCT = k.NumDistinct,
                     LOW_VALUE = k.LowValue,
                     HIGH_VALUE = k.HighValue,
                     DENSITY = k.Density,
                     NUM_NULLS = k.NumNulls,
                     NUM_BUCKETS = k.NumBuckets,
                     SAMPLE_SIZE = k.SampleSize,
                     CHAR_COL_DECL_LENGTH = k.CharColDeclLength,
                     GLOBAL_STATS = k.GlobalStats,
                     USER_STATS = k.UserStats,
                     Avg_Col_Len = k.AvgColLen,
                     CHAR_LENGTH = k.CharLength,
                     CHAR_USED = k.CharUsed,
                     V80_FMT_IMAGE = k.V80FmtImage,
                     DATA_UPGRADED = k.DataUpgraded,
                     HISTOGRAM = k.Histogram,
                     DEFAULT_ON_NULL = k.DefaultOnNull,
                     IDENTITY_COLUMN = k.IdentityColumn,
                     EVALUATION_EDITION = k.EvaluationEdition,
                     UNUSABLE_BEFORE = k.UnusableBefore,
                     UNUSABLE_BEGINNING = k.UnusableBeginning,
                     REMARK = k.Remarks,
                     CODE_PAGE = k.CodePage,
                     DBCS_CODE_PG = k.DbcsCodePg,
                     SCALE = k.Scale,
                     COLUMN_CARD = k.ColCard,
                     HIGH2KEY = k.High2Key,
                     LOW2KEY = k.Low2Key,
                     KEY_SEQ = k.KeySeq,
                     TYPE_NAME = k.TypeName,
                     TYPE_SCHEMA = k.TypeSchema,
                     LONG_LENGTH = k.LongLength,
                     LOGGED = k.Logged,
                     COMPACT = k.Compact,
                     NQUANTILES = k.NQuantiles,
                     N_MOST_FREQ = k.NMostFreq,
                     COMPOSITE_CODE_PAGE = k.CompositeCodePage,
                     PART_KEY_SEQ = k.PartKeySeq,
                     SOURCE_TABLE_SCHEMA = k.SourceTabSchema,
                     SOURCE_TABLE_NAME = k.SourceTabName,
                     HIDDEN = k.Hidden,
                     GENERATED = k.Generated,
                     INLINE_LENGTH = k.InlineLength,
                     AVG_COL_LEN_CHAR = k.AvgColLenChar,
                     SUB_COUNT = k.SubCount,
                     SUB_DELIM_LENGTH = k.SubDelimLength,
                     IDENTITY = k.Identity,
                     COMPRESS = k.Compress,
                     AVG_DISTINCT_PER_PAGE = k.AvgDistinctPerPage,
                     PAGE_VARIANCE_RATIO = k.PageVarianceRatio,
                     IMPLICIT_VALUE = k.ImplicitValue,
                     SEC_LABEL_ID = k.SecLabelId,
                     COLLATION_ID = k.CollationId,
                     PCT_INLINED = k.PctInlined,
                     PCT_ENCODED = k.PctEncoded,
                     AVG_ENCODED_COLLEN = k.AvgEncodedColLen,
                     CONSTRAINT_NAME = k.ConstaintName,
                     CONSTRAINT_TYPE = k.ConstraintType,
                     IsSelected = k.IsSelected,
                     DATA_LENGTH = k.DataLength
                 }
                 ).ToList();
                // `ToList` above has already run this iteration's query, so `Concat` only chains
                // lists that are already loaded. For example, two requested entities with 3 and 5
                // columns give 8 items, and the first entity's columns come first.
                results = results.Concat(data);
            }
            _logger.Debug("AppDataService.GetSelectedDataDetail method called.");
            return results;
        }
        /// <summary>
        /// Finds the schema detail rows whose `SchemaValidationId` equals the argument and pairs
        /// each one with every schema entity that shares its `SchemaDetailsId`. A detail row with
        /// no entity drops out of this inner join, and a detail with several entities gives several
        /// results.
        /// </summary>
        public IEnumerable<SchemaTableEntity> GetSchemaValidationTabledetail(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetSchemaValidationTabledetail method calling.");
            IQueryable<ETL_schemadetail> quetable = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable().Where(u => u.SchemaValidationId == validationDetailId);
            IQueryable<ETL_schemaentity> queentity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable();
            // Entity type, name and id come from the entity side of the join. Validation id,
            // details id and connection id come from the schema detail row.
            var tableDetail = quetable.Join(queentity,
                u => u.SchemaDetailsId,
                s => s.SchemaDetailsId,
                (u, s) => new SchemaTableEntity
                {
                    Entity = s.EntityType,
                    EntityName = s.EntityName,
                    SchemaEntityId = s.SchemaEntityId,
                    SchemaValidationId = u.SchemaValidationId,
                    SchemaDetailsId = u.SchemaDetailsId,
                    ConnectionId = u.ConnectionId
                }
                ).ToList();
            _logger.Debug("AppDataService.GetSchemaValidationTabledetail method called.");
            return tableDetail;
        }
        /// <summary>
        /// Returns the `EntityType` of a schema entity with the given `SchemaDetailsId`, or null
        /// when no entity has that id.
        /// </summary>
        public string GetEntityById(int schemaDetailsId)
        {
            _logger.Debug("AppDataService.GetEntityById method calling.");
            var validationDetail = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaDetailsId == schemaDetailsId).Select(y => y.EntityType).FirstOrDefault();
            _logger.Debug("AppDataService.GetEntityById method called.");
            return validationDetail;
        }
        /// <summary>
        /// Same lookup as `GetEntityById`, except that it returns the entity's `EntityName`. It
        /// returns null when no row matches.
        /// </summary>
        public string GetEntityNameById(int schemaDetailsId)
        {
            _logger.Debug("AppDataService.GetEntityById method calling.");
            var validationDetail = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => u.SchemaDetailsId == schemaDetailsId).Select(y => y.EntityName).FirstOrDefault();
            _logger.Debug("AppDataService.GetEntityById method called.");
            return validationDetail;
        }
        /// <summary>
        /// Joins the connection row with its database-connection rows on `ConnectionId`, so the
        /// list holds one item per database-connection row. The list is empty when either table has
        /// no row for the id. Only connection-table fields are copied, with `DataSource` going into
        /// `ConnecionType`.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetConnectionName(int connectionId)
        {
            _logger.Debug("AppDataService.GetConnectionName method calling.");
            IQueryable<ETL_connection> queConnection = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(u => u.ConnectionId == connectionId);
            IQueryable<ETL_databaseconnection> queDbconnection = _unitOfWork.GetRepository<ETL_databaseconnection>().Queryable().Where(u => u.ConnectionId == connectionId);
            var connectionName = queConnection.Join(queDbconnection,
                u => u.ConnectionId,
                s => s.ConnectionId,
                (u, s) => new AppDataGridInformation
                {
                    ConnectionName = u.ConnectionName,
                    Status = u.Status,
                    ConnecionType = u.DataSource
                }
                ).ToList();
            _logger.Debug("AppDataService.GetConnectionName method called.");
            return connectionName;
        }
        /// <summary>
        /// Returns the connection's name, or null when no connection has this id.
        /// `GetValidationdetail` calls it for both the source and the target connection.
        /// </summary>
        public string GetConnectionNameById(int connectionId)
        {
            _logger.Debug("AppDataService.GetConnectionNameById method calling.");
            var connection = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(u => u.ConnectionId == connectionId).Select(y => y.ConnectionName).FirstOrDefault();
            _logger.Debug("AppDataService.GetConnectionNameById method called.");
            return connection;
        }
        /// <summary>
        /// Maps each column detail row of one data validation to a source/target column pair. It
        /// returns an empty array, not null, when the validation has no column rows.
        /// </summary>
        public Column_name[] GetColumnDetailsbyId(int id)
        {
            _logger.Debug("AppDataService.GetColumnDetailsbyId method calling.");
            Column_name[] column_Names = _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Queryable().Where(u => u.DataValidationId == id).Select(x => new Column_name
            {

                source = x.SourceColumn,
                target = x.TargetColumn
            }).ToArray();
            _logger.Debug("AppDataService.GetColumnDetailsbyId method called.");
            return column_Names;
        }
        /// <summary>
        /// Maps each table detail row of one data validation to a source/target table pair. It
        /// returns an empty array when there are none.
        /// </summary>
        public Table_Mapping[] GetTableMappingsById(int id)
        {
            _logger.Debug("AppDataService.GetTableMappingsById method calling.");
            Table_Mapping[] table_Mappings = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Queryable().Where(u => u.DataValidationId == id).Select(x => new Table_Mapping
            {
                source = x.SourceTableName,
                target = x.TargetTableName
            }).ToArray();
            _logger.Debug("AppDataService.GetTableMappingsById method called.");
            return table_Mappings;
        }
        /// <summary>
        /// Builds a comma-separated string of the source table names of one data validation. It
        /// returns `string.Empty` when there are no rows.
        /// </summary>
        public string GetSourceTableName(int mappingId)
        {
            _logger.Debug("AppDataService.GetSourceTableName method calling.");
            string result = string.Empty;
            // The names are loaded into memory first, so the joining below runs in C# and not in
            // the query.
            var sourceTableName = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Queryable().Where(u => u.DataValidationId == mappingId).Select(x => x.SourceTableName).ToList();
            foreach (var name in sourceTableName)
            {
                // A name is skipped only when it equals the whole string built so far (or that
                // string minus a trailing comma). For example, [A, A, B] gives "A,B", but [A, B,
                // A] gives "A,B,A" because the third A is compared against "A,B".
                if (name + "," != result && name != result)
                {
                    // The first accepted name starts the string without a leading comma. Later
                    // names are appended after a comma.
                    if (result == string.Empty)
                        result = name;
                    else
                        result = result + ',' + name;
                }

            }
            _logger.Debug("AppDataService.GetSourceTableName method called.");
            return result;

        }
        /// <summary>
        /// Builds a comma-separated string of target table names in the same way as
        /// `GetSourceTableName`. A name is dropped only when it matches the whole string built so
        /// far, and the result is `string.Empty` when there are no rows.
        /// </summary>
        public string GetTargetTableName(int mappingId)
        {
            _logger.Debug("AppDataService.GetTargetTableName method calling.");
            string result = string.Empty;
            var targetTableName = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Queryable().Where(u => u.DataValidationId == mappingId).Select(y => y.TargetTableName).ToList();
            foreach (var name in targetTableName)
            {
                if (name + "," != result && name != result)
                {
                    if (result == string.Empty)
                        result = name;
                    else
                        result = result + ',' + name;
                }

            }
            _logger.Debug("AppDataService.GetTargetTableName method called.");
            return result;
        }
        /// <summary>
        /// Returns the data source's name for the id, or null when no data source matches.
        /// </summary>
        public string GetSourceNameById(int sourceId)
        {
            _logger.Debug("AppDataService.GetSourceNameById method calling.");
            var getsourceName = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(u => u.SourceId == sourceId).Select(y => y.sourceName).FirstOrDefault();
            _logger.Debug("AppDataService.GetSourceNameById method called.");
            return getsourceName;
        }
        /// <summary>
        /// Loads the data-validation details that belong to one mapping id and are not deleted.
        /// Each one is then completed with names and mappings fetched by the lookups above.
        /// </summary>
        public IEnumerable<ValidationInformation> GetValidationdetail(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetValidationdetail method calling.");
            IQueryable<ETL_datavalidationdetail> quetable = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(u => u.MappingId == validationDetailId && u.IsDeleted == false);
            IQueryable<ETL_connection> conValidation = _unitOfWork.GetRepository<ETL_connection>().Queryable();
            // `source`/`SourceId` both hold `SourceDataSourceId`, and `target`/`TargetId` both
            // hold `TargetDataSourceId`. The same id is exposed under two names.
            var validationDetail = quetable.Select(u => new ValidationInformation
            {
                validationId = u.DataValidationId,
                IsSelected = u.IsSelected,
                source = u.SourceDataSourceId,
                target = u.TargetDataSourceId,
                sourceConnection = u.SourceConnectionId,
                TargetConnection = u.TargetConnectionId,
                SourceQuery = u.SourceQuery,
                TargetQuery = u.TargetQuery,
                SourceConstraints = u.SourceConstraints,
                TargetConstraints = u.TargetConstraints,
                caseSensitive = u.CaseSensitive,
                MappingType = u.MappingType,
                MappingName=u.MappingName,
                SourceId = u.SourceDataSourceId,
                TargetId = u.TargetDataSourceId

            }
                ).ToList();
            // This runs in memory after `ToList`, and each validation issues eight further
            // lookups. Three validation rows therefore mean 24 extra queries.
            validationDetail.ForEach(x =>
            {
                // A connection id with no matching connection leaves the name null; it does not
                // throw.
                x.SourceConnectionName = GetConnectionNameById(x.sourceConnection);
                x.TargetConnectionName = GetConnectionNameById(x.TargetConnection);
                // The data source ids were copied into `source` and `target` during the
                // projection. Here they become display names through the data-source table.
                x.sourceDataSource = GetSourceNameById(x.source);
                x.targetDataSource = GetSourceNameById(x.target);
                // These four lookups are keyed by the validation's own `DataValidationId`, not by
                // the mapping id passed in.
                x.Column_name = GetColumnDetailsbyId(x.validationId);
                x.table_Mappings = GetTableMappingsById(x.validationId);
                x.SourceTableName = GetSourceTableName(x.validationId);
                x.TargetTableName = GetTargetTableName(x.validationId);
            });
            _logger.Debug("AppDataService.GetValidationdetail method called.");
            return validationDetail;
        }
        /// <summary>
        /// Returns the non-deleted rules of one data validation, each labelled with the mapping
        /// name of its non-deleted detail row. If that detail row is deleted or missing, the inner
        /// join yields no rules at all. If several detail rows share the id, each rule repeats once
        /// per row.
        /// </summary>
        public IEnumerable<ValidationInformation> GetValidationRule(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetValidationRule method calling.");
            IQueryable<ETL_datavalidationrule> quetable = _unitOfWork.GetRepository<ETL_datavalidationrule>().Queryable().Where(u => u.DataValidationId == validationDetailId && u.IsDeleted == false);
            IQueryable<ETL_datavalidationdetail> quedetaile = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(u => u.DataValidationId == validationDetailId && u.IsDeleted == false);
            // `ValidationId` receives the rule's own `DataValidationRulesId`, and `IsSelected`
            // comes from the rule, not from the detail row.
            var validationRule = quetable.Join(quedetaile,
                u => u.DataValidationId,
                c => c.DataValidationId,
                (u, c) => new ValidationInformation
                {
                    MappingName = c.MappingName,
                    ValidationId = u.DataValidationRulesId,
                    IsSelected = u.IsSelected,
                    columnValidation = (u.ColumnName),
                    validationRule = (u.ValidationRule),
                }
                ).ToList();
            _logger.Debug("AppDataService.GetValidationRule method called.");
            return validationRule;
        }
    }
}
