/*
 * Handles the login endpoint: it checks a posted credential through the LDAP authentication
 * service and, on success, returns a session token with the user's roles, projects and setup
 * flags. Along the way it increments a shared concurrent-user counter and records the call's
 * duration in a Prometheus histogram, writing any metrics exception to the Application event log
 * instead of failing the login. Failed or blank logins return null rather than an error status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Api.Filters;
using Prometheus;
using TalsaTix.Tool.Api.EtlControllers;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("login")]
    public class LoginController : ApiController
    {
        private readonly ISecureStringConverter _secureStringConverter;
        private readonly ILdapAuthenticationService _ldapAuthenticationService;
        private readonly ISessionService _sessionService;
        private readonly ISettingsProvider _settingsProvider;
        private IErrorService _errorService;
        private readonly IUserContext _userContext;
        private readonly IEncryptionService _encryptionService;

        /// <summary>
        /// Static, so one histogram is created per process and shared by all controller instances.
        /// </summary>
        private static readonly Histogram LoginDuration = Metrics.CreateHistogram(
             "AFMT_login_duration_seconds",
             "Histogram of login call processing durations.");

        public LoginController(ISecureStringConverter secureStringConverter, ISessionService sessionService, ISettingsProvider settingsProvider, IErrorService errorService,
             IUserContext userContext,ILdapAuthenticationService ldapAuthenticationService, IEncryptionService encryptionService)
        {
            _secureStringConverter = secureStringConverter;
            _sessionService = sessionService;
            _ldapAuthenticationService = ldapAuthenticationService;
            _settingsProvider = settingsProvider;
            _errorService = errorService;
            _userContext = userContext;
            _encryptionService = encryptionService;
        }

        [Route("")]
        [HttpPost]
        [Filters.AllowAnonymous]
        public LoginResponse Login(Credential credential)
        {
            // An exception from the counter update is written to the event log under source AFMT
            // and the login continues.
            lock (this)
            {
                try
                {
                    Concurrency.concurrentUsers.Inc();

                }
                catch (Exception ex)
                {
                    EventLog log = new EventLog("Application");
                    log.Source = "AFMT";
                    log.WriteEntry(ex.Message);
                }
            }
            var timer = new Stopwatch();
            timer.Start();
            // A blank user name ends the call with null before any authentication.
            if (string.IsNullOrWhiteSpace(credential.UserName))
                return null;
            // Only credentials without a domain get their password encrypted; with a domain the
            // password is sent as posted. Example: DomainName "" gives the encrypted text,
            // DomainName "DOM" leaves it unchanged.
            var password = string.IsNullOrEmpty(credential.DomainName) ? PasswordEncrypt(credential.Password) : credential.Password;
            var request = LoginRequest(credential.UserName, password, credential.DomainName);
            var result = _ldapAuthenticationService.Authenticate(request);
            // Success false from Authenticate means no token is issued and null is returned.
            if (!result.Success)
                return null;
            var response = LoginResponse(credential.UserName, result.Roles, result.UserId, result.IsNewUser, result.Projects, result.IsSetup, result.IsSuperAdmin, result.SelectedProject);
            timer.Stop();
            lock (this)
            {
                try
                {
                    // Records the time from the stopwatch start to the built response, including
                    // authentication and token generation.
                    LoginDuration.Observe(timer.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog log = new EventLog("Application");
                    log.Source = "Matrics_Server";
                    log.WriteEntry(ex.Message);
                }
            }
            return response; 
        }

        /// <summary>
        /// Encrypts only non-blank passwords of up to 40 characters; a blank or 41-character
        /// password yields null, which then goes into LoginRequest and the secure-string
        /// conversion.
        /// </summary>
        private string PasswordEncrypt(string password)
        {
            if (!string.IsNullOrWhiteSpace(password) && password.Length <= 40)
            {
                 return _encryptionService.EncryptText(password);
            }
            return null;
        }

        /// <summary>
        /// Normalizes an empty domain to null and keeps both the plain Password and a
        /// SecuredPassword converted from the same value.
        /// </summary>
        private LoginRequest LoginRequest(string userName, string password, string domain)
        {
            return new LoginRequest()
            {
                UserName = userName,
                Password = password,
                DomainName = String.IsNullOrEmpty(domain)? null : domain,
                SecuredPassword = _secureStringConverter.ConvertTo(password)
            };
        }

        /// <summary>
        /// The token comes from the user name as posted; the idle timeout is fixed at 10 minutes
        /// and the version at "V2" rather than read from settings.
        /// </summary>
        private LoginResponse LoginResponse(string userName, List<AuthenticationResult.GroupPermissions> roles, long? userId, bool isNewUser, IEnumerable<ProjectDetail> projects, bool isSetup, bool isSuperAdmin, int? selectedProject)
        {
            string sessionToken = _sessionService.GenerateToken(userName);
            var loginResponse = new LoginResponse
            {
                UserName = userName,
                Roles = roles,
                AuthToken = sessionToken,
                IdleTimeoutMins = 10,
                ApplicationVersion = "V2",
                UserId = userId,
                IsNewUser = isNewUser,
                Projects = projects,
                IsSetup = isSetup,
                IsSuperAdmin = isSuperAdmin,
                SelectedProject = selectedProject
            };
            return loginResponse;

        }
    }
}
