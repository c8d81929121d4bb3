/*
 * Lists company domains as id and name pairs by projecting the CompanyDomain repository's
 * queryable into LdapDomainResponse objects. The unit of work and logger come in through the
 * constructor, and the logger only records a debug line.
 */
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Core
{
    public class LdapCompanyDomainService : ILdapCompanyDomainService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public LdapCompanyDomainService(IUnitOfWork unitOfWork, ILogger logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        public IEnumerable<LdapDomainResponse> GetLdapDomains()
        {
            _logger.Debug("LdapDomainService.GetLdapDomains method calling.");
            // The Select is not materialized, so the query runs only when the caller enumerates
            // the result, and runs again on each enumeration.
            var domainResult = _unitOfWork.GetRepository<CompanyDomain>().Queryable().Select(ld => new LdapDomainResponse
            {
                DomainId = ld.DomainId,
                DomainName = ld.DomainName,
            });
            return domainResult;
        }
    }
}
