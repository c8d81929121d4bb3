/*
 * Builds ETL entity rows from request and metadata objects and queues them in the unit of work
 * held in _unitOfWork, the shared state that each method here uses. The two public Create methods
 * walk a list and hand each item to a private builder, which maps it to an ETL_schemaentity and
 * calls Insert on the repository taken from _unitOfWork. They then run Save and Commit and report
 * the outcome in a MessageInfo. The other private builders map a validation request, or a column
 * or index metadata record, into its entity and insert it without saving; the column and index
 * builders also turn empty strings into null. Rows queued through those builders stay pending
 * until Save and Commit run on the same unit of work, so Insert has to come before them.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;

namespace TalsaTix.ETL.Core
{
    /// <summary>
    /// The application data service class
    /// </summary>
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Saves the new test file validation
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The detail</returns>
        private ETL_filevalidationdetail SaveNewTestFileValidation(ValidationInformation request)
        {
            // The Debug lines at entry and exit bracket the method. If Insert throws, nothing here
            // catches it, so the exit line is not written and the exception reaches the caller.
            this._logger.Debug("AppDataService.SaveNewTestFileValidation method calling.");

            // Both branches below assign a fresh object to detail, so the entity passed to Insert
            // is one built in a branch, not this first instance.
            ETL_filevalidationdetail detail = new ETL_filevalidationdetail();
            // A ModelId of zero means no mapping, so MappingId is left at its default. Both
            // branches copy the source id and the connection id.
            if (request.ModelId != 0)
            {
                // Example: ModelId 7, SourceId 3 and ConnectionId 2 give MappingId 7, DataSourceId
                // 3 and ConnectionId 2. A nonzero ModelId takes this branch even when it is
                // negative, and it is stored as MappingId unchanged.
                detail = new ETL_filevalidationdetail
                {
                    MappingId = request.ModelId,
                    DataSourceId = request.SourceId,
                    ConnectionId = request.ConnectionId
                };
            }
            else
            {
                // MappingId is not set here, so it keeps whatever default the entity type gives
                // it. SourceId and ConnectionId are copied exactly as in the branch above.
                detail = new ETL_filevalidationdetail
                {
                    DataSourceId = request.SourceId,
                    ConnectionId = request.ConnectionId
                };
            }

            // Insert only adds the entity to the unit of work. The row is stored when Save and
            // Commit run later.
            detail = this._unitOfWork.GetRepository<ETL_filevalidationdetail>().Insert(detail);

            // The caller gets the object that Insert returned, not the local one built above, and
            // at this point the row is still only queued.
            this._logger.Debug("AppDataService.SaveNewTestFileValidation method called.");
            // Nothing is saved here, so a caller that wants the row kept has to run Save and
            // Commit on the same unit of work afterwards.
            return detail;
        }

        /// <summary>
        /// Creates the schema table index entity detail using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The message info</returns>
        public MessageInfo CreateSchemaTableIndexEntityDetail(List<SchemaTableIndexEntityDetail> request)
        {
            // Entry and exit are logged at Debug. The exit line is still written when Save or
            // Commit fails, because those errors are caught below. It is not written when an
            // item's insert throws.
            this._logger.Debug("AppDataService.CreateSchemaTableIndexEntityDetail method calling.");
            // Each call gets a new MessageInfo, so error text from an earlier call cannot carry
            // into this result. A null list makes the ForEach below throw NullReferenceException,
            // which is not caught, so the method leaves before Save. An empty list queues nothing,
            // yet Save and Commit still run.
            MessageInfo message = new MessageInfo();
            // One schema entity row per item, queued for the Save and Commit below.
            request.ForEach(item => SaveNewTableSchemaIndexEntity(item));
            // Save and Commit each have their own try block, so Commit is still attempted after
            // Save fails. If both fail, the message holds only the Commit error, because the
            // second assignment overwrites the first.
            try
            {
                // Save runs once, after every item has been queued, so a single Save covers the
                // whole list. The entities returned by the builder for each item are discarded.
                this._unitOfWork.Save();
            }
            catch (Exception exception)
            {
                // Only the exception's message text is kept. Its type and stack trace are neither
                // stored in the result nor logged here, so the caller sees a single string.
                message.Message = exception.Message;
            }
            try
            {
                // Commit acts on the same shared _unitOfWork as the inserts and Save above, so it
                // may also cover entities queued earlier through other builders in this class that
                // were not yet saved.
                this._unitOfWork.Commit();
            }
            catch (Exception exception)
            {
                // Example: if Save throws with "A" and Commit with "B", Message is "B" and IsValid
                // is false. If Save throws with "A" and Commit succeeds, Message is "A" and
                // IsValid is still false.
                message.Message = exception.Message;
            }
            // IsValid is true only when neither Save nor Commit threw.
            message.IsValid = message.Message == null;

            // This line is reached whenever every insert returned normally, even if Save or Commit
            // threw, since both of those errors are caught above.
            this._logger.Debug("AppDataService.CreateSchemaTableIndexEntityDetail method called.");
            // Callers should check IsValid first. Message matters only when IsValid is false, and
            // it then holds the text of the last failing step.
            return message;
        }

        /// <summary>
        /// Saves the new table schema index entity using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The detail</returns>
        private ETL_schemaentity SaveNewTableSchemaIndexEntity(SchemaTableIndexEntityDetail request)
        {
            // The mapping in this method is the same as in SaveNewTableSchemaEntity; only the
            // request type differs. A change to how schema entities are built therefore has to be
            // made in both. It runs once per item from the ForEach in
            // CreateSchemaTableIndexEntityDetail, before any Save.
            this._logger.Debug("AppDataService.SaveNewTableSchemaIndexEntity method calling.");

            // The request Id is stored as SchemaDetailsId, which links this entity to its parent
            // schema details record.
            ETL_schemaentity detail = new ETL_schemaentity
            {
                SchemaDetailsId = request.Id,
                EntityName = request.EntityName,
                EntityType = request.Entity,
            };

            // Insert only adds the entity to the unit of work. The row is stored when Save and
            // Commit run later.
            detail = this._unitOfWork.GetRepository<ETL_schemaentity>().Insert(detail);

            // This line runs only when Insert returns normally. An exception from Insert leaves
            // the ForEach in the caller, so the remaining items in the list are not queued.
            this._logger.Debug("AppDataService.SaveNewTableSchemaIndexEntity method called.");
            // CreateSchemaTableIndexEntityDetail ignores this return value. It is of use only to a
            // caller that needs the instance Insert produced.
            return detail;
        }

        /// <summary>
        /// Saves the new schema table index entity detail using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The detail</returns>
        private ETL_schematableindexentitydetail SaveNewSchemaTableIndexEntityDetail(SchemaTableEntity request)
        {
            // Turns one index metadata record, a SchemaTableEntity, into an
            // ETL_schematableindexentitydetail and queues it. Unlike the Create methods, it
            // neither saves nor catches errors.
            this._logger.Debug("AppDataService.SaveNewSchemaTableIndexEntityDetail method calling.");
            // The initializer further down replaces this empty instance before Insert runs, so its
            // defaults never reach the repository.
            ETL_schematableindexentitydetail detail = new ETL_schematableindexentitydetail();

            // Values are read into locals first and then normalized in the initializer below.
            // Adding a field means updating both places.
            string columnName = request.COLUMN_NAME;
            // Neither indexName nor columnName is tested. An index row with no name or column is
            // still inserted, with those fields stored as null when they arrive empty.
            string indexName = request.INDEX_NAME;
            string indexUniqueness = request.IndexUniqueness;
            // This value is stored in NumberOfUniqueValuesInIndex. The target name differs from
            // the source name, so searching for one will not find the other.
            string numberOfUniqueValues = request.NumberOfUniqueValues;
            string indexType = request.INDEX_TYPE;
            // seqInIndex and the other count-like values stay text and are not parsed. For example
            // "3" is stored as "3", and a non-numeric value passes through unchanged.
            string seqInIndex = request.SEQ_IN_INDEX;
            string collation = request.COLLATION;
            string cardinality = request.CARDINALITY;
            string subPart = request.SUB_PART;
            string packed = request.PACKED;
            string nullable = request.NULLABLE;
            string comment = request.COMMENT;
            string indexComment = request.INDEX_COMMENT;
            string compression = request.Compression;
            string prefixLength = request.PREFIX_LENGTH;
            string tablespaceName = request.TABLESPACE_NAME;
            string iniTrans = request.INI_TRANS;
            string maxTrans = request.MAX_TRANS;
            string initialExtent = request.INITIAL_EXTENT;
            // nextExtent feeds the property named Nextinytextent in the initializer. Because the
            // names do not match, check that line when renaming either side.
            string nextExtent = request.NEXT_EXTENT;
            string minExtents = request.MIN_EXTENTS;
            string maxExtents = request.MAX_EXTENTS;
            string pctIncrease = request.PCT_INCREASE;
            string pctThreshold = request.PCT_THRESHOLD;
            string includeColumn = request.INCLUDE_COLUMN;
            string freelists = request.FREELISTS;
            string freelistGroups = request.FREELIST_GROUPS;
            string pctFree = request.PCT_FREE;
            string logging = request.LOGGING;
            string blevel = request.BLEVEL;
            string leafBlocks = request.LEAF_BLOCKS;
            string distinctKeys = request.DISTINCT_KEYS;
            string avgLeafBlocksPerKey = request.AVG_LEAF_BLOCKS_PER_KEY;
            string avgDataBlocksPerKey = request.AVG_DATA_BLOCKS_PER_KEY;
            string clusteringFactor = request.CLUSTERING_FACTOR;
            // status is not checked against any list of allowed values. Whatever text arrives is
            // stored, or null if it is empty, and the same holds for every flag-like field here.
            string status = request.STATUS;
            string numRows = request.NUM_ROWS;
            // sampleSize is stored in IndexSampleSize, a target name with an added Index prefix.
            string sampleSize = request.SAMPLE_SIZE;
            // lastAnalyzed is copied as text, not parsed as a date, so its format is whatever the
            // request supplied.
            string lastAnalyzed = request.LAST_ANALYZED;
            string degree = request.DEGREE;
            string instances = request.INSTANCES;
            string partitioned = request.PARTITIONED;
            string temporary = request.TEMPORARY;
            string secondary = request.SECONDARY;
            string bufferPool = request.BUFFER_POOL;
            string flashCache = request.FLASH_CACHE;
            string cellFlashCache = request.CELL_FLASH_CACHE;
            // userStats goes to IndexUserStats, and globalStats below goes to IndexGlobalStats, so
            // both have prefixed target names.
            string userStats = request.USER_STATS;
            string duration = request.DURATION;
            string pctDirectAccess = request.PCT_DIRECT_ACCESS;
            string itypOwner = request.ITYP_OWNER;
            string itypName = request.ITYP_NAME;
            string parameters = request.PARAMETERS;
            string globalStats = request.GLOBAL_STATS;
            string domidxStatus = request.DOMIDX_STATUS;
            string domidxOpStatus = request.DOMIDX_OPSTATUS;
            string funcidxStatus = request.FUNCIDX_STATUS;
            string joinIndex = request.JOIN_INDEX;
            string iotRedundantPkeyElim = request.IOT_REDUNDANT_PKEY_ELIM;
            string dropped = request.DROPPED;
            string visibility = request.VISIBILITY;
            string domidxManagement = request.DOMIDX_MANAGEMENT;
            string segmentCreated = request.SEGMENT_CREATED;
            string orphanedEntries = request.ORPHANED_ENTRIES;
            string auto = request.Auto;
            string constraintIndex = request.CONSTRAINT_INDEX;
            // From here on, the source property names switch to mixed case such as Iid and Nleaf,
            // while the locals use camel case. The initializer maps each pair by hand.
            string iid = request.Iid;
            string nleaf = request.Nleaf;
            string nlevels = request.Nlevels;
            string firstKeyCard = request.FirstKeyCard;
            string fullKeyCard = request.FullKeyCard;
            string clusterRatio = request.ClusterRatio;
            string clusterFactor = request.ClusterFactor;
            string userDefined = request.User_Defined;
            string systemRequired = request.System_Required;
            string statsTime = request.Stats_Time;
            string pageFetchPairs = request.Page_Fetch_Pairs;
            string definer = request.Definer;
            string sequentialPages = request.Sequential_Pages;
            // density goes to IndexDensity, with the same Index prefix as sampleSize.
            string density = request.Density;
            string first2KeyCard = request.First2KeyCard;
            string first3KeyCard = request.First3KeyCard;
            string first4KeyCard = request.First4KeyCard;
            string uniqueColcount = request.Unique_Colcount;
            string entryType = request.EntryType;
            string minPctUsed = request.MinPctUsed;
            string reverseScans = request.Reverse_Scans;
            string ieSchema = request.IeSchema;
            string ieName = request.IeName;
            string ieArguments = request.IeArguments;
            string indexDesc = request.Index_Desc;
            string internalFormat = request.Internal_Format;
            string indexObjectId = request.Index_ObjectId;
            string tbSpaceId = request.TbSpaceId;
            string averageSequenceGap = request.Average_Sequence_Gap;
            string averageSequencePages = request.Average_Sequence_Pages;
            string averageSequenceFetchPages = request.Average_Sequence_Fetch_Pages;
            string averageRandomPages = request.Average_Random_Pages;
            string averageRandomFetchPages = request.Average_Random_Fetch_Pages;
            string numrids = request.Numrids;
            string numridsDeleted = request.Numrids_Deleted;
            string numEmptyLeafs = request.Num_Empty_Leafs;
            string osPtrSize = request.Os_Ptr_Size;
            string level2PctFree = request.Level2PctFree;
            string pageSplit = request.PageSplit;
            string avgPartitionClusterRatio = request.AvgPartition_ClusterRatio;
            // IsSelected arrives as a string and is stored as a string, with no conversion to a
            // Boolean. Only "" becomes null, and any other text is kept.
            string selected = request.IsSelected;
            string nonUnique = request.NON_UNIQUE;
            // dataLength is the last local, and the initializer ends with DataLength. Any new
            // field needs both a local here and a matching initializer line.
            string dataLength = request.DATA_LENGTH;

            // Every value is copied as a string, with "" turned into null so empty metadata is
            // stored as a database null. A null input stays null, and whitespace is kept as it is.
            // For example, COLLATION "" is stored as null, while "A" is stored as "A". Unlike the
            // column-detail method, no field is required here, so a row is inserted for every
            // request.
            detail = new ETL_schematableindexentitydetail
            {
                ColumnName = columnName == "" ? null : columnName,
                IndexName = indexName == "" ? null : indexName,
                IndexUniqueness = indexUniqueness == "" ? null : indexUniqueness,
                NumberOfUniqueValuesInIndex = numberOfUniqueValues == "" ? null : numberOfUniqueValues,
                IndexType = indexType == "" ? null : indexType,
                SeqInIndex = seqInIndex == "" ? null : seqInIndex,
                Collation = collation == "" ? null : collation,
                Cardinality = cardinality == "" ? null : cardinality,
                SubPart = subPart == "" ? null : subPart,
                Packed = packed == "" ? null : packed,
                Nullable = nullable == "" ? null : nullable,
                Comment = comment == "" ? null : comment,
                IndexComment = indexComment == "" ? null : indexComment,
                Compression = compression == "" ? null : compression,
                TablespaceName = tablespaceName == "" ? null : tablespaceName,
                IniTrans = iniTrans == "" ? null : iniTrans,
                MaxTrans = maxTrans == "" ? null : maxTrans,
                InitialExtent = initialExtent == "" ? null : initialExtent,
                Nextinytextent = nextExtent == "" ? null : nextExtent,
                MinExtents = minExtents == "" ? null : minExtents,
                MaxExtents = maxExtents == "" ? null : maxExtents,
                PctIncrease = pctIncrease == "" ? null : pctIncrease,
                PctThreshold = pctThreshold == "" ? null : pctThreshold,
                IncludeColumn = includeColumn == "" ? null : includeColumn,
                Freelists = freelists == "" ? null : freelists,
                FreelistGroups = freelistGroups == "" ? null : freelistGroups,
                PctFree = pctFree == "" ? null : pctFree,
                Logging = logging == "" ? null : logging,
                Blevel = blevel == "" ? null : blevel,
                LeafBlocks = leafBlocks == "" ? null : leafBlocks,
                DistinctKeys = distinctKeys == "" ? null : distinctKeys,
                AvgLeafBlocksPerKey = avgLeafBlocksPerKey == "" ? null : avgLeafBlocksPerKey,
                AvgDataBlocksPerKey = avgDataBlocksPerKey == "" ? null : avgDataBlocksPerKey,
                ClusteringFactor = clusteringFactor == "" ? null : clusteringFactor,
                Status = status == "" ? null : status,
                NumRows = numRows == "" ? null : numRows,
                IndexSampleSize = sampleSize == "" ? null : sampleSize,
                LastAnalyzed = lastAnalyzed == "" ? null : lastAnalyzed,
                Degree = degree == "" ? null : degree,
                Instances = instances == "" ? null : instances,
                Partitioned = partitioned == "" ? null : partitioned,
                Temporary = temporary == "" ? null : temporary,
                Secondary = secondary == "" ? null : secondary,
                BufferPool = bufferPool == "" ? null : bufferPool,
                FlashCache = flashCache == "" ? null : flashCache,
                CellFlashCache = cellFlashCache == "" ? null : cellFlashCache,
                IndexUserStats = userStats == "" ? null : userStats,
                Duration = duration == "" ? null : duration,
                PctDirectAccess = pctDirectAccess == "" ? null : pctDirectAccess,
                ItypOwner = itypOwner == "" ? null : itypOwner,
                ItypName = itypName == "" ? null : itypName,
                Parameters = parameters == "" ? null : parameters,
                IndexGlobalStats = globalStats == "" ? null : globalStats,
                DomidxStatus = domidxStatus == "" ? null : domidxStatus,
                DomidxOpStatus = domidxOpStatus == "" ? null : domidxOpStatus,
                FuncidxStatus = funcidxStatus == "" ? null : funcidxStatus,
                JoinIndex = joinIndex == "" ? null : joinIndex,
                IotRedundantPkeyElim = iotRedundantPkeyElim == "" ? null : iotRedundantPkeyElim,
                Dropped = dropped == "" ? null : dropped,
                Visibility = visibility == "" ? null : visibility,
                DomidxManagement = domidxManagement == "" ? null : domidxManagement,
                SegmentCreated = segmentCreated == "" ? null : segmentCreated,
                OrphanedEntries = orphanedEntries == "" ? null : orphanedEntries,
                Auto = auto == "" ? null : auto,
                ConstraintIndex = constraintIndex == "" ? null : constraintIndex,
                Iid = iid == "" ? null : iid,
                Nleaf = nleaf == "" ? null : nleaf,
                Nlevels = nlevels == "" ? null : nlevels,
                FirstKeyCard = firstKeyCard == "" ? null : firstKeyCard,
                FullKeyCard = fullKeyCard == "" ? null : fullKeyCard,
                ClusterRatio = clusterRatio == "" ? null : clusterRatio,
                ClusterFactor = clusterFactor == "" ? null : clusterFactor,
                UserDefined = userDefined == "" ? null : userDefined,
                SystemRequired = systemRequired == "" ? null : systemRequired,
                StatsTime = statsTime == "" ? null : statsTime,
                PageFetchPairs = pageFetchPairs == "" ? null : pageFetchPairs,
                Definer = definer == "" ? null : definer,
                SequentialPages = sequentialPages == "" ? null : sequentialPages,
                IndexDensity = density == "" ? null : density,
                First2KeyCard = first2KeyCard == "" ? null : first2KeyCard,
                First3KeyCard = first3KeyCard == "" ? null : first3KeyCard,
                First4KeyCard = first4KeyCard == "" ? null : first4KeyCard,
                UniqueColcount = uniqueColcount == "" ? null : uniqueColcount,
                EntryType = entryType == "" ? null : entryType,
                MinPctUsed = minPctUsed == "" ? null : minPctUsed,
                ReverseScans = reverseScans == "" ? null : reverseScans,
                IeSchema = ieSchema == "" ? null : ieSchema,
                IeName = ieName == "" ? null : ieName,
                IeArguments = ieArguments == "" ? null : ieArguments,
                IndexDesc = indexDesc == "" ? null : indexDesc,
                InternalFormat = internalFormat == "" ? null : internalFormat,
                IndexObjectId = indexObjectId == "" ? null : indexObjectId,
                TbSpaceId = tbSpaceId == "" ? null : tbSpaceId,
                AverageSequenceGap = averageSequenceGap == "" ? null : averageSequenceGap,
                AverageSequencePages = averageSequencePages == "" ? null : averageSequencePages,
                AverageSequenceFetchPages = averageSequenceFetchPages == "" ? null : averageSequenceFetchPages,
                AverageRandomPages = averageRandomPages == "" ? null : averageRandomPages,
                AverageRandomFetchPages = averageRandomFetchPages == "" ? null : averageRandomFetchPages,
                Numrids = numrids == "" ? null : numrids,
                NumridsDeleted = numridsDeleted == "" ? null : numridsDeleted,
                NumEmptyLeafs = numEmptyLeafs == "" ? null : numEmptyLeafs,
                OsPtrSize = osPtrSize == "" ? null : osPtrSize,
                Level2PctFree = level2PctFree == "" ? null : level2PctFree,
                PageSplit = pageSplit == "" ? null : pageSplit,
                AvgPartitionClusterRatio = avgPartitionClusterRatio == "" ? null : avgPartitionClusterRatio,
                IsSelected = selected == "" ? null : selected,
                NonUnique = nonUnique == "" ? null : nonUnique,
                DataLength = dataLength == "" ? null : dataLength,
            };

            // Insert only adds the entity to the unit of work. The row is stored when Save and
            // Commit run later.
            detail = this._unitOfWork.GetRepository<ETL_schematableindexentitydetail>().Insert(detail);

            // This line is reached only after Insert returns. The queued row still needs Save and
            // Commit by a later step on the same unit of work.
            this._logger.Debug("AppDataService.SaveNewSchemaTableIndexEntityDetail method called.");
            // The method returns the result of Insert rather than the object built in the
            // initializer.
            return detail;
        }

        /// <summary>
        /// Creates the schema table entity detail using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The message info</returns>
        public MessageInfo CreateSchemaTableEntityDetail(List<SchemaTableEntityDetail> request)
        {
            // This method follows CreateSchemaTableIndexEntityDetail step for step; only the list
            // type and the builder differ. Changes to the error handling should therefore be made
            // in both.
            this._logger.Debug("AppDataService.CreateSchemaTableEntityDetail method calling.");
            // A null list throws at the ForEach below, before Save. An empty list still runs Save
            // and Commit, even though this call queued nothing.
            MessageInfo message = new MessageInfo();
            // One schema entity row per item, queued for the Save and Commit below.
            request.ForEach(item => SaveNewTableSchemaEntity(item));
            // Save and Commit each have their own try block, so Commit is still attempted after
            // Save fails. If both fail, the message holds only the Commit error, because the
            // second assignment overwrites the first.
            try
            {
                // If any item's insert had thrown, control would not reach here, so Save runs only
                // after every item has been queued.
                this._unitOfWork.Save();
            }
            catch (Exception exception)
            {
                // The exception becomes part of the result, and only its Message text survives.
                message.Message = exception.Message;
            }
            try
            {
                // Commit runs whether or not Save succeeded, on the same shared unit of work.
                this._unitOfWork.Commit();
            }
            catch (Exception exception)
            {
                // Example: if Save succeeds and Commit throws with "X", Message is "X" and IsValid
                // is false.
                message.Message = exception.Message;
            }
            // IsValid is true only when neither Save nor Commit threw.
            message.IsValid = message.Message == null;

            // This line is written even when Save or Commit failed, because both errors were
            // caught above.
            this._logger.Debug("AppDataService.CreateSchemaTableEntityDetail method called.");
            // Callers check IsValid. A false value, with Message set, means Save or Commit threw.
            return message;
        }

        /// <summary>
        /// Saves the new table schema entity using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The detail</returns>
        private ETL_schemaentity SaveNewTableSchemaEntity(SchemaTableEntityDetail request)
        {
            // The log text names SaveNewSchemaEntity rather than this method's name, so search the
            // log for that string when tracing this step. The mapping matches
            // SaveNewTableSchemaIndexEntity field for field.
            this._logger.Debug("AppDataService.SaveNewSchemaEntity method calling.");

            // The request Id is stored as SchemaDetailsId, which links this entity to its parent
            // schema details record.
            ETL_schemaentity detail = new ETL_schemaentity
            {
                SchemaDetailsId = request.Id,
                EntityName = request.EntityName,
                EntityType = request.Entity,
            };

            // Insert only adds the entity to the unit of work. The row is stored when Save and
            // Commit run later.
            detail = this._unitOfWork.GetRepository<ETL_schemaentity>().Insert(detail);

            // This line is not reached when Insert throws. The exception then leaves the ForEach
            // in CreateSchemaTableEntityDetail, and the remaining items are not queued.
            this._logger.Debug("AppDataService.SaveNewSchemaEntity method called.");
            // CreateSchemaTableEntityDetail ignores this return value.
            return detail;
        }

        /// <summary>
        /// Saves the new schema table entity detail using the specified detail
        /// </summary>
        /// <param name="detail">The detail</param>
        /// <returns>The detail</returns>
        private ETL_schematableentitydetail SaveNewSchemaTableEntityDetail(SchemaTableEntity detail)
        {
            // This empty entity is what gets returned when neither insert condition matches.
            // Callers therefore always receive a non-null object, but it may never have been
            // inserted.
            ETL_schematableentitydetail _detail = new ETL_schematableentitydetail();

            // This is logged after the fallback entity is created and before any request value has
            // been read.
            this._logger.Debug("AppDataService.SaveNewSchemaTableEntityDetail method calling.");

            // Values are read into locals first. Each of the two initializers below must be kept
            // in step when a field is added.
            string _TABLE_CATALOG = detail.TABLE_CATALOG;
            // _COLUMN_NAME, _TABLE_CATALOG and _CONSTRAINT_NAME are the only values that decide
            // whether a row is inserted. Every other local is just copied.
            string _COLUMN_NAME = detail.COLUMN_NAME;
            string _ORDINAL_POSITION = detail.ORDINAL_POSITION;
            string _COLUMN_DEFAULT = detail.COLUMN_DEFAULT;
            string _IS_NULLABLE = detail.IS_NULLABLE;
            string _DATA_TYPE = detail.DATA_TYPE;
            string _CHARACTER_MAXIMUM_LENGTH = detail.CHARACTER_MAXIMUM_LENGTH;
            string _CHARACTER_OCTET_LENGTH = detail.CHARACTER_OCTET_LENGTH;
            string _NUMERIC_PRECISION = detail.NUMERIC_PRECISION;
            string _NUMERIC_PRECISION_RADIX = detail.NUMERIC_PRECISION_RADIX;
            string _NUMERIC_SCALE = detail.NUMERIC_SCALE;
            string _DATETIME_PRECISION = detail.DATETIME_PRECISION;
            string _CHARACTER_SET_CATALOG = detail.CHARACTER_SET_CATALOG;
            string _CHARACTER_SET_NAME = detail.CHARACTER_SET_NAME;
            string _COLLATION_SCHEMA = detail.COLLATION_SCHEMA;
            string _COLLATION_NAME = detail.COLLATION_NAME;
            string _DOMAIN_CATALOG = detail.DOMAIN_CATALOG;
            string _DOMAIN_SCHEMA = detail.DOMAIN_SCHEMA;
            string _DOMAIN_NAME = detail.DOMAIN_NAME;
            string _COLUMN_TYPE = detail.COLUMN_TYPE;
            string _EXTRA = detail.EXTRA;
            string _PRIVILEGES = detail.PRIVILEGES;
            string _COLUMN_COMMENT = detail.COLUMN_COMMENT;
            string _GENERATION_EXPRESSION = detail.GENERATION_EXPRESSION;
            string _INTERVAL_TYPE = detail.INTERVAL_TYPE;
            string _INTERVAL_PRECISION = detail.INTERVAL_PRECISION;
            string _UDT_CATALOG = detail.UDT_CATALOG;
            string _UDT_SCHEMA = detail.UDT_SCHEMA;
            string _UDT_NAME = detail.UDT_NAME;
            string _SCOPE_CATALOG = detail.SCOPE_CATALOG;
            string _SCOPE_SCHEMA = detail.SCOPE_SCHEMA;
            string _SCOPE_NAME = detail.SCOPE_NAME;
            string _MAXIMUM_CARDINALITY = detail.MAXIMUM_CARDINALITY;
            string _DTD_IDENTIFIER = detail.DTD_IDENTIFIER;
            string _IS_SELF_REFERENCING = detail.IS_SELF_REFERENCING;
            // _IS_IDENTITY and the identity values after it are copied as text. A value such as
            // "YES" is not turned into a Boolean; only "" becomes null.
            string _IS_IDENTITY = detail.IS_IDENTITY;
            string _IDENTITY_GENERATION = detail.IDENTITY_GENERATION;
            string _IDENTITY_INCREMENT = detail.IDENTITY_INCREMENT;
            string _IDENTITY_MAXIMUM = detail.IDENTITY_MAXIMUM;
            string _IDENTITY_MINIMUM = detail.IDENTITY_MINIMUM;
            string _IDENTITY_CYCLE = detail.IDENTITY_CYCLE;
            string _IS_GENERATED = detail.IS_GENERATED;
            string _DATA_TYPE_MOD = detail.DATA_TYPE_MOD;
            string _DATA_TYPE_OWNER = detail.DATA_TYPE_OWNER;
            string _DATA_PRECISION = detail.DATA_PRECISION;
            string _DATA_SCALE = detail.DATA_SCALE;
            string _COLUMN_ID = detail.COLUMN_ID;
            string _DEFAULT_LENGTH = detail.DEFAULT_LENGTH;
            // Nothing here trims or escapes _DATA_DEFAULT, so a default made only of whitespace is
            // stored as given.
            string _DATA_DEFAULT = detail.DATA_DEFAULT;
            string _NUM_DISTINCT = detail.NUM_DISTINCT;
            // _LOW_VALUE and _HIGH_VALUE are copied as the strings the record holds, without any
            // decoding.
            string _LOW_VALUE = detail.LOW_VALUE;
            string _HIGH_VALUE = detail.HIGH_VALUE;
            string _DENSITY = detail.DENSITY;
            string _NUM_NULLS = detail.NUM_NULLS;
            string _NUM_BUCKETS = detail.NUM_BUCKETS;
            string _SAMPLE_SIZE = detail.SAMPLE_SIZE;
            string _CHAR_COL_DECL_LENGTH = detail.CHAR_COL_DECL_LENGTH;
            string _GLOBAL_STATS = detail.GLOBAL_STATS;
            string _USER_STATS = detail.USER_STATS;
            // The source property is named Avg_Col_Len in mixed case, while the local keeps the
            // upper-case pattern. It maps to AvgColLen.
            string _AVG_COL_LEN = detail.Avg_Col_Len;
            string _CHAR_LENGTH = detail.CHAR_LENGTH;
            string _CHAR_USED = detail.CHAR_USED;
            string _V80_FMT_IMAGE = detail.V80_FMT_IMAGE;
            string _DATA_UPGRADED = detail.DATA_UPGRADED;
            string _HISTOGRAM = detail.HISTOGRAM;
            string _DEFAULT_ON_NULL = detail.DEFAULT_ON_NULL;
            string _IDENTITY_COLUMN = detail.IDENTITY_COLUMN;
            string _EVALUATION_EDITION = detail.EVALUATION_EDITION;
            string _UNUSABLE_BEFORE = detail.UNUSABLE_BEFORE;
            string _UNUSABLE_BEGINNING = detail.UNUSABLE_BEGINNING;
            // _REMARK fills the property Remarks, plural, in both initializers.
            string _REMARK = detail.REMARK;
            string _CODE_PAGE = detail.CODE_PAGE;
            string _DBCS_CODE_PG = detail.DBCS_CODE_PG;
            string _SCALE = detail.SCALE;
            // _COLUMN_CARD maps to ColCard. The two SOURCE_TABLE values below map to
            // SourceTabSchema and SourceTabName, so these target names are shorter than their
            // locals.
            string _COLUMN_CARD = detail.COLUMN_CARD;
            string _HIGH2KEY = detail.HIGH2KEY;
            string _LOW2KEY = detail.LOW2KEY;
            string _KEY_SEQ = detail.KEY_SEQ;
            string _TYPE_NAME = detail.TYPE_NAME;
            string _TYPE_SCHEMA = detail.TYPE_SCHEMA;
            string _LONG_LENGTH = detail.LONG_LENGTH;
            string _LOGGED = detail.LOGGED;
            string _COMPACT = detail.COMPACT;
            string _NQUANTILES = detail.NQUANTILES;
            string _N_MOST_FREQ = detail.N_MOST_FREQ;
            string _COMPOSITE_CODE_PAGE = detail.COMPOSITE_CODE_PAGE;
            string _PART_KEY_SEQ = detail.PART_KEY_SEQ;
            string _SOURCE_TABLE_SCHEMA = detail.SOURCE_TABLE_SCHEMA;
            string _SOURCE_TABLE_NAME = detail.SOURCE_TABLE_NAME;
            string _HIDDEN = detail.HIDDEN;
            string _GENERATED = detail.GENERATED;
            string _INLINE_LENGTH = detail.INLINE_LENGTH;
            string _AVG_COL_LEN_CHAR = detail.AVG_COL_LEN_CHAR;
            string _SUB_COUNT = detail.SUB_COUNT;
            string _SUB_DELIM_LENGTH = detail.SUB_DELIM_LENGTH;
            string _IDENTITY = detail.IDENTITY;
            string _COMPRESS = detail.COMPRESS;
            string _AVG_DISTINCT_PER_PAGE = detail.AVG_DISTINCT_PER_PAGE;
            string _PAGE_VARIANCE_RATIO = detail.PAGE_VARIANCE_RATIO;
            string _IMPLICIT_VALUE = detail.IMPLICIT_VALUE;
            string _SEC_LABEL_ID = detail.SEC_LABEL_ID;
            string _COLLATION_ID = detail.COLLATION_ID;
            string _PCT_INLINED = detail.PCT_INLINED;
            string _PCT_ENCODED = detail.PCT_ENCODED;
            string _AVG_ENCODED_COLLEN = detail.AVG_ENCODED_COLLEN;
            // This value is stored in ConstaintName and also decides the second branch. Column
            // "ID" with catalog "db1" takes the first branch. Column "ID" with catalog "" and
            // constraint "PK_T" takes the second. Column "ID" with both catalog and constraint ""
            // inserts nothing, and column "" inserts nothing whatever the others hold.
            string _CONSTRAINT_NAME = detail.CONSTRAINT_NAME;
            string _CONSTRAINT_TYPE = detail.CONSTRAINT_TYPE;
            // _IsSelected keeps the source's mixed-case name. Like every other value here, it is a
            // string and is stored as text.
            string _IsSelected = detail.IsSelected;
            // _DATA_LENGTH is the last local. A local added after it needs a matching line in both
            // initializers.
            string _DATA_LENGTH = detail.DATA_LENGTH;

            // A row is inserted here only when both the column name and the table catalog are
            // non-empty. A null value also passes this test, because null is not equal to "". If
            // neither this check nor the next one matches, nothing is inserted and the empty
            // entity created at the start is returned.
            if (_COLUMN_NAME != "" && _TABLE_CATALOG != "")
            {
                // Each "" becomes null, so the stored row distinguishes missing values from real
                // text.
                _detail = new ETL_schematableentitydetail
                {
                    TableCatalog = _TABLE_CATALOG == "" ? null : _TABLE_CATALOG,
                    ColumnName = _COLUMN_NAME == "" ? null : _COLUMN_NAME,
                    OrdinalPosition = _ORDINAL_POSITION == "" ? null : _ORDINAL_POSITION,
                    ColumnDefault = _COLUMN_DEFAULT == "" ? null : _COLUMN_DEFAULT,
                    IsNullable = _IS_NULLABLE == "" ? null : _IS_NULLABLE,
                    DataType = _DATA_TYPE == "" ? null : _DATA_TYPE,
                    CharacterMaximumLength = _CHARACTER_MAXIMUM_LENGTH == "" ? null : _CHARACTER_MAXIMUM_LENGTH,
                    CharacterOctetLength = _CHARACTER_OCTET_LENGTH == "" ? null : _CHARACTER_OCTET_LENGTH,
                    NumericPrecision = _NUMERIC_PRECISION == "" ? null : _NUMERIC_PRECISION,
                    NumericPrecisionRadix = _NUMERIC_PRECISION_RADIX == "" ? null : _NUMERIC_PRECISION_RADIX,
                    NumericScale = _NUMERIC_SCALE == "" ? null : _NUMERIC_SCALE,
                    DatetimePrecision = _DATETIME_PRECISION == "" ? null : _DATETIME_PRECISION,
                    CharacterSetCatalog = _CHARACTER_SET_CATALOG == "" ? null : _CHARACTER_SET_CATALOG,
                    CharacterSetName = _CHARACTER_SET_NAME == "" ? null : _CHARACTER_SET_NAME,
                    CollationSchema = _COLLATION_SCHEMA == "" ? null : _COLLATION_SCHEMA,
                    CollationName = _COLLATION_NAME == "" ? null : _COLLATION_NAME,
                    DomainCatalog = _DOMAIN_CATALOG == "" ? null : _DOMAIN_CATALOG,
                    DomainSchema = _DOMAIN_SCHEMA == "" ? null : _DOMAIN_SCHEMA,
                    DomainName = _DOMAIN_NAME == "" ? null : _DOMAIN_NAME,
                    ColumnType = _COLUMN_TYPE == "" ? null : _COLUMN_TYPE,
                    Extra = _EXTRA == "" ? null : _EXTRA,
                    Privileges = _PRIVILEGES == "" ? null : _PRIVILEGES,
                    ColumnComment = _COLUMN_COMMENT == "" ? null : _COLUMN_COMMENT,
                    GenerationExpression = _GENERATION_EXPRESSION == "" ? null : _GENERATION_EXPRESSION,
                    IntervalType = _INTERVAL_TYPE == "" ? null : _INTERVAL_TYPE,
                    IntervalPrecision = _INTERVAL_PRECISION == "" ? null : _INTERVAL_PRECISION,
                    UdtCatalog = _UDT_CATALOG == "" ? null : _UDT_CATALOG,
                    UdtSchema = _UDT_SCHEMA == "" ? null : _UDT_SCHEMA,
                    UdtName = _UDT_NAME == "" ? null : _UDT_NAME,
                    ScopeCatalog = _SCOPE_CATALOG == "" ? null : _SCOPE_CATALOG,
                    ScopeSchema = _SCOPE_SCHEMA == "" ? null : _SCOPE_SCHEMA,
                    ScopeName = _SCOPE_NAME == "" ? null : _SCOPE_NAME,
                    MaximumCardinality = _MAXIMUM_CARDINALITY == "" ? null : _MAXIMUM_CARDINALITY,
                    DtdIdentifier = _DTD_IDENTIFIER == "" ? null : _DTD_IDENTIFIER,
                    IsSelfReferencing = _IS_SELF_REFERENCING == "" ? null : _IS_SELF_REFERENCING,
                    IsIdentity = _IS_IDENTITY == "" ? null : _IS_IDENTITY,
                    IdentityGeneration = _IDENTITY_GENERATION == "" ? null : _IDENTITY_GENERATION,
                    IdentityIncrement = _IDENTITY_INCREMENT == "" ? null : _IDENTITY_INCREMENT,
                    IdentityMaximum = _IDENTITY_MAXIMUM == "" ? null : _IDENTITY_MAXIMUM,
                    IdentityMinimum = _IDENTITY_MINIMUM == "" ? null : _IDENTITY_MINIMUM,
                    IdentityCycle = _IDENTITY_CYCLE == "" ? null : _IDENTITY_CYCLE,
                    IsGenerated = _IS_GENERATED == "" ? null : _IS_GENERATED,
                    DataTypeMod = _DATA_TYPE_MOD == "" ? null : _DATA_TYPE_MOD,
                    DataTypeOwner = _DATA_TYPE_OWNER == "" ? null : _DATA_TYPE_OWNER,
                    DataPrecision = _DATA_PRECISION == "" ? null : _DATA_PRECISION,
                    DataScale = _DATA_SCALE == "" ? null : _DATA_SCALE,
                    ColumnId = _COLUMN_ID == "" ? null : _COLUMN_ID,
                    DefaultLength = _DEFAULT_LENGTH == "" ? null : _DEFAULT_LENGTH,
                    DataDefault = _DATA_DEFAULT == "" ? null : _DATA_DEFAULT,
                    NumDistinct = _NUM_DISTINCT == "" ? null : _NUM_DISTINCT,
                    LowValue = _LOW_VALUE == "" ? null : _LOW_VALUE,
                    HighValue = _HIGH_VALUE == "" ? null : _HIGH_VALUE,
                    Density = _DENSITY == "" ? null : _DENSITY,
                    NumNulls = _NUM_NULLS == "" ? null : _NUM_NULLS,
                    NumBuckets = _NUM_BUCKETS == "" ? null : _NUM_BUCKETS,
                    SampleSize = _SAMPLE_SIZE == "" ? null : _SAMPLE_SIZE,
                    CharColDeclLength = _CHAR_COL_DECL_LENGTH == "" ? null : _CHAR_COL_DECL_LENGTH,
                    GlobalStats = _GLOBAL_STATS == "" ? null : _GLOBAL_STATS,
                    UserStats = _USER_STATS == "" ? null : _USER_STATS,
                    AvgColLen = _AVG_COL_LEN == "" ? null : _AVG_COL_LEN,
                    CharLength = _CHAR_LENGTH == "" ? null : _CHAR_LENGTH,
                    CharUsed = _CHAR_USED == "" ? null : _CHAR_USED,
                    V80FmtImage = _V80_FMT_IMAGE == "" ? null : _V80_FMT_IMAGE,
                    DataUpgraded = _DATA_UPGRADED == "" ? null : _DATA_UPGRADED,
                    Histogram = _HISTOGRAM == "" ? null : _HISTOGRAM,
                    DefaultOnNull = _DEFAULT_ON_NULL == "" ? null : _DEFAULT_ON_NULL,
                    IdentityColumn = _IDENTITY_COLUMN == "" ? null : _IDENTITY_COLUMN,
                    EvaluationEdition = _EVALUATION_EDITION == "" ? null : _EVALUATION_EDITION,
                    UnusableBefore = _UNUSABLE_BEFORE == "" ? null : _UNUSABLE_BEFORE,
                    UnusableBeginning = _UNUSABLE_BEGINNING == "" ? null : _UNUSABLE_BEGINNING,
                    Remarks = _REMARK == "" ? null : _REMARK,
                    CodePage = _CODE_PAGE == "" ? null : _CODE_PAGE,
                    DbcsCodePg = _DBCS_CODE_PG == "" ? null : _DBCS_CODE_PG,
                    Scale = _SCALE == "" ? null : _SCALE,
                    ColCard = _COLUMN_CARD == "" ? null : _COLUMN_CARD,
                    High2Key = _HIGH2KEY == "" ? null : _HIGH2KEY,
                    Low2Key = _LOW2KEY == "" ? null : _LOW2KEY,
                    KeySeq = _KEY_SEQ == "" ? null : _KEY_SEQ,
                    TypeName = _TYPE_NAME == "" ? null : _TYPE_NAME,
                    TypeSchema = _TYPE_SCHEMA == "" ? null : _TYPE_SCHEMA,
                    LongLength = _LONG_LENGTH == "" ? null : _LONG_LENGTH,
                    Logged = _LOGGED == "" ? null : _LOGGED,
                    Compact = _COMPACT == "" ? null : _COMPACT,
                    NQuantiles = _NQUANTILES == "" ? null : _NQUANTILES,
                    NMostFreq = _N_MOST_FREQ == "" ? null : _N_MOST_FREQ,
                    CompositeCodePage = _COMPOSITE_CODE_PAGE == "" ? null : _COMPOSITE_CODE_PAGE,
                    PartKeySeq = _PART_KEY_SEQ == "" ? null : _PART_KEY_SEQ,
                    SourceTabSchema = _SOURCE_TABLE_SCHEMA == "" ? null : _SOURCE_TABLE_SCHEMA,
                    SourceTabName = _SOURCE_TABLE_NAME == "" ? null : _SOURCE_TABLE_NAME,
                    Hidden = _HIDDEN == "" ? null : _HIDDEN,
                    Generated = _GENERATED == "" ? null : _GENERATED,
                    InlineLength = _INLINE_LENGTH == "" ? null : _INLINE_LENGTH,
                    AvgColLenChar = _AVG_COL_LEN_CHAR == "" ? null : _AVG_COL_LEN_CHAR,
                    SubCount = _SUB_COUNT == "" ? null : _SUB_COUNT,
                    SubDelimLength = _SUB_DELIM_LENGTH == "" ? null : _SUB_DELIM_LENGTH,
                    Identity = _IDENTITY == "" ? null : _IDENTITY,
                    Compress = _COMPRESS == "" ? null : _COMPRESS,
                    AvgDistinctPerPage = _AVG_DISTINCT_PER_PAGE == "" ? null : _AVG_DISTINCT_PER_PAGE,
                    PageVarianceRatio = _PAGE_VARIANCE_RATIO == "" ? null : _PAGE_VARIANCE_RATIO,
                    ImplicitValue = _IMPLICIT_VALUE == "" ? null : _IMPLICIT_VALUE,
                    SecLabelId = _SEC_LABEL_ID == "" ? null : _SEC_LABEL_ID,
                    CollationId = _COLLATION_ID == "" ? null : _COLLATION_ID,
                    PctInlined = _PCT_INLINED == "" ? null : _PCT_INLINED,
                    PctEncoded = _PCT_ENCODED == "" ? null : _PCT_ENCODED,
                    AvgEncodedColLen = _AVG_ENCODED_COLLEN == "" ? null : _AVG_ENCODED_COLLEN,
                    ConstaintName = _CONSTRAINT_NAME == "" ? null : _CONSTRAINT_NAME,
                    ConstraintType = _CONSTRAINT_TYPE == "" ? null : _CONSTRAINT_TYPE,
                    IsSelected = _IsSelected == "" ? null : _IsSelected,
                    DataLength = _DATA_LENGTH == "" ? null : _DATA_LENGTH,
            };

                // The return value of Insert replaces _detail, so the caller receives the instance
                // the repository handed back. Nothing is saved until Save and Commit run on this
                // unit of work.
                _detail = this._unitOfWork.GetRepository<ETL_schematableentitydetail>().Insert(_detail);
            }

            // A column with no table catalog is inserted here when it has a constraint name, so
            // no column is inserted twice.
            else if (_COLUMN_NAME != "" && _CONSTRAINT_NAME != "")
            {
                // This is the same field mapping as the block above, with "" turned into null.
                // Only the order of the last two fields differs, and that has no effect.
                _detail = new ETL_schematableentitydetail
                {
                    TableCatalog = _TABLE_CATALOG == "" ? null : _TABLE_CATALOG,
                    ColumnName = _COLUMN_NAME == "" ? null : _COLUMN_NAME,
                    OrdinalPosition = _ORDINAL_POSITION == "" ? null : _ORDINAL_POSITION,
                    ColumnDefault = _COLUMN_DEFAULT == "" ? null : _COLUMN_DEFAULT,
                    IsNullable = _IS_NULLABLE == "" ? null : _IS_NULLABLE,
                    DataType = _DATA_TYPE == "" ? null : _DATA_TYPE,
                    CharacterMaximumLength = _CHARACTER_MAXIMUM_LENGTH == "" ? null : _CHARACTER_MAXIMUM_LENGTH,
                    CharacterOctetLength = _CHARACTER_OCTET_LENGTH == "" ? null : _CHARACTER_OCTET_LENGTH,
                    NumericPrecision = _NUMERIC_PRECISION == "" ? null : _NUMERIC_PRECISION,
                    NumericPrecisionRadix = _NUMERIC_PRECISION_RADIX == "" ? null : _NUMERIC_PRECISION_RADIX,
                    NumericScale = _NUMERIC_SCALE == "" ? null : _NUMERIC_SCALE,
                    DatetimePrecision = _DATETIME_PRECISION == "" ? null : _DATETIME_PRECISION,
                    CharacterSetCatalog = _CHARACTER_SET_CATALOG == "" ? null : _CHARACTER_SET_CATALOG,
                    CharacterSetName = _CHARACTER_SET_NAME == "" ? null : _CHARACTER_SET_NAME,
                    CollationSchema = _COLLATION_SCHEMA == "" ? null : _COLLATION_SCHEMA,
                    CollationName = _COLLATION_NAME == "" ? null : _COLLATION_NAME,
                    DomainCatalog = _DOMAIN_CATALOG == "" ? null : _DOMAIN_CATALOG,
                    DomainSchema = _DOMAIN_SCHEMA == "" ? null : _DOMAIN_SCHEMA,
                    DomainName = _DOMAIN_NAME == "" ? null : _DOMAIN_NAME,
                    ColumnType = _COLUMN_TYPE == "" ? null : _COLUMN_TYPE,
                    Extra = _EXTRA == "" ? null : _EXTRA,
                    Privileges = _PRIVILEGES == "" ? null : _PRIVILEGES,
                    ColumnComment = _COLUMN_COMMENT == "" ? null : _COLUMN_COMMENT,
                    GenerationExpression = _GENERATION_EXPRESSION == "" ? null : _GENERATION_EXPRESSION,
                    IntervalType = _INTERVAL_TYPE == "" ? null : _INTERVAL_TYPE,
                    IntervalPrecision = _INTERVAL_PRECISION == "" ? null : _INTERVAL_PRECISION,
                    UdtCatalog = _UDT_CATALOG == "" ? null : _UDT_CATALOG,
                    UdtSchema = _UDT_SCHEMA == "" ? null : _UDT_SCHEMA,
                    UdtName = _UDT_NAME == "" ? null : _UDT_NAME,
                    ScopeCatalog = _SCOPE_CATALOG == "" ? null : _SCOPE_CATALOG,
                    ScopeSchema = _SCOPE_SCHEMA == "" ? null : _SCOPE_SCHEMA,
                    ScopeName = _SCOPE_NAME == "" ? null : _SCOPE_NAME,
                    MaximumCardinality = _MAXIMUM_CARDINALITY == "" ? null : _MAXIMUM_CARDINALITY,
                    DtdIdentifier = _DTD_IDENTIFIER == "" ? null : _DTD_IDENTIFIER,
                    IsSelfReferencing = _IS_SELF_REFERENCING == "" ? null : _IS_SELF_REFERENCING,
                    IsIdentity = _IS_IDENTITY == "" ? null : _IS_IDENTITY,
                    IdentityGeneration = _IDENTITY_GENERATION == "" ? null : _IDENTITY_GENERATION,
                    IdentityIncrement = _IDENTITY_INCREMENT == "" ? null : _IDENTITY_INCREMENT,
                    IdentityMaximum = _IDENTITY_MAXIMUM == "" ? null : _IDENTITY_MAXIMUM,
                    IdentityMinimum = _IDENTITY_MINIMUM == "" ? null : _IDENTITY_MINIMUM,
                    IdentityCycle = _IDENTITY_CYCLE == "" ? null : _IDENTITY_CYCLE,
                    IsGenerated = _IS_GENERATED == "" ? null : _IS_GENERATED,
                    DataTypeMod = _DATA_TYPE_MOD == "" ? null : _DATA_TYPE_MOD,
                    DataTypeOwner = _DATA_TYPE_OWNER == "" ? null : _DATA_TYPE_OWNER,
                    DataPrecision = _DATA_PRECISION == "" ? null : _DATA_PRECISION,
                    DataScale = _DATA_SCALE == "" ? null : _DATA_SCALE,
                    ColumnId = _COLUMN_ID == "" ? null : _COLUMN_ID,
                    DefaultLength = _DEFAULT_LENGTH == "" ? null : _DEFAULT_LENGTH,
                    DataDefault = _DATA_DEFAULT == "" ? null : _DATA_DEFAULT,
                    NumDistinct = _NUM_DISTINCT == "" ? null : _NUM_DISTINCT,
                    LowValue = _LOW_VALUE == "" ? null : _LOW_VALUE,
                    HighValue = _HIGH_VALUE == "" ? null : _HIGH_VALUE,
                    Density = _DENSITY == "" ? null : _DENSITY,
                    NumNulls = _NUM_NULLS == "" ? null : _NUM_NULLS,
                    NumBuckets = _NUM_BUCKETS == "" ? null : _NUM_BUCKETS,
                    SampleSize = _SAMPLE_SIZE == "" ? null : _SAMPLE_SIZE,
                    CharColDeclLength = _CHAR_COL_DECL_LENGTH == "" ? null : _CHAR_COL_DECL_LENGTH,
                    GlobalStats = _GLOBAL_STATS == "" ? null : _GLOBAL_STATS,
                    UserStats = _USER_STATS == "" ? null : _USER_STATS,
                    AvgColLen = _AVG_COL_LEN == "" ? null : _AVG_COL_LEN,
                    CharLength = _CHAR_LENGTH == "" ? null : _CHAR_LENGTH,
                    CharUsed = _CHAR_USED == "" ? null : _CHAR_USED,
                    V80FmtImage = _V80_FMT_IMAGE == "" ? null : _V80_FMT_IMAGE,
                    DataUpgraded = _DATA_UPGRADED == "" ? null : _DATA_UPGRADED,
                    Histogram = _HISTOGRAM == "" ? null : _HISTOGRAM,
                    DefaultOnNull = _DEFAULT_ON_NULL == "" ? null : _DEFAULT_ON_NULL,
                    IdentityColumn = _IDENTITY_COLUMN == "" ? null : _IDENTITY_COLUMN,
                    EvaluationEdition = _EVALUATION_EDITION == "" ? null : _EVALUATION_EDITION,
                    UnusableBefore = _UNUSABLE_BEFORE == "" ? null : _UNUSABLE_BEFORE,
                    UnusableBeginning = _UNUSABLE_BEGINNING == "" ? null : _UNUSABLE_BEGINNING,
                    Remarks = _REMARK == "" ? null : _REMARK,
                    CodePage = _CODE_PAGE == "" ? null : _CODE_PAGE,
                    DbcsCodePg = _DBCS_CODE_PG == "" ? null : _DBCS_CODE_PG,
                    Scale = _SCALE == "" ? null : _SCALE,
                    ColCard = _COLUMN_CARD == "" ? null : _COLUMN_CARD,
                    High2Key = _HIGH2KEY == "" ? null : _HIGH2KEY,
                    Low2Key = _LOW2KEY == "" ? null : _LOW2KEY,
                    KeySeq = _KEY_SEQ == "" ? null : _KEY_SEQ,
                    TypeName = _TYPE_NAME == "" ? null : _TYPE_NAME,
                    TypeSchema = _TYPE_SCHEMA == "" ? null : _TYPE_SCHEMA,
                    LongLength = _LONG_LENGTH == "" ? null : _LONG_LENGTH,
                    Logged = _LOGGED == "" ? null : _LOGGED,
                    Compact = _COMPACT == "" ? null : _COMPACT,
                    NQuantiles = _NQUANTILES == "" ? null : _NQUANTILES,
                    NMostFreq = _N_MOST_FREQ == "" ? null : _N_MOST_FREQ,
                    CompositeCodePage = _COMPOSITE_CODE_PAGE == "" ? null : _COMPOSITE_CODE_PAGE,
                    PartKeySeq = _PART_KEY_SEQ == "" ? null : _PART_KEY_SEQ,
                    SourceTabSchema = _SOURCE_TABLE_SCHEMA == "" ? null : _SOURCE_TABLE_SCHEMA,
                    SourceTabName = _SOURCE_TABLE_NAME == "" ? null : _SOURCE_TABLE_NAME,
                    Hidden = _HIDDEN == "" ? null : _HIDDEN,
                    Generated = _GENERATED == "" ? null : _GENERATED,
                    InlineLength = _INLINE_LENGTH == "" ? null : _INLINE_LENGTH,
                    AvgColLenChar = _AVG_COL_LEN_CHAR == "" ? null : _AVG_COL_LEN_CHAR,
                    SubCount = _SUB_COUNT == "" ? null : _SUB_COUNT,
                    SubDelimLength = _SUB_DELIM_LENGTH == "" ? null : _SUB_DELIM_LENGTH,
                    Identity = _IDENTITY == "" ? null : _IDENTITY,
                    Compress = _COMPRESS == "" ? null : _COMPRESS,
                    AvgDistinctPerPage = _AVG_DISTINCT_PER_PAGE == "" ? null : _AVG_DISTINCT_PER_PAGE,
                    PageVarianceRatio = _PAGE_VARIANCE_RATIO == "" ? null : _PAGE_VARIANCE_RATIO,
                    ImplicitValue = _IMPLICIT_VALUE == "" ? null : _IMPLICIT_VALUE,
                    SecLabelId = _SEC_LABEL_ID == "" ? null : _SEC_LABEL_ID,
                    CollationId = _COLLATION_ID == "" ? null : _COLLATION_ID,
                    PctInlined = _PCT_INLINED == "" ? null : _PCT_INLINED,
                    PctEncoded = _PCT_ENCODED == "" ? null : _PCT_ENCODED,
                    AvgEncodedColLen = _AVG_ENCODED_COLLEN == "" ? null : _AVG_ENCODED_COLLEN,
                    ConstaintName = _CONSTRAINT_NAME == "" ? null : _CONSTRAINT_NAME,
                    ConstraintType = _CONSTRAINT_TYPE == "" ? null : _CONSTRAINT_TYPE,
                    DataLength = _DATA_LENGTH == "" ? null : _DATA_LENGTH,
                    IsSelected = _IsSelected == "" ? null : _IsSelected,
            };
                // This is the same queuing step as in the first branch. At most one of the two
                // Insert calls runs per call, because they sit in an if and else-if pair.
                _detail = this._unitOfWork.GetRepository<ETL_schematableentitydetail>().Insert(_detail);
            }

            // This is logged whether or not a row was inserted, so the log alone does not show
            // which branch ran.
            this._logger.Debug("AppDataService.SaveNewSchemaTableEntityDetail method called.");
            // The result is either the inserted entity or the empty one made at the start, and its
            // type does not tell the caller which. An inserted row still needs Save and Commit to
            // be stored.
            return _detail;
        }
    }
}
