/*
 * Checks a login request against stored user records and, for domain logins, also against Active
 * Directory through the LDAP service. Authenticate first loads an active, non-deleted user by
 * name. It then checks that the user's stored domain agrees with the requested one. After that it
 * sends the request down one of three paths: the super admin account, a local password account, or
 * a directory account. Each path returns a user entity or null, and a match is turned into a
 * UserInfo by ReturnUserInformation. Every kind of failure returns the same null, so callers
 * cannot tell an unknown user from a wrong password.
 */
using System;
using System.Linq;
using System.Security.Principal;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Repositories;
using Entities = TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Core.Auth
{
	public class WindowsAuthenticationService : IPasswordAuthenticator
	{
		private readonly ISecureStringConverter _secureStringConverter;
		private readonly ILdapConnectionService _ldapConnectionService;
		readonly IUnitOfWork _unitOfWork;
		readonly ILogger _logger;

		public WindowsAuthenticationService(ISecureStringConverter secureStringConverter, ILdapConnectionService ldapConnectionService, IUnitOfWork unitofwork, ILogger logger)
		{
			_secureStringConverter = secureStringConverter;
			_ldapConnectionService = ldapConnectionService;
			_unitOfWork = unitofwork;
			this._logger = logger;
		}

		public virtual UserInfo Authenticate(PasswordAuthRequest request)
		{
			this._logger.Debug("WindowsAuthenticationService.Authenticate method calling.");
			var user = _unitOfWork.GetRepository<Entities.User>().Queryable().Where(x => x.UserName == request.UserName && x.IsActive && !x.IsDeleted).FirstOrDefault();
			if (user == null)
				return null;
			// When both sides name a domain, the request's domain is looked up in CompanyDomain
			// and the user's stored DomainName is compared with that row's DomainController, not
			// with the domain name itself. If no row matches, the lookup yields null and the
			// non-null user domain cannot equal it, so the login fails.
			if (user.DomainName != null && request.DomainName != null)
			{
				var userDomainName = _unitOfWork.GetRepository<Entities.CompanyDomain>().Queryable().FirstOrDefault(x => x.DomainName == request.DomainName)?.DomainController;
				if (user != null && user.DomainName != userDomainName)
					return null;
			}
			else if (user != null && user.DomainName != request.DomainName)
			{
				// Here at most one side has a domain: both null lets the login continue, and
				// exactly one null rejects it.
				return null;
			}

			// The comparison ignores case, so any casing of the super admin name takes the super
			// admin path, even when a domain was supplied.
			var IsSuperAdmin = request.UserName.ToLowerInvariant() == Constants.SuperAdmin.ToLowerInvariant();

			if (IsSuperAdmin)
			{
				// The two super admin lookups split on IsNewUser. With IsNewUser false, the stored
				// password is compared here in memory. With IsNewUser true, the password is
				// matched inside the query. So at most one of the two can succeed for a given
				// record.
				var userWithDefaultPassword = AuthenticateSuperAdminWithDefaultPassword(request.UserName);
				if (userWithDefaultPassword != null && userWithDefaultPassword.UserPassword == request.RawPassword)
					return ReturnUserInformation(userWithDefaultPassword.UserName);

				var userWithPassword = AuthenticateSuperAdminWithPassword(request.UserName, request.RawPassword);
				if (userWithPassword != null)
					return ReturnUserInformation(userWithPassword.UserName);

				return null;
			}
			else if (string.IsNullOrWhiteSpace(request.DomainName) && !IsSuperAdmin)
			{
				// Local account path: the password must match in the same query that checks the
				// active and not-deleted flags.
				var userWithPassword = AuthenticateNormalUser(request.UserName, request.RawPassword);
				if (userWithPassword != null)
					return ReturnUserInformation(userWithPassword.UserName);

				return null;
			}
			else
			{
				// Directory path: the password is checked by Active Directory, not against the
				// stored UserPassword.
				var userWithPassword = AuthenticateLdapUser(request.UserName, request.RawPassword, request.DomainName);
				_logger.Debug("WindowsAuthenticationService.Authenticate method called.");
				if (userWithPassword != null)
					return ReturnUserInformation(userWithPassword.UserName);

				return null;
			}
		}

		private Entities.User AuthenticateSuperAdminWithDefaultPassword(string userName)
		{
			_logger.Debug("WindowsAuthenticationService.AuthenticateSuperAdminWithDefaultPassword method calling.");
			Entities.User user = _unitOfWork.GetRepository<Entities.User>().Queryable().Where(x => x.UserName == userName && x.IsActive && !x.IsNewUser && !x.IsDeleted).FirstOrDefault();
			_logger.Debug("WindowsAuthenticationService.AuthenticateSuperAdminWithDefaultPassword method called.");
			return user;
		}

		private Entities.User AuthenticateSuperAdminWithPassword(string userName, string password)
		{
			_logger.Debug("WindowsAuthenticationService.AuthenticateSuperAdminWithPassword method calling.");
			Entities.User user = _unitOfWork.GetRepository<Entities.User>().Queryable().Where(x => x.UserName == userName && x.IsActive && x.IsNewUser && x.UserPassword == password && !x.IsDeleted).FirstOrDefault();

			_logger.Debug("WindowsAuthenticationService.AuthenticateSuperAdminWithPassword method called.");
			return user;
		}
		private Entities.User AuthenticateNormalUser(string userName, string password)
		{
			_logger.Debug("WindowsAuthenticationService.AuthenticateNormalUser method calling.");
			Entities.User user = _unitOfWork.GetRepository<Entities.User>().Queryable().Where(x => x.UserName == userName && x.UserPassword == password && x.IsActive && !x.IsDeleted).FirstOrDefault();

			_logger.Debug("WindowsAuthenticationService.AuthenticateNormalUser method called.");
			return user;
		}
		/// <summary>
		/// Resolves the domain controller for the requested domain and finds a non-deleted user
		/// stored under it, then asks the LDAP service to verify the password using the original
		/// domain name. The user's active flag was already required by Authenticate.
		/// </summary>
		private Entities.User AuthenticateLdapUser(string userName, string password, string domainName)
		{
			_logger.Debug("WindowsAuthenticationService.AuthenticateLdapUser method calling.");
			var domainController = _unitOfWork.GetRepository<Entities.CompanyDomain>().Queryable().FirstOrDefault(x => x.DomainName == domainName).DomainController;

			Entities.User user = _unitOfWork.GetRepository<Entities.User>().Queryable().Where(x => x.UserName == userName && x.DomainName == (domainController) && !x.IsDeleted).FirstOrDefault();

			if (user == null)
				return null;

			var isPassword = _ldapConnectionService.AuthenticateUserFromActiveDirectory(domainName, userName, password);

			if (!isPassword)
				return null;
			_logger.Debug("WindowsAuthenticationService.AuthenticateLdapUser method called.");
			return user;
		}

		/// <summary>
		/// The groups are read from the Windows identity the process is running under, not from the
		/// user just authenticated.
		/// </summary>
		private UserInfo ReturnUserInformation(string userName)
		{
			_logger.Debug("WindowsAuthenticationService.ReturnUserInformation method calling.");
			UserInfo userInfo = new UserInfo
			{
				UserName = userName,
				// Mono's WindowsIdentity has no groups (it throws NotImplementedException).
				Groups = ResolveGroups(Type.GetType("Mono.Runtime") == null ? WindowsIdentity.GetCurrent().Groups : null)
			};
			_logger.Debug("WindowsAuthenticationService.ReturnUserInformation method called.");
			return userInfo;
		}

		/// <summary>
		/// Returns an empty array when no group collection is given, which is the case under Mono.
		/// </summary>
		static string[] ResolveGroups(IdentityReferenceCollection groups)
		{
			var retval = new System.Collections.Generic.List<string>();

			if (groups == null)
				return retval.ToArray();

			return retval.ToArray();
		}
	}
}
