using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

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
            // Column details carry no mapping id, so they are reached through the validation
            // detail that shares their DataValidationId.
            var columnDetails = _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Queryable();
            var validationDetails = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();
            var query = from t1 in columnDetails
                        join t2 in validationDetails on t1.DataValidationId equals t2.DataValidationId
                        where t2.MappingId == mappingId
                        select t1;
            // Each matching column detail is deleted one by one through the unit of work. When the
            // mapping has no validation details, the join is empty and nothing is removed.
            foreach (var item in query)
            {
                _unitOfWork.GetRepository<ETL_datavalidationcolumndetail>().Delete(item);
            }

            _logger.Debug("AppDataService.DeleteDataValidationColumnDetail method called.");
            // Always returns true. An empty match still counts as done, so callers cannot use the
            // result to tell whether anything was removed.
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
            // Rules are matched the same way as column details. The validation detail rows
            // themselves are left alone, since the join needs them to find the rules.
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

        public IEnumerable<DataBaseEvent> GetDataBaseEvent(string dbName)
        {
            _logger.Debug("SourceService.GetAllDataBaseType method calling.");

            // Only the search name is trimmed, so stored names must match exactly. A null dbName
            // throws on Trim. Values come back lower-cased, while labels keep their stored case.
            var query = _unitOfWork.GetRepository<ETL_DatabaseEvent>().Queryable().Where(x => x.DataBaseName.Equals(dbName.Trim()))
                .Select(x => new DataBaseEvent()
                {
                    label = x.label,
                    value = x.value.ToLower()
                });

            _logger.Debug("SourceService.GetAllDataBaseType method called.");
            return query.ToList();
        }
    }
}
