/*
 * Reads and updates one user-to-project mapping, found by user id and project id through a shared
 * private lookup. GetVersionProject copies the mapping's version-repository settings into a
 * RepositoryConfiguration. ConfirmUserProjectSetup marks the mapping as set up and persists it
 * through the unit of work. A missing mapping makes both public methods return null rather than
 * throw.
 */
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core
{
    public class ProjectSetupService : IProjectSetupService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public ProjectSetupService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        /// <summary>
        /// When several mappings match the same pair, the first one returned by Get is used.
        /// </summary>
        private UserProjectMap GetUserProject(long userId, long projectId)
        {
            // Returns null when the user has no mapping to the project; both callers then return
            // null.
            return _unitOfWork.GetRepository<UserProjectMap>().Get(x => x.UserId == userId && x.ProjectId == projectId).FirstOrDefault();
        }

        public RepositoryConfiguration GetVersionProject(long userId, long projectId)
        {
            var result = GetUserProject(userId, projectId);
            if (result == null)
            {
                return null;
            }
            // Values are copied field by field from the mapping. The tool version name comes from
            // the linked master repository record instead of the mapping itself.
            return new RepositoryConfiguration()
            {
                ToolVersionName = result.MasterVersionRepository.MasterVersionRepositoryName,
                Url = result.VersionRepositoryUrl,
                UserName = result.VersionRepositoryUsername,
                Password = result.VersionRepositoryPassword,
                FrameworkPath = result.FrameworkPath,
            };
        }

        public OperationStatus ConfirmUserProjectSetup(long userId, long projectId)
        {
            var result = GetUserProject(userId, projectId);
            if (result == null)
            {
                return null;
            }
            result.IsSetup = true;
            _unitOfWork.GetRepository<UserProjectMap>().Update(result);
            // The change is persisted with Save and then Commit, the same pair of calls
            // ProjectTemplateService makes after its changes.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            // Success is signaled by a new default OperationStatus, and a missing mapping only by
            // null.
            return new OperationStatus();
        }
    }
}
