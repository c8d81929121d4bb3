/*
 * Reads the file and schema test-case data of a mapping for grid and paste views, and soft-deletes
 * mappings. Every method gets its repositories from the shared _unitOfWork and writes a debug log
 * line on entry and on exit. Each read filters its tables as IQueryable, joins them on MappingId
 * and the child keys, and projects into AppDataGridInformation or ValidationInformation. Several
 * reads then fill in display names through GetSourceNameById and GetConnectionNameData, with one
 * lookup per entry. The two paste readers chain three joins, so one call returns every row a
 * copied case needs. DeleteMapping is the only writer: it marks rows and then calls Save and
 * Commit once for the whole batch.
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
    public partial class AppDataService: IAppData
    {
        #region Private Methods
        /// <summary>
        /// Lists the names of the live schema tables captured for a mapping, one entry per matching
        /// validation, detail and table row.
        /// </summary>
        IEnumerable<AppDataGridInformation> GetSchemaValidationTable(long mappingId)
        {
            _logger.Debug("AppDataService.GetFileTable method calling.");
            var query1 = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable().Where(x=>x.MappingId==mappingId);
            var query2 = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable();
            var query3 = _unitOfWork.GetRepository<ETL_schematable>().Queryable().Where(x=>x.IsDeleted==false);
            // Chains validation detail to schema detail on SchemaValidationId, then to schema
            // table on SchemaDetailsId, and keeps only TableName. With two detail rows of one
            // validation, each holding three live tables, the result is six names.
            var querry = query1.Join(query2,
                a => a.SchemaValidationId, b => b.SchemaValidationId, (a, b) => new { a, b }).Join(query3,
                c=>c.b.SchemaDetailsId,c=>c.SchemaDetailsId, (c,d)=>new AppDataGridInformation{FileAndTableName=d.TableName});
            _logger.Debug("AppDataService.GetFileTable method called.");
            // The result is returned unmaterialized, so the database runs the query when the
            // caller enumerates it. That happens after the closing log line.
            return querry;
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// This will delete Mapping from the file and mapping section.
        /// </summary>
        public AppData DeleteMapping(List<long> mappingId)
        {
            // A single result describes the whole batch. MappingId ends up holding the last id
            // that was actually marked.
            AppData AppData = new AppData();
            _logger.Debug("AppDataService.DeleteMapping method calling.");
            mappingId.ForEach((id) =>
            {
                // FirstOrDefault marks only the first mapping-file row for each id; if none
                // exists, that id is skipped.
                var data = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable().FirstOrDefault(x => x.MappingId == id);
                if (data == null)
                {
                    return;
                }
                AppData.MappingId = data.MappingId;
                // This is a soft delete: the row stays, and every reader below that checks
                // IsDeleted stops returning it.
                data.IsDeleted =true;
                _unitOfWork.GetRepository<ETL_mappingfiledetail>().Update(data);
                // IsValid is set only inside this branch, so it reports whether at least one id
                // found a row.
                AppData.IsValid = true;
            });
            // Save and Commit run once, after the loop, so all marks are persisted together. An
            // empty id list still reaches this point with nothing marked.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("AppDataService.DeleteMapping method called.");
            return AppData;
        }

        #endregion
        /// <summary>
        /// GetFileValidationdetail details.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetFileValidationdetail(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetFileValidationdetail method calling.");
            // Only live mapping rows take part. The file validation rows on the next query carry
            // no IsDeleted filter.
            IQueryable<ETL_mappingfiledetail> querry1 = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable()
                .Where(u => u.MappingId == validationDetailId && !u.IsDeleted);

            IQueryable<ETL_filevalidationdetail> querry2 = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable()
                .Where(u => u.MappingId == validationDetailId);

            // The join on MappingId pairs every live mapping row with every file validation row of
            // that mapping. One mapping row and three validations give three entries, each with Id
            // set to the mapping id.
            List<AppDataGridInformation> filevalidationlist =
            querry1.Join(
                    querry2,
                    c => c.MappingId,
                    p => p.MappingId,
                    (c, p) => new AppDataGridInformation
                    {
                        Id = c.MappingId,
                        ProjectId = c.ProjectId,
                        TestCaseName = c.CaseName,
                        TestCaseId = c.CaseId,
                        ValidationType = c.ValidationType,
                        FileValidationId=p.FileValidationId,
                        DataSource=p.DataSourceId,
                        ConnectionId=p.ConnectionId
                    })
                    .ToList();
            // Names are filled in on the materialized list, outside the database query.
            // GetConnectionNameData issues its own query for each entry.
            filevalidationlist.ForEach(x =>
            {
                x.DataSourcesName=GetSourceNameById(x.DataSource);
                x.ConnectionName=GetConnectionNameData(x.ConnectionId);
            });
            _logger.Debug("AppDataService.GetFileValidationdetail method called.");
            return filevalidationlist;
        }

        /// <summary>
        /// GetFiledetailForPaste: everything a copy of the file test case needs in one list, one
        /// entry per live file of each live table of the mapping, carrying the source, connection,
        /// table and path. Case id and name are left out: the copy gets its own.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetFiledetailForPaste(int mappingId)
        {
            _logger.Debug("AppDataService.GetFiledetailForPaste method calling.");
            IQueryable<ETL_mappingfiledetail> querry1 = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable()
                .Where(u => u.MappingId == mappingId && !u.IsDeleted);
            IQueryable<ETL_filevalidationdetail> querry2 = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable()
                .Where(u => u.MappingId == mappingId);
            // Tables and file paths are limited to live rows. A table with no live paths therefore
            // drops out of the inner join below.
            IQueryable<ETL_filetabledetail> querry3 = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable().Where(u => !u.IsDeleted);
            IQueryable<ETL_filepathdetail> querry4 = _unitOfWork.GetRepository<ETL_filepathdetail>().Queryable().Where(u => !u.IsDeleted);

            // One validation with two live tables, holding three and two live files, yields five
            // entries. Id and MappingId both carry the mapping id.
            List<AppDataGridInformation> filevalidationlist =
                querry1.Join(querry2, c => c.MappingId, p => p.MappingId, (c, p) => new { c, p })
                    .Join(querry3, a => a.p.FileValidationId, t => t.FileValidationId, (a, t) => new { a.c, a.p, t })
                    .Join(querry4, b => b.t.FileTableDetailsId, f => f.FileTableDetailsId, (b, f) => new AppDataGridInformation
                    {
                        Id = b.c.MappingId,
                        MappingId = b.c.MappingId,
                        ProjectId = b.c.ProjectId,
                        ValidationType = b.c.ValidationType,
                        FileValidationId = b.p.FileValidationId,
                        DataSource = b.p.DataSourceId,
                        ConnectionId = b.p.ConnectionId,
                        fileTableDetailsId = b.t.FileTableDetailsId,
                        TableName = b.t.TableName,
                        Path = f.Path,
                        FileName = f.FileName
                    })
                    .ToList();
            filevalidationlist.ForEach(x =>
            {
                x.DataSourcesName = GetSourceNameById(x.DataSource);
                x.ConnectionName = GetConnectionNameData(x.ConnectionId);
            });
            _logger.Debug("AppDataService.GetFiledetailForPaste method called.");
            return filevalidationlist;
        }

        /// <summary>
        /// GetConnectionNameData
        /// </summary>
        public string GetConnectionNameData(string connectionId)
        {
            _logger.Debug("AppDataService.GetConnectionNameData method calling.");
            // The stored ConnectionId is converted to text before the comparison with the string
            // argument. FirstOrDefault returns null when no connection matches.
            var ConnectionName = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(u => u.ConnectionId.ToString() == connectionId).Select(y => y.ConnectionName).FirstOrDefault();
            _logger.Debug("AppDataService.GetCGetConnectionNameDataonnectionNameById method called.");
            return ConnectionName;
        }

        /// <summary>
        /// GetValidationData.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetValidationData(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetValidationData method calling.");
            // The filter is on MappingId alone, so rows marked IsDeleted are returned too.
            IQueryable<ETL_mappingfiledetail> querry1 = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable()
               .Where(u => u.MappingId == validationDetailId);

            List<AppDataGridInformation> inboundScorecards =
                    querry1
                    .Select(c => new AppDataGridInformation
                    {
                        Id = c.MappingId,
                        ProjectId = c.ProjectId,
                        TestCaseName = c.CaseName,
                        TestCaseId = c.CaseId,
                        ValidationType = c.ValidationType,
                    })
                    .ToList();
            _logger.Debug("AppDataService.GetValidationData method called.");
            return inboundScorecards;
        }

        /// <summary>
        /// GetFileTableDetails
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetFileTableDetails(int filePathDetailsId)
        {
            _logger.Debug("AppDataService.GetFileTableDetails method calling.");
            // Tables are matched on FileValidationId, using the value passed as filePathDetailsId.
            var querry = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable().Where(u => u.FileValidationId == filePathDetailsId && !u.IsDeleted);
            // The rows are loaded first and then sorted in memory by the date part of CreatedDate,
            // newest day first. Tables created on the same day keep the order in which the
            // database returned them.
            var outboundScorecards = querry.ToList()
                .OrderByDescending(x => x.CreatedDate.Date)
                .Select(u => new AppDataGridInformation
                {
                    Id = u.FileTableDetailsId,
                    TableName = u.TableName,
                })
                .ToList();
            _logger.Debug("AppDataService.GetFileTableDetails method called.");
            return outboundScorecards;
        }
        /// <summary>
        /// GetPathDetail
        /// </summary>
        public IEnumerable<ValidationInformation> GetPathDetail(int fileTableDetailsId)
        {
            _logger.Debug("AppDataService.GetPathDetail method calling.");
            IQueryable<ETL_filepathdetail> querry1 = _unitOfWork.GetRepository<ETL_filepathdetail>().Queryable().Where(u => u.FileTableDetailsId == fileTableDetailsId && !u.IsDeleted);

            // Both sides are limited to the same live table, so a deleted table gives an empty
            // list even when its paths are still live.
            IQueryable<ETL_filetabledetail> querry2 = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable().Where(u => u.FileTableDetailsId == fileTableDetailsId && !u.IsDeleted);
            // Each live path of the table becomes one entry and gets the table's name through the
            // join.
            List<ValidationInformation> filevalidationlist =
                querry1.Join(querry2,
                    u => u.FileTableDetailsId,
                    s => s.FileTableDetailsId,
                    (u, s) => new ValidationInformation
                    {
                        FilePathDetailsId = u.FilePathDetailsId,
                        FileTableDetailsId = u.FileTableDetailsId,
                        path = u.Path,
                        FileName = u.FileName,
                        TableName = s.TableName,
                    }).ToList();

            _logger.Debug("AppDataService.GetPathDetail method called.");
            return filevalidationlist;
        }
        /// <summary>
        /// GetSchemaValidationdetail details.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetSchemaValidationdetail(int validationDetailId)
        {
            _logger.Debug("AppDataService.GetSchemaValidationdetail method calling.");
            IQueryable<ETL_mappingfiledetail> querry1 = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable()
                .Where(u => u.MappingId == validationDetailId);

            IQueryable<ETL_schemavalidationdetail> querry2 = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable()
                .Where(u => u.MappingId == validationDetailId);

            // Unlike the file variant, Id here is the SchemaValidationId, and the mapping id goes
            // to MappingId. Mapping rows are not filtered on IsDeleted.
            List<AppDataGridInformation> filevalidationlist =
            querry1.Join(
                    querry2,
                    c => c.MappingId,
                    p => p.MappingId,
                    (c, p) => new AppDataGridInformation
                    {
                        MappingId = c.MappingId,
                        ProjectId = c.ProjectId,
                        TestCaseName = c.CaseName,
                        TestCaseId = c.CaseId,
                        ValidationType = c.ValidationType,
                        Id = p.SchemaValidationId,
                        DataSource=p.DataSourceId
                    })
                    .ToList();
            // Only the data source name is looked up. ConnectionName stays unset in this result.
            filevalidationlist.ForEach(x =>
            {
                x.DataSourcesName=GetSourceNameById(x.DataSource);
            });
            _logger.Debug("AppDataService.GetSchemaValidationdetail method called.");
            return filevalidationlist;
        }

        /// <summary>
        /// GetSchemadetailForPaste: everything a copy of the schema test case needs in one list,
        /// one entry per live captured entity of the mapping, carrying the source, connection and
        /// entity (ForeignId is its SchemaEntityId). Case id and name are left out: the copy gets
        /// its own.
        /// </summary>
        public IEnumerable<AppDataGridInformation> GetSchemadetailForPaste(int mappingId)
        {
            _logger.Debug("AppDataService.GetSchemadetailForPaste method calling.");
            IQueryable<ETL_mappingfiledetail> querry1 = _unitOfWork.GetRepository<ETL_mappingfiledetail>().Queryable()
                .Where(u => u.MappingId == mappingId && !u.IsDeleted);
            IQueryable<ETL_schemavalidationdetail> querry2 = _unitOfWork.GetRepository<ETL_schemavalidationdetail>().Queryable()
                .Where(u => u.MappingId == mappingId);
            // Schema detail rows are taken without an IsDeleted filter. Only the entities at the
            // end of the chain are limited to live rows.
            IQueryable<ETL_schemadetail> querry3 = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable();
            IQueryable<ETL_schemaentity> querry4 = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable().Where(u => !u.IsDeleted);

            // ConnectionId comes from the schema detail row, not the validation row. A validation
            // whose detail holds four live entities yields four entries, all sharing the same Id
            // and connection.
            List<AppDataGridInformation> schemavalidationlist =
                querry1.Join(querry2, c => c.MappingId, p => p.MappingId, (c, p) => new { c, p })
                    .Join(querry3, a => a.p.SchemaValidationId, d => d.SchemaValidationId, (a, d) => new { a.c, a.p, d })
                    .Join(querry4, b => b.d.SchemaDetailsId, e => e.SchemaDetailsId, (b, e) => new AppDataGridInformation
                    {
                        MappingId = b.c.MappingId,
                        ProjectId = b.c.ProjectId,
                        ValidationType = b.c.ValidationType,
                        Id = b.p.SchemaValidationId,
                        DataSource = b.p.DataSourceId,
                        ConnectionId = b.d.ConnectionId,
                        ForeignId = e.SchemaEntityId,
                        EntityType = e.EntityType,
                        EntityName = e.EntityName
                    })
                    .ToList();
            schemavalidationlist.ForEach(x =>
            {
                x.DataSourcesName = GetSourceNameById(x.DataSource);
                x.ConnectionName = GetConnectionNameData(x.ConnectionId);
            });
            _logger.Debug("AppDataService.GetSchemadetailForPaste method called.");
            return schemavalidationlist;
        }
    }
}
