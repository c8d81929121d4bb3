using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Linq.Expressions;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core.Auth
{
    /// <summary>
    /// Ldap Connection Service
    /// </summary>
    public class LdapConnectionService : ILdapConnectionService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;
        private readonly ISettingsProvider _settingsProvider;

        public LdapConnectionService(IUnitOfWork unitOfWork, IUserContext userContext, ISettingsProvider settingsProvider, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
            _settingsProvider = settingsProvider;
        }

        private string EvlemexIndiaLdapConnection { get { return _settingsProvider.EvlemexIndiaLdapConnection; } }

        private string LdapGroupName { get { return _settingsProvider.LdapGroupName; } }
        private string EvlemexHydLdapConnection { get { return _settingsProvider.EvlemexHydLdapConnection; } }

        private string EvlemexUsLdapConnection { get { return _settingsProvider.EvlemexUsLdapConnection; } }

        /// <summary>
        /// Authenticates the User against the active Directory
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public bool AuthenticateUserFromActiveDirectory(string domain, string userName, string password)
        {
            string ldapPath = "LDAP://" + domain + "/";
            // Finds details of the comain from Domain code field
            // Above field is provided in the front end
            CompanyDomain domainDetail = _unitOfWork.GetRepository<CompanyDomain>().Queryable().FirstOrDefault(x=>x.DomainName == domain);
            // Finds LDAP connection from domain details
            ldapPath += domainDetail.LdapPath;
            try
            {
                var domainEntry = new DirectoryEntry(ldapPath, userName, password);
                // Loading the entry forces the bind with these credentials (Mono's DirectoryEntry
                // has no NativeObject); creating the DirectoryEntry alone does not contact the directory.
                domainEntry.RefreshCache(); // done to check whether account can connect to the directory
                return true;
            }
            catch (DirectoryServicesCOMException ex)
            {
                // Any bind or connection error counts as failed credentials, so bad passwords and
                // unreachable servers look the same to callers.
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public IEnumerable<string> GetUserActiveDirGroups(string domain, string userName)
        {
            UserPrincipal user = GetUserActiveDirectoryPrinciple(domain, userName);
            if (user != null)
            {
                // Authorization groups include nested security groups, not only direct
                // memberships.
                PrincipalSearchResult<Principal> groups = user.GetAuthorizationGroups();
                // The names are projected lazily, so the search runs when the caller enumerates
                // the result.
                IEnumerable<string> grpNames = groups.Select(x => x.Name);
                return grpNames;
            }

            // An unknown user gives an empty list, never null.
            return new List<string>();
        }

        private UserPrincipal GetUserActiveDirectoryPrinciple(string domain, string userName)
        {
            // The India connection setting is always used as the container, whatever domain is
            // passed.
            var context = new PrincipalContext(ContextType.Domain, domain, EvlemexIndiaLdapConnection);
            return UserPrincipal.FindByIdentity(context, userName);
        }

    }
}
