/*
 * Builds the grid rows for every validation mapping not marked deleted, then fills in display
 * names for data sources, files or tables, and target tables according to each row's validation
 * type. GetAllValidations loads the mapping rows and sends each one to type-specific helpers that
 * run their own repository queries keyed by the mapping ID. Data and row count validations go
 * through GetDataTable, which in turn calls GetSourceDataSource and GetTargetDataSource. All
 * queries go through the shared _unitOfWork repositories, and each helper logs through _logger.
 */
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions.Entities;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.ETL.Core
{
    public partial class AppDataService : IAppData
    {
        /// <summary>
        /// Returns one element per non-deleted mapping, newest MappingId first, with its name
        /// fields joined into comma-separated strings. Types matching none of the four checked
        /// strings keep those fields unset.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetAllValidations()
        {
            _logger.Debug("AppDataService.GetAllValidationsNew method calling.");

            // ToList runs the query before the loop, so each row's helper queries run separately,
            // one set per mapping.
            var dataList = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().OrderByDescending(u => u.MappingId).Where(u => !u.IsDeleted).Select(a => new AppDataGridInformation
            {
                Id = a.MappingId,
                TestCaseId = a.CaseId,
                TestCaseName = a.CaseName,
                ValidationType = a.ValidationType
            }).ToList();

            dataList.ForEach(data =>
            {
                // The type comparisons are exact and case-sensitive, so a value that differs in
                // spelling or case matches no branch.
                if (data.ValidationType == "Data Validation" || data.ValidationType == "Row Count Validation")
                {
                    // GetDataTable runs its queries once for all three names. Every element it
                    // returns carries the same strings, so Distinct keeps that value once.
                    var dataTable = GetDataTable(data.Id).ToList();
                    // If GetDataTable returns no elements, Distinct yields nothing and the joined
                    // string is empty.
                    data.DataSourcesName = string.Join(",", dataTable.Select(x => x.DataSourcesName).Distinct());
                    data.FileAndTableName = string.Join(",", dataTable.Select(x => x.FileAndTableName).Distinct());
                    data.TargetTable = string.Join(",", dataTable.Select(x => x.TargetTable).Distinct());
                }
                if (data.ValidationType == "File Validation")
                {
                    // Here each matched row adds one name, so repeated names stay in the joined
                    // string.
                    data.DataSourcesName = string.Join(",", GetFileSource(data.Id).Select(x => x.DataSourcesName));
                    // GetFileValidationTable returns an unexecuted query, which runs here when
                    // string.Join enumerates it.
                    data.FileAndTableName = string.Join(",", GetFileValidationTable(data.Id).Select(x => x.FileAndTableName));
                }
                if (data.ValidationType == "Schema Validation")
                {
                    data.DataSourcesName = string.Join(",", GetSchemaSource(data.Id).Select(x => x.DataSourcesName));

                    data.FileAndTableName = string.Join(",", GetSchemaValidationTable(data.Id).Select(x => x.FileAndTableName));
                }
            });
            // The caller receives an array copy of the list built above.
            return dataList.ToArray();
        }

        /// <summary>
        /// Builds the three strings for one mapping and returns one copy of them for each
        /// validation detail row whose SourceDataSourceId matches a data source.
        /// </summary>
        private IEnumerable<AppDataGridInformation> GetDataTable(long mappingId)
        {
            _logger.Debug("AppDataService.GetDataTable method calling.");

            var qu = (_unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));

            var targetTableInformation = string.Empty;
            var soureTableInformation = string.Empty;

            var tableDetails = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Queryable();
            var validationDetails = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();

            // Selects the table detail rows linked through DataValidationId to validation details
            // of this mapping.
            var t3 = from t1 in tableDetails
                     join t2 in validationDetails on t1.DataValidationId equals t2.DataValidationId
                     where t2.MappingId == mappingId
                     select t1;

            // The check skips a name only when the whole accumulated string is exactly that name
            // plus a comma. For source names A, A, B, A the string becomes "A," then stays "A,"
            // then "A,B," then "A,B,A,".
            foreach (var qu2 in t3)
            {
                if (qu2.SourceTableName + "," != soureTableInformation)
                {
                    soureTableInformation = soureTableInformation + qu2.SourceTableName + ",";
                }
            }

            // t3 is a query, so this second loop runs it again; the target string follows the same
            // rule as the source string.
            foreach (var qu2 in t3)
            {
                if (qu2.TargetTableName + "," != targetTableInformation)
                {
                    targetTableInformation = targetTableInformation + qu2.TargetTableName + ",";
                }
            }

            var t4 = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var tArr = GetTargetDataSource(mappingId).ToArray();
            var sArr = GetSourceDataSource(mappingId).ToArray();

            string targetDataSource = string.Empty;
            // Each pass overwrites the value, so only the last target name is kept, and none
            // leaves it empty.
            foreach (var item in tArr)
            {
                targetDataSource = item.DataSourcesName;
            }

            string sourceDataSource = string.Empty;
            foreach (var item in sArr)
            {
                sourceDataSource = item.DataSourcesName;
            }

            // With source "S" and target "T" this gives "S,T"; when both lookups find nothing it
            // is just ",".
            var FinalDataSource = sourceDataSource + "," + targetDataSource;

            // Every element gets the same three strings. The join decides only how many elements
            // there are, and none means an empty result.
            var d1 = qu.Join(t4, a => a.SourceDataSourceId, b => b.SourceId, (a, b) => new AppDataGridInformation() { DataSourcesName = FinalDataSource, FileAndTableName = soureTableInformation, TargetTable = targetTableInformation }).ToList();

            _logger.Debug("AppDataService.GetDataTable method called.");

            return d1;
        }

        /// <summary>
        /// Returns one element per validation detail of the mapping whose TargetDataSourceId
        /// matches a data source's SourceId, carrying that source's name.
        /// </summary>
        private IEnumerable<AppDataGridInformation> GetTargetDataSource(long mappingId)
        {
            _logger.Debug("AppDataService.GetTargetDataSource method calling.");

            IQueryable<ETL_datavalidationdetail> qu = (_unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));
            var d1 = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var d2 = qu.Join(d1, a => a.TargetDataSourceId, b => b.SourceId, (a, b) => new AppDataGridInformation() { DataSourcesName = b.sourceName }).ToList();

            _logger.Debug("AppDataService.GetTargetDataSource method called.");

            return d2;
        }

        /// <summary>
        /// Matches the validation details of the mapping to data sources by SourceDataSourceId and
        /// returns one name for each match.
        /// </summary>
        private IEnumerable<AppDataGridInformation> GetSourceDataSource(long mappingId)
        {
            _logger.Debug("AppDataService.GetSourceDataSource method calling.");

            IQueryable<ETL_datavalidationdetail> qu = (_unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));
            var d1 = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var d2 = qu.Join(d1, a => a.SourceDataSourceId, b => b.SourceId, (a, b) => new AppDataGridInformation() { DataSourcesName = b.sourceName }).ToList();

            _logger.Debug("AppDataService.GetSourceDataSource method called.");

            return d2;
        }

        /// <summary>
        /// Matches file validation details of the mapping to data sources by DataSourceId and
        /// returns one name per match.
        /// </summary>
        private IEnumerable<AppDataGridInformation> GetFileSource(long mappingId)
        {
            _logger.Debug("AppDataService.GetFileSource method calling.");

            IQueryable<ETL_filevalidationdetail> qu = (_unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));
            var d1 = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var d2 = qu.Join(d1, a => a.DataSourceId, b => b.SourceId, (a, b) => new AppDataGridInformation() { DataSourcesName = b.sourceName }).ToList();

            _logger.Debug("AppDataService.GetFileSource method called.");

            return d2;
        }

        private IEnumerable<AppDataGridInformation> GetFileValidationTable(long mappingId)
        {
            _logger.Debug("AppDataService.GetFileTable method calling.");

            IQueryable<ETL_filevalidationdetail> qu = (_unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));
            IQueryable<ETL_filetabledetail> qu2 = (_unitOfWork.GetRepository<ETL_filetabledetail>().Queryable().Where(x => x.IsDeleted == false));
            // Only table rows not marked deleted take part. Each match gives one element holding
            // the table name. Unlike the other helpers this query is not materialized, so it runs
            // when the caller enumerates it.
            var d1 = qu.Join(qu2, a => a.FileValidationId, b => b.FileValidationId, (a, b) => new AppDataGridInformation() { FileAndTableName = b.TableName });

            _logger.Debug("AppDataService.GetFileTable method called.");

            return d1;
        }

        /// <summary>
        /// Matches schema validation details of the mapping to data sources by DataSourceId and
        /// returns one data source name per match.
        /// </summary>
        private IEnumerable<AppDataGridInformation> GetSchemaSource(long mappingId)
        {
            _logger.Debug("AppDataService.GetFileSource method calling.");

            IQueryable<ETL_schemavalidationdetail> qu = (_unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable().Where(x => x.MappingId == mappingId));
            var d1 = _unitOfWork.GetRepository<ETL_datasource>().Queryable();
            var d2 = qu.Join(d1, a => a.DataSourceId, b => b.SourceId, (a, b) => new AppDataGridInformation() { DataSourcesName = b.sourceName }).ToList();

            _logger.Debug("AppDataService.GetFileSource method called.");

            return d2;
        }
    }
}
