/*
 * Carries the outcome of a sign-in: whether it succeeded, who the user is, their group
 * permissions, their projects, the selected project and the built ClaimsPrincipal.
 * IAutoFrameworkPrincipalFactory.CreatePrincipal produces this from a UserInfo.
 */
using System.Collections.Generic;
using System.Security.Claims;

using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Abstractions.Auth
{
    public class AuthenticationResult
    {
        public bool Success { get; set; }
        public string UserName { get; set; }
        public List<GroupPermissions> Roles { get; set; }
        public IEnumerable<ProjectDetail> Projects { get; set; }
        public ClaimsPrincipal ClaimsPrincipal { get; set; }
        public bool IsSetup { get; set; }
        public long UserId { get; set; }
        public bool IsNewUser { get; set; }
        public bool IsSuperAdmin { get; set; }
        public int? SelectedProject { get; set; }

        /// <summary>
        /// One group's name with the permission strings granted through it; LoginResponse.Roles
        /// reuses this nested type.
        /// </summary>
        public sealed class GroupPermissions
        {
            public string GroupName { get; set; }
            public string[] PermissionType { get; set; }
        }
    }

    internal class IAuthenticationService
    {
    }
}
