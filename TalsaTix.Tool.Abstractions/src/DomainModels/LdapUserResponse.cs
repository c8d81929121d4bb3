/*
 * Returns a list of domain names together with a list of LdapUser records.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System.Collections.Generic;

    public class LdapUserResponse
    {
        public IEnumerable<string> LdapDomains { get; set; }
        public IEnumerable<LdapUser> LdapUsers { get; set; }
    }
}
