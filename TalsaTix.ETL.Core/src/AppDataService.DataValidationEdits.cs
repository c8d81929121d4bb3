/*
 * Soft-deletes, reads and upserts data-validation and file-path records through the shared
 * _unitOfWork repositories, and holds private helpers that hard-delete rows linked to a mapping.
 * Each public method first queues its changes on a repository and then calls Save followed by
 * Commit, so the changes are persisted together. The private Delete helpers queue deletions but
 * never call Save or Commit, leaving that to their caller. A lookup that finds nothing returns an
 * AppData carrying the requested Id with IsValid false rather than throwing.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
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
        /// Marks one data-validation detail as deleted by its DataValidationId and reports the
        /// outcome in AppData.
        /// </summary>
        public AppData DeleteDataValidationTableData(int Id)
        {
            _logger.Debug("AppDataService.DeleteDataValidationTableData method calling.");

            // Already soft-deleted rows are not excluded here, so calling this twice with the same
            // Id succeeds both times.
            var record = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable().FirstOrDefault(x => x.DataValidationId == Id);
            if (record == null)
            {
                _logger.Debug("AppDataService.DeleteDataValidationTableData method called.");
                // IsValid false tells the caller the Id matched no record; nothing is written.
                return new AppData() { Id = Id, IsValid = false };
            }

            AppData response = new AppData()
            {
                Id = record.DataValidationId
            };

            // The delete is soft: the row stays in the table and GetDataValidationDetailId skips
            // it because of this flag.
            record.IsDeleted = true;

            _unitOfWork.GetRepository<ETL_datavalidationdetail>().Update(record);
            // Save must come before Commit; every writer in this class uses that order.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            response.IsValid = true;

            _logger.Debug("AppDataService.DeleteDataValidationTableData method called.");
            return response;
        }

        public AppData DeleteDataValidationColumnTableData(int Id)
        {
            _logger.Debug("AppDataService.DeleteDataValidationColumnTableData method calling.");

            // The rule is matched on its own key DataValidationRulesId, not on the parent
            // DataValidationId that UpdateTestDataValidationRule uses.
            var record = _unitOfWork.GetRepository<ETL_datavalidationrule>().Queryable().FirstOrDefault(x => x.DataValidationRulesId == Id);
            if (record == null)
            {
                _logger.Debug("AppDataService.DeleteDataValidationColumnTableData method called.");
                return new AppData() { Id = Id, IsValid = false };
            }

            AppData response = new AppData()
            {
                Id = record.DataValidationRulesId
            };

            record.IsDeleted = true;

            _unitOfWork.GetRepository<ETL_datavalidationrule>().Update(record);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            response.IsValid = true;

            _logger.Debug("AppDataService.DeleteDataValidationColumnTableData method called.");
            return response;
        }

        public IEnumerable<ValidationInformation> GetDataValidationDetailId(int mappingId)
        {
            _logger.Debug("AppDataService.GetDataValidationDetailId method calling.");

            // Only ids of live details are projected. For mappingId 7, details with MappingId 7
            // and IsDeleted false each yield one ValidationInformation.
            var query = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable()
                .Where(x => x.MappingId == mappingId && !x.IsDeleted)
                .Select(c => new ValidationInformation
                {
                    ValidationId = c.DataValidationId
                });

            _logger.Debug("AppDataService.GetDataValidationDetailId method called.");
            // ToList runs the query here, so callers get a filled list, or an empty list when the
            // mapping has no live details.
            return query.ToList();
        }

        public MessageInfo UpdateDataValidationRule(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateDataValidationRule method calling.");

            MessageInfo response = new MessageInfo();
            // The helper only queues an insert or update, and these Save and Commit calls persist
            // it. It always returns true, so IsValid ends up true whenever no exception is thrown.
            var success = UpdateTestDataValidationRule(request);            
            _unitOfWork.Save();
            _unitOfWork.Commit();

            response.IsValid = true;
            _logger.Debug("AppDataService.UpdateDataValidationRule method called.");
            return response;
        }

        private bool UpdateTestDataValidationRule(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateTestDataValidationRule method calling.");

            // request.ModelId is compared with the rule's DataValidationId, so it must carry the
            // parent validation id. Only the first matching rule is changed if several share it.
            var fileRecord = _unitOfWork.GetRepository<ETL_datavalidationrule>()
                                .Queryable().Where(x => x.DataValidationId == request.ModelId)
                                .FirstOrDefault();
            if (fileRecord == null)
            {                
                // With no rule for that id, the request is handed to
                // SaveNewTestDataValidationRule, which makes this method an upsert.
                SaveNewTestDataValidationRule(request);
            }
            else
            {
                // Only ColumnName and ValidationRule are overwritten; every other column keeps its
                // stored value.
                fileRecord.ColumnName = request.columnValidation;
                fileRecord.ValidationRule = request.validationRule;
                _unitOfWork.GetRepository<ETL_datavalidationrule>().Update(fileRecord);
            }

            _logger.Debug("AppDataService.UpdateTestDataValidationRule method called.");
            return true;            
        }

        public MessageInfo UpdateColumnDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateFileValidation method calling.");

            MessageInfo response = new MessageInfo();            
            // UpdateDetail always inserts a new file-path row. Its returned entity is not used
            // here, and the Save and Commit below persist the insert.
            var success = UpdateDetail(request);
            _unitOfWork.Save();
            _unitOfWork.Commit();

            response.IsValid = true;
            _logger.Debug("AppDataService.UpdateFileValidation method called.");
            return response;
        }

        private ETL_filepathdetail UpdateDetail(ValidationInformation request)
        {
            _logger.Debug("AppDataService.UpdateNewTestFileTableDetails method calling.");

            // request.ValidationId becomes FileTableDetailsId, linking the new path row to that
            // id; FilePathDetailsId is not set here.
            var entity = new ETL_filepathdetail
            {                
                FileTableDetailsId = request.ValidationId,
                Path = request.path,
                FileName = request.FileName,
            };

            // The local is replaced with what Insert returns, so the caller receives the
            // repository's entity.
            entity = _unitOfWork.GetRepository<ETL_filepathdetail>().Insert(entity);

            _logger.Debug("AppDataService.UpdateNewTestFileTableDetails method called.");
            return entity;
        }

        public AppData DeleteFileColumnDetails(int Id)
        {
            _logger.Debug("AppDataService.DeleteColumnDetails method calling.");

            // Soft-deleted rows are excluded, so a second delete of the same Id returns IsValid
            // false.
            var record = _unitOfWork.GetRepository<ETL_filepathdetail>()
                .Queryable()
                .FirstOrDefault(x => x.FilePathDetailsId == Id && !x.IsDeleted);

            if (record == null)
            {
                _logger.Debug("AppDataService.DeleteColumnDetails method called.");
                return new AppData() { Id = Id, IsValid = false };
            }

            AppData response = new AppData()
            {
                Id = record.FilePathDetailsId
            };

            record.IsDeleted = true;

            _unitOfWork.GetRepository<ETL_filepathdetail>().Update(record);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            response.IsValid = true;

            _logger.Debug("AppDataService.DeleteColumnDetails method called.");
            return response;
        }

        private bool DeleteFileTableDetails(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteFileTableDetails method calling.");
            var fileTableDetails = _unitOfWork.GetRepository<ETL_filetabledetail>().Queryable();
            var records = _unitOfWork.GetRepository<ETL_filevalidationdetail>().Queryable();
            // File table details have no MappingId of their own, so they are matched to the
            // mapping through the validation detail that shares their FileValidationId.
            var d = (from t1 in fileTableDetails
                          join t2
                              in records
                              on t1.FileValidationId equals t2.FileValidationId
                         where t2.MappingId == mappingId
                         select t1);

            // Each matched row is removed outright rather than flagged, and nothing is saved here.
            foreach(var record in d)
            {
                _unitOfWork.GetRepository<ETL_filetabledetail>().Delete(record);
            }

            _logger.Debug("AppDataService.DeleteFileTableDetails method called.");
            return true;
        }

        private bool DeleteFileValidationDetails(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteFileValidationDetails method calling.");
            // Only the first validation detail for the mapping is removed, even when more exist.
            var record = _unitOfWork.GetRepository<ETL_filevalidationdetail>()
                .Queryable().FirstOrDefault(x => x.MappingId == mappingId);
            _unitOfWork.GetRepository<ETL_filevalidationdetail>().Delete(record);

            _logger.Debug("AppDataService.DeleteFileValidationDetails method called.");
            return true;
        }

        private bool DeleteSchemaTable(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteSchemaTable method calling.");
            var schemaEntity = _unitOfWork.GetRepository<ETL_schemaentity>().Queryable();
            var schemaDetail = _unitOfWork.GetRepository<ETL_schemadetail>().Queryable();
            var schemaValidation = _unitOfWork.GetRepository<ETL_schemavalidationdetail>()
                .Queryable().Where(x => x.MappingId == mappingId);

            // Walks from the mapping's schema validations to schema details by SchemaValidationId,
            // then to schema entities by SchemaDetailsId. Only the entities are deleted; the
            // validation and detail rows stay.
            var se = (from t1 in schemaValidation
                             join t2
                                 in schemaDetail
                                 on t1.SchemaValidationId equals t2.SchemaValidationId
                             join t3
                                 in schemaEntity
                                 on t2.SchemaDetailsId equals t3.SchemaDetailsId                          
                             select t3);

            foreach (var record in se)
            {
                _unitOfWork.GetRepository<ETL_schemaentity>().Delete(record);
            }

            _logger.Debug("AppDataService.DeleteSchemaTable method called.");
            return true;
        }

        private bool DeleteDataValidationDetail(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteDataValidationDetail method calling.");

            var dataValidationDetail = _unitOfWork.GetRepository<ETL_datavalidationdetail>()
                .Queryable().Where(x => x.MappingId == mappingId);
            // This is a hard delete, unlike the soft delete in DeleteDataValidationTableData, and
            // it also removes rows already flagged IsDeleted.
            foreach (var record in dataValidationDetail)
            {
                _unitOfWork.GetRepository<ETL_datavalidationdetail>().Delete(record);
            }

            _logger.Debug("AppDataService.DeleteDataValidationDetail method called.");
            return true;
        }

        private bool DeleteDataValidationTableDetail(int mappingId)
        {
            _logger.Debug("AppDataService.DeleteDataValidationTableDetail method calling.");
            var dataValidationtableDetail = _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Queryable();
            var dataValidationDetail = _unitOfWork.GetRepository<ETL_datavalidationdetail>().Queryable();

            // Table details are reached only through their parent detail's MappingId. If
            // DeleteDataValidationDetail's removals were saved before this query runs, the join
            // would match nothing, so this helper has to run first.
            var d = (from t1 in dataValidationtableDetail
                     join t2
                         in dataValidationDetail
                         on t1.DataValidationId equals t2.DataValidationId
                     where t2.MappingId == mappingId
                     select t1);

            // As in the other helpers, deletions are only queued; the caller's Save and Commit
            // persist them.
            foreach (var record in d)
            {
                _unitOfWork.GetRepository<ETL_datavalidationtabledetail>().Delete(record);
            }

            _logger.Debug("AppDataService.DeleteDataValidationTableDetail method called.");
            return true;
        }
    }
}
