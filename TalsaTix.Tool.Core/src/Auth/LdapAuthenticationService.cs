/*
 * Turns a login request into an authentication result. The domain, user name and both password
 * forms are copied into a password request for the injected password authenticator. Any user info
 * it returns goes to the principal factory. When no user info comes back, or the factory reports
 * failure, the caller gets a new default AuthenticationResult instead.
 */
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq.Expressions;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Core.Auth;

namespace TalsaTix.Tool.Core.Auth
{
    public class LdapAuthenticationService : ILdapAuthenticationService
    {
        private readonly IPasswordAuthenticator _passwordAuthenticator;
        private readonly IAutoFrameworkPrincipalFactory _autoFrameworkPrincipalFactory;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public LdapAuthenticationService(IPasswordAuthenticator passwordAuthenticator, IUnitOfWork unitOfWork, ILogger logger, IAutoFrameworkPrincipalFactory autoFrameworkPrincipalFactory)
        {
            _passwordAuthenticator = passwordAuthenticator;
            _autoFrameworkPrincipalFactory = autoFrameworkPrincipalFactory;
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public Abstractions.Auth.AuthenticationResult Authenticate(LoginRequest loginRequest)
        {
            _logger.Debug("AuthenticatorLdapService.Authenticate method called.");

            // The secured password and the raw password are both passed on, each in its own field.
            var passwordRequest = new PasswordAuthRequest()
            {
                DomainName = loginRequest.DomainName,
                UserName = loginRequest.UserName,
                Password = loginRequest.SecuredPassword,
                RawPassword = loginRequest.Password
            };

            UserInfo userInfo = _passwordAuthenticator.Authenticate(passwordRequest);

            // A null user info stops here, so the principal factory is never called.
            if (userInfo == null)
                return new AuthenticationResult();

            return CreatePrincipal(userInfo);
        }

        private AuthenticationResult CreatePrincipal(UserInfo userInfo)
        {
            AuthenticationResult authResult = _autoFrameworkPrincipalFactory.CreatePrincipal(userInfo);
            // A failed factory result is replaced by a new default result, so anything the factory
            // set on that failed result is dropped.
            if (!authResult.Success)
                return new AuthenticationResult();

            return authResult;
        }
    }
}
