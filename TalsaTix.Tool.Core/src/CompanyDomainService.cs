/*
 * Manages company domain records on top of the generic dynamic-entity CRUD service and adds rules
 * specific to domains. Reads and writes go through the CompanyDomain repository from the shared
 * unit of work, so queries, updates, Save and Commit all act on the same unit. Listing returns
 * only active, undeleted domains, and deleting is a soft delete. Adding and updating first check
 * that neither the domain name nor the LDAP path clashes with another stored row. If one does,
 * they throw ApiExcecuteException before the base class is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Core.DynamicForm;

namespace TalsaTix.Tool.Core
{
    public class CompanyDomainService : DynamicEntityCrudService<CompanyDomain>, ICompanyDomainService
    {
        /// <summary>
        /// Same unit of work that is passed to the base constructor; the overrides use it for their
        /// own queries and for Save and Commit.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;

        public CompanyDomainService(IUnitOfWork unitOfWork,ILogger logger) : base(unitOfWork, logger)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
        }

        /// <summary>
        /// Returns active, undeleted domains as new CompanyDomain objects that copy only the listed
        /// properties, so any other property stays at its default; ToList runs the query, so the
        /// caller gets a filled list rather than a deferred query.
        /// </summary>
        public override IEnumerable<CompanyDomain> GetAll()
        {
            _logger.Debug("CompanyDomainService.GetAll method calling.");
            var userRepository = this._unitOfWork.GetRepository<CompanyDomain>();
            var domains = userRepository
                .Get()
                .Where(cd => !cd.IsDeleted && cd.IsActive)
                .Select(cd => new CompanyDomain()
                {
                    DomainId = cd.DomainId,
                    DomainName = cd.DomainName,
                    DomainController = cd.DomainController,
                    IsActive = cd.IsActive,
                    LdapPath = cd.LdapPath,
                    CreatedDate = cd.CreatedDate,
                    CreatedBy = cd.CreatedBy,
                    ModifiedDate = cd.ModifiedDate,
                    ModifiedBy = cd.ModifiedBy
                });
            _logger.Debug("CompanyDomainService.GetAll method called.");
            return domains.ToList();
        }

        /// <summary>
        /// Soft delete: the row stays in storage with IsDeleted set, which hides it from GetAll.
        /// When no row has the id, it returns false and touches nothing; otherwise it updates,
        /// saves and commits in that order and returns true.
        /// </summary>
        public override bool Delete(int companyDomainId)
        {
            _logger.Debug("CompanyDomainService.Delete method calling.");
            var domain = _unitOfWork.GetRepository<CompanyDomain>().Queryable().FirstOrDefault(x => x.DomainId == companyDomainId);
            bool deleted = false;
            if (domain != null)
            {
                domain.IsDeleted = true;
                _unitOfWork.GetRepository<CompanyDomain>().Update(domain);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                _logger.Debug("CompanyDomainService.Delete method called.");
                deleted = true;
            }
            _logger.Debug("CompanyDomainService.Delete method called.");
            return deleted;
        }

        /// <summary>
        /// Both lookups run before either check, so when the name and the path are both taken, the
        /// domain-name message is the one thrown. The counts include deleted and inactive rows, so
        /// a soft-deleted domain's name or path still blocks a new one.
        /// </summary>
        public override CompanyDomain Add(CompanyDomain entity)
        {
            _logger.Debug("CompanyDomainService.Add method calling.");
            var domainValidation = ValidateDomainName(entity.DomainName);
            var ldapValidation = ValidateLdapPath(entity.LdapPath);
            if(domainValidation)
            { 
                throw new Abstractions.Exceptions.ApiExcecuteException("Domain Name can not be duplicated.");
            }
            if (ldapValidation)
            {
                throw new Abstractions.Exceptions.ApiExcecuteException("LDAP Path can not be duplicated.");
            }

            return base.Add(entity);
        }

        /// <summary>
        /// Unlike in Add, the helpers here return true when the value is acceptable, hence the
        /// negated checks. An entity that keeps its own current name and path passes, while
        /// changing to a value held by another row throws.
        /// </summary>
        public override CompanyDomain Update(CompanyDomain entity)
        {
            _logger.Debug("CompanyDomainService.Update method calling.");
            var domainValidation = ValidateDomainName(entity.DomainId,entity.DomainName);
            var ldapValidation = ValidateLdapPath(entity.DomainId,entity.LdapPath);

            if (!domainValidation)
            {
                throw new Abstractions.Exceptions.ApiExcecuteException("Domain Name can not be duplicated.");
            }
            if (!ldapValidation)
            {
                throw new Abstractions.Exceptions.ApiExcecuteException("LDAP Path can not be duplicated.");
            }

            return base.Update(entity);
        }

        #region Private Methods

        /// <summary>
        /// True when any row, deleted or not, already has this domain name; Add treats true as a
        /// duplicate.
        /// </summary>
        private bool ValidateDomainName(string domainName)
        {
            _logger.Debug("CompanyDomainService.ValidateDomainName method calling.");
            var query = this._unitOfWork.GetRepository<CompanyDomain>().Queryable();
            var duplicateCount = query.Count(x => x.DomainName == domainName);
            _logger.Debug("CompanyDomainService.ValidateDomainName method called.");
            return duplicateCount > 0;
        }

        /// <summary>
        /// Same duplicate test as the name check, applied to the LDAP path.
        /// </summary>
        private bool ValidateLdapPath(string ldapPath)
        {
            _logger.Debug("CompanyDomainService.ValidateLdapPath method calling.");
            var query = this._unitOfWork.GetRepository<CompanyDomain>().Queryable();
            var duplicateCount = query.Count(x => x.LdapPath == ldapPath);
            _logger.Debug("CompanyDomainService.ValidateLdapPath method called.");
            return duplicateCount > 0;
        }

        /// <summary>
        /// Returns true (acceptable) when no row uses the name; otherwise it returns true only if
        /// the row with domainId has it. Example: with rows 1 'a' and 2 'b', updating id 1 to 'a'
        /// passes because the count is 1, to 'b' fails because the count for id 1 with 'b' is 0,
        /// and to 'c' passes because 'c' is unused.
        /// </summary>
        private bool ValidateDomainName(int domainId,string domainName)
        {
            _logger.Debug("CompanyDomainService.ValidateDomainName method calling.");
            var query = this._unitOfWork.GetRepository<CompanyDomain>().Queryable();
            var duplicateCount = query.Count(x => x.DomainId == domainId && x.DomainName == domainName);
            // Contains below checks the name against every stored row, deleted ones included.
            var allValues = query.Select(x => x.DomainName);
            if (!allValues.Contains(domainName))
            {
                return true;
            }
            _logger.Debug("CompanyDomainService.ValidateDomainName method called.");
            return duplicateCount > 0;
        }

        /// <summary>
        /// Same rule as the id-aware name check, applied to LdapPath: it passes when the path is
        /// unused or already belongs to the row being updated.
        /// </summary>
        private bool ValidateLdapPath(int domainId,string ldapPath)
        {
            _logger.Debug("CompanyDomainService.ValidateLdapPath method calling.");
            var query = this._unitOfWork.GetRepository<CompanyDomain>().Queryable();
            var duplicateCount = query.Count(x => x.DomainId == domainId && x.LdapPath == ldapPath);
            var allValues = query.Select(x => x.LdapPath);
            if (!allValues.Contains(ldapPath))
            {
                return true;
            }
            _logger.Debug("CompanyDomainService.ValidateLdapPath method called.");
            return duplicateCount > 0;
        }

        #endregion
    }
}
