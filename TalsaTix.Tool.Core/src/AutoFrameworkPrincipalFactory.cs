/*
 * Looks up an active user by user name and builds an authentication result with a claims
 * principal, the user's assigned projects and a setup flag. CreatePrincipal queries users through
 * the unit of work and returns null when no active match exists. It then builds a Name claim, plus
 * an Admin role claim for super admins. Two private helpers read user-project mappings: one joins
 * assigned mappings to project names, the other reads the setup flag from the first mapping found.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace TalsaTix.Tool.Core
{
    public class AutoFrameworkPrincipalFactory : IAutoFrameworkPrincipalFactory
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public AutoFrameworkPrincipalFactory(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public AuthenticationResult CreatePrincipal(UserInfo userInfo)
        {
            var roles = new List<string>();

            // Both the user name and IsActive must match, so an inactive user gets the same null
            // result as an unknown one.
            var user = _unitOfWork.GetRepository<User>().Queryable()
                                 .FirstOrDefault(x => x.UserName == userInfo.UserName && x.IsActive);

            if (user == null)
            {
                return null;
            }
            if (user.IsSuperAdmin)
                roles.Add("Admin");

            // Once an active user is found, Success is always true; callers learn of failure only
            // through the null return.
            bool successUser = true;
            
            var claims = new List<Claim>
                {
                    new Claim(ClaimTypes.Name, userInfo.UserName),
                };

            claims.AddRange(roles.Select(r => new Claim(ClaimTypes.Role, r)));

            var result = new AuthenticationResult
            {
                UserName = userInfo.UserName,
                Success = successUser,
                IsNewUser = user.IsNewUser,
                UserId = user.UserId,
                Projects = GetUserProjects(user.UserId),
                IsSetup = GetIsSetUp(user.UserId),
                IsSuperAdmin = user.IsSuperAdmin,
                ClaimsPrincipal = new ClaimsPrincipal(new ClaimsIdentity(claims, "Password")),
                SelectedProject = user.SelectedProject
            };

            return result;
        }

        private bool GetIsSetUp(long userId)
        {
            // No ordering or IsAssigned filter is applied, so for a user with several mappings the
            // store decides which row's IsSetup is returned.
            var userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable()
                                        .FirstOrDefault(x => x.UserId == userId);
            if (userProjectMap == null)
            {
                return false;
            }
            return userProjectMap.IsSetup;
        }

        private IEnumerable<Abstractions.DomainModels.ProjectDetail> GetUserProjects(long userId)
        {
            var userProjects =  _unitOfWork.GetRepository<UserProjectMap>().Queryable();
            var projects = _unitOfWork.GetRepository<Project>().Queryable();

            // The inner join drops any mapping whose project row is missing.
            var mapped = from up in userProjects
                         join p in projects on up.ProjectId equals p.ProjectId
                         where up.UserId == userId && up.IsAssigned
                         select new Abstractions.DomainModels.ProjectDetail()
                         {
                             ProjectId = up.ProjectId,
                             ProjectName = p.ProjectName
                         };

            // ToList runs the query, and sorting by name then happens in memory, so projects
            // "Beta" and "Alpha" come back as Alpha, Beta.
            var model = mapped.ToList().OrderBy(p => p.ProjectName);
            return model;
        }
    }
}
