/*
 * Lists the LDAP domains held by the injected service through a GET on the prefix root.
 */
using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("LdapDomain")]
    public class LdapCompanyDomainController : ApiController
    {
        private readonly ILdapCompanyDomainService _ldapDomainService;
        public LdapCompanyDomainController(ILdapCompanyDomainService ldapDomainService)
        {
            _ldapDomainService = ldapDomainService;
        }
        [Route("")]
        [HttpGet]
        [Filters.AllowAnonymous]
        public IEnumerable<LdapDomainResponse> GetLdapDomains()
        {
            return _ldapDomainService.GetLdapDomains();
        }
    }
}
