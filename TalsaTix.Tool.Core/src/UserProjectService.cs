/*
 * Reads and updates the mapping between users and projects through repositories taken from one
 * unit of work. GetUserProject pairs a single user-project mapping with the active user's name.
 * UpdateUserProject changes the framework path of an existing mapping and persists it with Save
 * then Commit. GetUserProjects resolves a user name to an id and lists the projects assigned to
 * that user, sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core
{
    public class UserProjectService : IUserProjectService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;

        public UserProjectService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }

        /// <summary>
        /// The user name is looked up in its own query first and then copied into each projected
        /// result. Because of FirstOrDefault, the method returns null when no mapping exists for
        /// this user and project pair.
        /// </summary>
        public UserProjectInformation GetUserProject(long projectId, long userId)
        {
            var userRelatedProjects = _unitOfWork.GetRepository<UserProjectMap>().Queryable()
               .Where(up => up.UserId == userId
                       && up.ProjectId == projectId);



            var exposedFields = _unitOfWork.GetRepository<MasterManagementRepository>().Queryable();

            // Only active users match; if none does, userName is null and the result still carries
            // the mapping's other fields.
            var userName = _unitOfWork.GetRepository<User>().Queryable().
                            Where(x => x.UserId == userId &&
                                        x.IsActive == true).Select(y => y.UserName).FirstOrDefault();

            var userRelatedProject = userRelatedProjects.Select(
                up =>
                    new UserProjectInformation()
                    {
                        UserProjectId = up.UserProjectId,
                        UserId = userId,
                        UserName = userName,
                        ProjectId = projectId,
                        MasterVersionRepositoryId = up.MasterVersionRepositoryId,                        
                        VersionRepositoryUrl = up.VersionRepositoryUrl,
                        VersionRepositoryUsername = up.VersionRepositoryUsername,
                        VersionRepositoryPassword = up.VersionRepositoryPassword,
                        IsSetup = up.IsSetup,
                        FrameworkPath = up.FrameworkPath,
                    })
                    .FirstOrDefault();

            return userRelatedProject;

        }

        /// <summary>
        /// Returns false without saving when no mapping matches the request's user and project.
        /// Otherwise it overwrites only FrameworkPath and persists the change with Save followed by
        /// Commit.
        /// </summary>
        public bool UpdateUserProject(RepositoryRequest request)
        {
            var userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable()
                .FirstOrDefault(x => x.UserId == request.UserId && x.ProjectId == request.ProjectId);

            if (userProjectMap == null)
            {
                return false;
            }

            userProjectMap.FrameworkPath = request.FrameworkPath;
            _unitOfWork.GetRepository<UserProjectMap>().Update(userProjectMap);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            return true;
        }

        /// <summary>
        /// The user name is compared after lower-casing both sides, so the match ignores case. If
        /// no active user matches, FirstOrDefault gives the default id and the later filter uses
        /// that value.
        /// </summary>
        public IEnumerable<ProjectDetail> GetUserProjects(string userName)
        {
            var userId = _unitOfWork.GetRepository<User>().Queryable()
                .Where(x => x.UserName.ToLower() == userName.ToLower() && x.IsActive == true)
                .Select(y => y.UserId).FirstOrDefault();

            var userProjectMaps = _unitOfWork.GetRepository<UserProjectMap>().Queryable();
            var grid = _unitOfWork.GetRepository<Project>().Queryable();

            // Joins mappings to projects on ProjectId and keeps only rows for this user with
            // IsAssigned set, so unassigned mappings are left out.
            var userRelatedProjects = (from up in userProjectMaps
                                       join p in grid on up.ProjectId equals p.ProjectId
                                       where up.UserId == userId && up.IsAssigned
                                       select new ProjectDetail()
                                       {
                                           ProjectId = up.ProjectId,
                                           ProjectName = p.ProjectName,
                                       });
            // The query runs at ToList, and the sort by ProjectName then happens in memory on the
            // loaded list.
            return userRelatedProjects.ToList().OrderBy(p => p.ProjectName);
        }
    }
}
