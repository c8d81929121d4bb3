/*
 * Manages ETL data source records: it creates, lists, edits and soft-deletes them, and lists the
 * available database types. Every method reaches storage through the injected unit of work's
 * repositories. Write paths stage changes with repository Insert or Update, then call Save
 * followed by Commit on the same unit of work. Before a create or rename, a name check counts
 * non-deleted rows with the same name. A detail update or deletion is refused while a non-deleted
 * connection still points at the source.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using System.Collections.Generic;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Linq;
using System;
using TalsaTix.ETL.Abstractions.Entities;

namespace TalsaTix.ETL.Core
{
    public class SourceService : ISource
    {
        /// <summary>
        /// Shared by every call on this instance, so the name checks, inserts, updates, Save and
        /// Commit all run against the same unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public SourceService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        /// <summary>
        /// CreateSource method
        /// </summary>
        public MessageInfo CreateSource(SourceInformation request)
        {
            _logger.Debug("SourceService.CreateSource method calling.");
            MessageInfo message = new MessageInfo();
            // True means a non-deleted source already uses this exact name, so the create is
            // refused and nothing is saved or committed.
            var sourceNames = ValidateSourceName(request.sourceName);
            if (sourceNames)
            {


                message.Message = "Source name already exist";
                message.IsValid = false;
                _logger.Debug("SourceService.CreateSource method called.");
                return message;
            }

            // Insert only stages the new row. It is written by the Save and Commit calls that
            // follow, in the same order every write path here uses.
            var accResult = SaveNewSource(request);
            _unitOfWork.Save();
            _unitOfWork.Commit();

            message.IsValid = true;

            _logger.Debug("SourceService.CreateSource method called.");
            return message;
        }

        /// <summary>
        /// ValidateSourceName method
        /// </summary>
        private bool ValidateSourceName(string sourceName)
        {
            _logger.Debug("SourceService.ValidateSourceName method calling.");
            // Soft-deleted rows are excluded from the count. For example, if "Sales" exists only
            // with IsDeleted set, a new source named "Sales" is accepted.
            var dd = _unitOfWork.GetRepository<ETL_datasource>().Queryable();

            var result = dd.Count(x => x.sourceName == sourceName
                     && !x.IsDeleted);

            _logger.Debug("SourceService.ValidateSourceName method called.");
            return result > 0;
        }

        /// <summary>
        /// SaveNewSource method
        /// </summary>
        private ETL_datasource SaveNewSource(SourceInformation request)
        {
            _logger.Debug("SourceService.SaveNewSource method calling.");
            // Copies the request fields onto a new entity. DatabaseDetails on the request maps to
            // SourceDatabase on the entity, and GetAllSource maps it back the same way.
            var newSourceName = new ETL_datasource
            {
                sourceName = request.sourceName,
                ProjectId = request.ProjectId,
                Environment = request.Environment,
                sourcetypeDatabase = request.sourcetypeDatabase,
                SourceDatabase = request.DatabaseDetails,
                Path = request.Path,
                FileServer = request.FileServer,
                ShareLocation = request.ShareLocation
            };
            newSourceName = _unitOfWork.GetRepository<ETL_datasource>().Insert(newSourceName);

            _logger.Debug("SourceService.SaveNewSource method called.");
            return newSourceName;
        }

        /// <summary>
        /// GetAllSource method
        /// </summary>
        public IEnumerable<SourceInformation> GetAllSource()
        {
            _logger.Debug("SourceService.GetAllSource method calling.");
            // Deleted rows are filtered out, and the newest ids come first. For example, live ids
            // 3, 7 and 5 are returned as 7, 5, 3.
            var accList = _unitOfWork.GetRepository<ETL_datasource>().Queryable().OrderByDescending(u => u.SourceId).Where(u => !u.IsDeleted);
            // ToList runs the query first, so the projection to SourceInformation happens in
            // memory.
            var result = accList.ToList().Select(u => new SourceInformation
            {
                SourceId = u.SourceId,
                sourceName = u.sourceName,
                sourcetypeDatabase = u.sourcetypeDatabase,
                DatabaseDetails = u.SourceDatabase,
                Environment = u.Environment,
                Path = u.Path,
                ShareLocation = u.ShareLocation,
                FileServer = u.FileServer
            }).ToList();

            _logger.Debug("SourceService.GetAllSource method called.");
            return result;
        }

        /// <summary>
        /// UpdateSourceDetails method
        /// </summary>
        public MessageInfo UpdateSourceDetails(SourceInformation request)
        {
            _logger.Debug("SourceService.UpdateSourceDetails method calling.");
            SourceDependency sourceDependency = new SourceDependency();
            // A non-empty result is the name of a connection that still uses this source. In that
            // case the update stops and a SourceDependency is returned without touching the row.
            var result = GetAllSourceDependency(request.SourceId);
            if (!string.IsNullOrWhiteSpace(result))
            {
                _logger.Debug("SourceService.UpdateSourceDetails method called.");
                return sourceDependency;
            }
            MessageInfo message = new MessageInfo();
            // Unlike the create check, this one ignores the row being edited, so an update that
            // keeps the source's own name is not reported as a duplicate.
            var sourceNames = ValidateSource(request.SourceId, request.sourceName);
            if (sourceNames)
            {

                message.Message = "Source name already exists";
                message.IsValid = false;
                _logger.Debug("SourceService.UpdateSourceDetails method called.");
                return message;
            }

            var updateResult = UpdateSource(request);
            // Set to false before the update, so that if no row with this SourceId exists the
            // message is returned as not valid and nothing is saved.
            message.IsValid = false;
            if (!updateResult)
            {
                return message;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();

            message.IsValid = true;

            _logger.Debug("SourceService.UpdateSourceDetails method called.");
            return message;
        }

        /// <summary>
        /// ValidateSource method
        /// </summary>
        private bool ValidateSource(int sourceId, string sourceName)
        {
            _logger.Debug("SourceService.ValidateSource method calling.");
            var dd = _unitOfWork.GetRepository<ETL_datasource>().Queryable();

            // Example: source 4 named "Sales" being saved again as "Sales" counts 0 and passes.
            // Renaming it to a name held by live source 9 counts 1 and is refused.
            var result = dd.Count(x => x.sourceName == sourceName
                     && !x.IsDeleted && x.SourceId != sourceId);
            _logger.Debug("SourceService.ValidateSource method called.");
            return result > 0;
        }

        /// <summary>
        /// UpdateSource method
        /// </summary>
        private bool UpdateSource(SourceInformation request)
        {
            _logger.Debug("SourceService.UpdateSource method calling.");
            // Matches by SourceId alone; IsDeleted is not part of this lookup. Returns false when
            // no row has that id.
            var dd = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(x => x.SourceId == request.SourceId).FirstOrDefault();
            if (dd == null)
            {
                return false;
            }

            dd.sourceName = request.sourceName;
            dd.sourcetypeDatabase = request.sourcetypeDatabase;
            dd.SourceDatabase = request.DatabaseDetails;
            dd.FileServer = request.FileServer;
            dd.Environment = request.Environment;
            dd.Path = request.Path;
            dd.ShareLocation = request.ShareLocation;
            dd.FileServer = request.FileServer;
            // The loaded entity is changed in place and then marked for update. The caller's Save
            // and Commit write the change.
            _unitOfWork.GetRepository<ETL_datasource>().Update(dd);

            _logger.Debug("SourceService.UpdateSource method called.");
            return true;
        }

        /// <summary>
        /// UpdateDataSourceName method
        /// </summary>
        public MessageInfo UpdateDataSourceName(SourceInformation request)
        {
            _logger.Debug("SourceService.UpdateDataSourceName method calling.");
            MessageInfo message = new MessageInfo();

            // Goes straight to UpdateSource, without the duplicate-name check or the connection
            // dependency check that UpdateSourceDetails performs.
            var updateResult = UpdateSource(request);
            message.IsValid = false;
            if (!updateResult)
            {
                return message;
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();

            message.IsValid = true;

            _logger.Debug("SourceService.UpdateDataSourceName method called.");
            return message;
        }

        /// <summary>
        /// DeleteSource method
        /// </summary>
        public MessageInfo DeleteSource(List<long> sourceId)
        {
            _logger.Debug("SourceService.DeleteSource method calling.");
            MessageInfo messageInfo = new MessageInfo();
            // Each id is checked and deleted on its own; the request's unit of work has a single
            // transaction, so the saves are committed once, after the last id. The returned message
            // reflects only the last id processed; with an empty list it keeps its default values.
            sourceId.ForEach((long id) =>
            {
                // A dependency or a failed Save only returns from this lambda, so the loop moves
                // on to the next id in the list.
                SourceDependency sourceDependency = new SourceDependency();

                // The connection name found here becomes the message text, so the caller sees
                // which connection is blocking the deletion.
                var dependencys = GetAllSourceDependency(id);
                if (!string.IsNullOrWhiteSpace(dependencys))
                {
                    _logger.Debug("SourceService.DeleteSource method called.");
                    messageInfo.IsValid = false;
                    messageInfo.Message = dependencys;
                    return;
                }

                DeleteSources(id);
                try
                {
                    // Saving per id means an exception is caught for that id alone. Its text
                    // replaces the message, and the remaining ids are still processed.
                    _unitOfWork.Save();
                }
                catch (Exception ex)
                {
                    messageInfo.IsValid = false;
                    messageInfo.Message = ex.Message;
                    _logger.Debug("SourceService.DeleteSource method called.");
                    return;
                }
                messageInfo.IsValid = true;
                messageInfo.Message = "Deleted Successfully";
                _logger.Debug("SourceService.DeleteSource method called.");
                return;

            });
            // Runs once after the loop for any list, including an empty one or one where every id
            // was blocked by a dependency.
            _unitOfWork.Commit();
            return messageInfo;
        }

        /// <summary>
        /// GetAllSourceDependency method
        /// </summary>
        private string GetAllSourceDependency(long sourceId)
        {
            _logger.Debug("SourceService.GetAllSourceDependency method calling.");
            // Only non-deleted connections count. FirstOrDefault yields null when there are none,
            // which IsNullOrWhiteSpace then treats as "no dependency".
            var source = _unitOfWork.GetRepository<ETL_connection>().Queryable().Where(x => x.SourceID == sourceId && !x.IsDeleted);
            var sourceNames = source.Select(c => c.ConnectionName);
            _logger.Debug("SourceService.GetAllConnectionDependency method called.");
            return sourceNames.FirstOrDefault();
        }

        /// <summary>
        /// DeleteSources method
        /// </summary>
        /// <param name="sourceId">sourceId</param>
        private bool DeleteSources(long sourceId)
        {
            _logger.Debug("SourceService.DeleteSources method calling.");
            // Deletion is soft: the row stays in the table with IsDeleted set, and the filters on
            // IsDeleted elsewhere in this class then skip it.
            var sourceName = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(x => x.SourceId == sourceId).FirstOrDefault();
            if (sourceName == null)
            {
                return false;
            }
            sourceName.IsDeleted = true;
            _unitOfWork.GetRepository<ETL_datasource>().Update(sourceName);
            _logger.Debug("SourceService.DeleteSources method called.");
            return true;

           
        }

        /// <summary>
        /// GetSourceForEdit method
        /// </summary>
        public IEnumerable<SourceInformation> GetSourceForEdit(int SourceId)
        {
            _logger.Debug("SourceService.GetSourceForEdit method calling.");
            // The filter on a single SourceId, with deleted rows excluded, gives an empty list
            // when the source is missing or has been soft-deleted.
            var sourceList = _unitOfWork.GetRepository<ETL_datasource>().Queryable().Where(u => !u.IsDeleted && u.SourceId == SourceId);
            // The ordering runs in memory after ToList, so CreatedDate.Date is taken from loaded
            // values. Rows created on the same day are then sorted by name.
            var result = sourceList.ToList().OrderByDescending(x => x.CreatedDate.Date).ThenBy(x1 => x1.sourceName).Select(u => new SourceInformation
            {
                SourceId = u.SourceId,
                sourceName = u.sourceName,
                sourcetypeDatabase = u.sourcetypeDatabase,
                DatabaseDetails = u.SourceDatabase,
                Environment = u.Environment,
                Path = u.Path,
                ShareLocation = u.ShareLocation,
                FileServer = u.FileServer
            }).ToList();
            _logger.Debug("SourceService.GetSourceForEdit method called.");
            return result;
        }

        /// <summary>
        /// GetAllDataBaseType method
        /// </summary>
        public IEnumerable<SelectedDatabaseType> GetAllDataBaseType()
        {
            _logger.Debug("SourceService.GetAllDataBaseType method calling.");
            // Every database type row is returned, with no deleted filter, ordered by descending
            // Id. Each label and Value pair is copied into a SelectedDatabaseType.
            var valueDetail = _unitOfWork.GetRepository<ETL_DatabaseType>().Queryable().OrderByDescending(x => x.Id);
            var result = valueDetail.Select(c => new SelectedDatabaseType()
            {
                label = c.label,
                value = c.Value
            });
            _logger.Debug("SourceService.GetAllDataBaseType method called.");
            // ToList runs the query here, before the method returns the list.
            return result.ToList();
        }
    }
}
