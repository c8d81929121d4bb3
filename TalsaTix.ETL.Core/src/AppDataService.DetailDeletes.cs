/*
 * Removes, one kind of table at a time, the rows that hang off a mapping, and also reads the
 * events stored for a named database. Each private delete method builds a query that reaches its
 * rows through joins up to a parent row carrying the MappingId. It then passes every matched row
 * to the unit of work's repository Delete and returns true. The schema entity detail deletes share
 * one generic method, with thirteen one-line wrappers that each supply an entity type and its link
 * to the schema entity. Rows are found only through parent rows that still carry the MappingId, so
 * these methods belong before the parents are removed.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Delete the validation column details that belong to a mapping
        /// </summary>
        /// <param name="mappingId"></param>
        /// <returns></returns>
        private bool DeleteDataValidationColumnDetail(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteDataValidationColumnDetail method calling.");
            var columnDetails = _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Queryable();
            var validationDetails = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();
            // A column detail is selected only when its DataValidationId matches a validation
            // detail whose MappingId is mappingId. For example, if mapping 5 owns validations 3
            // and 4, every column detail with DataValidationId 3 or 4 is selected.
            var query = from t1 in columnDetails
                        join t2 in validationDetails on t1.DataValidationId equals t2.DataValidationId
                        where t2.MappingId == mappingId
                        select t1;
            // The query is run when this loop enumerates it, and each matched row is handed to the
            // repository's Delete. With no matches nothing is deleted and the method still returns
            // true.
            foreach (var item in query)
            {
                _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Delete(item);
            }

            _logger.Debug("AppDataService.DeleteDataValidationColumnDetail method called.");
            // Every path that gets here returns true; there is no try block, so a failure inside
            // the loop reaches the caller as an exception rather than as false.
            return true;
        }

        /// <summary>
        /// Delete the validation rules that belong to a mapping
        /// </summary>
        /// <param name="mappingId"></param>
        /// <returns></returns>
        private bool DeleteDataValidationRuleDetail(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteDataValidationRuleDetail method calling.");
            var ruleDetails = _unitOfWork.GetRepository<ETL_datavalidationrule>().Queryable();
            var validationDetails = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();
            // Rules are matched the same way as column details, through the validation detail's
            // DataValidationId and its MappingId.
            var query = from t1 in ruleDetails
                        join t2 in validationDetails on t1.DataValidationId equals t2.DataValidationId
                        where t2.MappingId == mappingId
                        select t1;
            foreach (var item in query)
            {
                _unitOfWork.GetRepository<ETL_datavalidationrule>().Delete(item);
            }

            _logger.Debug("AppDataService.DeleteDataValidationRuleDetail method called.");
            return true;
        }

        /// <summary>
        /// Delete the file path details that belong to a mapping
        /// </summary>
        /// <param name="mappingId"></param>
        /// <returns></returns>
        private bool DeleteFilePathDetails(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteFilePathDetails method calling.");
            // Paths are reached through their file table and its file validation, so this must
            // run before DeleteFileTableDetails and DeleteFileValidationDetails.
            var pathDetails = _unitOfWork.GetRepository<ETL_filepathdetail>().Queryable();
            var tableDetails = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable();
            var validationDetails = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable();
            // The two joins walk from path to file table to file validation. A path is matched
            // only when its file table's FileValidationId points at a validation whose MappingId
            // is mappingId. For example, a path on table 8, whose validation 2 has MappingId 5, is
            // deleted for mapping 5. ToList runs the whole query before the first Delete call.
            var query = (from t1 in pathDetails
                         join t2 in tableDetails on t1.FileTableDetailsId equals t2.FileTableDetailsId
                         join t3 in validationDetails on t2.FileValidationId equals t3.FileValidationId
                         where t3.MappingId == mappingId
                         select t1).ToList();
            foreach (var item in query)
            {
                _unitOfWork.GetRepository<ETL_filepathdetail>().Delete(item);
            }

            _logger.Debug("AppDataService.DeleteFilePathDetails method called.");
            return true;
        }

        /// <summary>
        /// Each wrapper fixes one detail entity type and selects its SchemaEntityId as the link.
        /// Apart from that type, all thirteen wrappers behave identically.
        /// </summary>
        private bool DeleteSchemaTableDetailForTable(int mappingId) => DeleteSchemaEntityDetails<ETL_schematableentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForTableIndex(int mappingId) => DeleteSchemaEntityDetails<ETL_schematableindexentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForView(int mappingId) => DeleteSchemaEntityDetails<ETL_schemaviewentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForRoutine(int mappingId) => DeleteSchemaEntityDetails<ETL_schemaroutineentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForPrivilege(int mappingId) => DeleteSchemaEntityDetails<Etl_schemapriviledgeentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForDomain(int mappingId) => DeleteSchemaEntityDetails<Etl_schemadomainentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForEvent(int mappingId) => DeleteSchemaEntityDetails<Etl_schemaevententitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForTrigger(int mappingId) => DeleteSchemaEntityDetails<Etl_schematriggerentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForMongodb(int mappingId) => DeleteSchemaEntityDetails<Etl_schemamongodatabaseentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForMongoUser(int mappingId) => DeleteSchemaEntityDetails<Etl_schemamongouserentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForMongoRole(int mappingId) => DeleteSchemaEntityDetails<Etl_schemamongoroleentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForMongoCurrentOps(int mappingId) => DeleteSchemaEntityDetails<Etl_schemamongocurrentopsentitydetail>(mappingId, x => x.SchemaEntityId);
        private bool DeleteSchemaTableDetailForMongoCollection(int mappingId) => DeleteSchemaEntityDetails<Etl_schemamongocollectionentitydetail>(mappingId, x => x.SchemaEntityId);

        /// <summary>
        /// Delete the detail rows of one kind that belong to the schema entities of a mapping
        /// </summary>
        /// <param name="mappingId"></param>
        /// <param name="schemaEntityId">the detail row's link to its schema entity</param>
        /// <returns></returns>
        private bool DeleteSchemaEntityDetails<TDetail>(int mappingId, Expression<Func<TDetail, int>> schemaEntityId) where TDetail : class
        {
            // The type name in the log line tells which wrapper made the call.
            _logger.Debug("AppDataService.DeleteSchemaEntityDetails<" + typeof(TDetail).Name + "> method calling.");
            // The entities are found as in DeleteSchemaTable, through the mapping's schema
            // validation and schema detail, so this must run before DeleteSchemaTable.
            var schemaValidation = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable().Where(x => x.MappingId == mappingId);
            var schemaDetail = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable();
            var schemaEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable();
            // entityIds is not materialized here. It becomes the inner sequence of the Join below,
            // so the chain validation, schema detail, schema entity is composed into the detail
            // query. For example, a mapping whose schema detail holds entities 11 and 12 yields
            // the ids 11 and 12.
            var entityIds = from t1 in schemaValidation
                            join t2 in schemaDetail on t1.SchemaValidationId equals t2.SchemaValidationId
                            join t3 in schemaEntity on t2.SchemaDetailsId equals t3.SchemaDetailsId
                            select t3.SchemaEntityId;
            // schemaEntityId is the outer key and each id is its own inner key, so a detail row is
            // kept when its linked entity id is among entityIds. The result selector drops the id
            // and keeps the row, and ToList loads the rows before any is deleted.
            var details = _unitOfWork.GetRepository<TDetail>().Queryable()
                .Join(entityIds, schemaEntityId, id => id, (detail, id) => detail)
                .ToList();
            foreach (var item in details)
            {
                _unitOfWork.GetRepository<TDetail>().Delete(item);
            }

            _logger.Debug("AppDataService.DeleteSchemaEntityDetails<" + typeof(TDetail).Name + "> method called.");
            return true;
        }

        /// <summary>
        /// Returns the events stored for the database named dbName, trimming white space off dbName
        /// before the comparison, so " sales " matches a stored "sales". Each event's value is
        /// lower-cased, for example "Insert" becomes "insert", while label is copied unchanged.
        /// </summary>
        public IEnumerable<DataBaseEvent> GetDataBaseEvent(string dbName)
        {
            _logger.Debug("SourceService.GetAllDataBaseType method calling.");

            var query = _unitOfWork.GetRepository<ETL_DatabaseEvent>().Queryable().Where(x => x.DataBaseName.Equals(dbName.Trim()))
                .Select(x => new DataBaseEvent()
                {
                    label = x.label,
                    value = x.value.ToLower()
                });

            _logger.Debug("SourceService.GetAllDataBaseType method called.");
            // ToList runs the query before returning, so the caller gets a filled list rather than
            // a deferred query. A name with no stored events gives an empty list.
            return query.ToList();
        }
    }
}
