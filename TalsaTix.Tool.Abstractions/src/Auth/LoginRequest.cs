/*
 * Defines the login input and the reply sent back after authentication. The reply repeats most
 * fields of AuthenticationResult but has no ClaimsPrincipal, and adds a token, an idle timeout and
 * an application version.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
    using System.Collections.Generic;
    using System.Security;

    using TalsaTix.Tool.Abstractions.DomainModels;

    /// <summary>
    /// Holds the password both as a plain string and as a SecureString; neither is filled from the
    /// other here.
    /// </summary>
    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DomainName { get; set; }
        public SecureString SecuredPassword { get; set; }
    }

    public class LoginResponse
    {
        public string UserName { get; set; }
        public IEnumerable<AuthenticationResult.GroupPermissions> Roles { get; set; }
        public string AuthToken { get; set; }
        public int IdleTimeoutMins { get; set; }
        public string ApplicationVersion { get; set; }
        /// <summary>
        /// Nullable here, while AuthenticationResult.UserId is a plain long, so a reply can leave
        /// the user id unset.
        /// </summary>
        public long? UserId { get; set; }
        public bool IsNewUser { get; set; }
        public IEnumerable<ProjectDetail> Projects { get; set; }
        public bool IsSetup { get; set; }
        public bool IsSuperAdmin { get; set; }
        public int? SelectedProject { get; set; }
    }
}
