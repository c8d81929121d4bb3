namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    /// <summary>
    /// LDAP operations to authenticate users against company provided active directory.
    /// </summary>
    public interface ILdapConnectionService
    {
        /// <summary>
        /// Authenticate user against provided domain.
        /// </summary>
        /// <param name="domain">domain to use when query active directory</param>
        /// <param name="userName">users name</param>
        /// <param name="password">password (optional)</param>
        /// <returns>returns true if authentication is successful</returns>
        bool AuthenticateUserFromActiveDirectory(string domain, string userName, string password);

        /// <summary>
        /// Gets list of groups for requested user/domain.
        /// </summary>
        /// <param name="domain">domain to use when query active directory</param>
        /// <param name="userName">users name</param>
        /// <returns>List of groups</returns>
        IEnumerable<string> GetUserActiveDirGroups(string domain, string userName);
    }
}
