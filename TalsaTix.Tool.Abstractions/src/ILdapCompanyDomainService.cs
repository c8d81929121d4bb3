namespace TalsaTix.Tool.Abstractions
{
    using System.Collections.Generic;

    using TalsaTix.Tool.Abstractions.CustomAttributes;
    using TalsaTix.Tool.Abstractions.DomainModels;

    /// <summary>
    /// Ldap Domain service
    /// </summary>
    public interface ILdapCompanyDomainService
    {
        /// <summary>
        /// Gets all LDAP domains.
        /// </summary>
        /// <returns>LDAP Domains List </returns>
        IEnumerable<LdapDomainResponse> GetLdapDomains();
    }
}
