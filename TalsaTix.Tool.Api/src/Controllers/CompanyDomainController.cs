/*
 * Exposes company domain records over HTTP by routing each action to the inherited dynamic entity
 * controller, which receives the service at construction. Save picks insert or update from the
 * key, and the listing is sorted here before it is returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DynamicForm;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("CompanyDomain")]
    public class CompanyDomainController : BaseDynamicEntityController<CompanyDomain>
    {

        public CompanyDomainController(ICompanyDomainService companyDomainService)
            : base(companyDomainService) { }

        [Route("save")]
        [HttpPost]
        public CompanyDomain Save(CompanyDomain entity)
        {
            // A DomainId of 0 marks a record not yet stored, so it goes to Add; any other value,
            // e.g. 7, goes to Update for that key.
            return entity.DomainId == 0 ? base.Add(entity) : base.Update(entity);
        }
        [Route("")]
        [HttpPost]
        public override IEnumerable<CompanyDomain> GetAll()
        {
            // Sorts ascending by DomainId; OrderBy is deferred, so the sort runs when the result
            // is enumerated during serialization.
            return base.GetAll().OrderBy(x => x.DomainId);
        }
        [Route("{id}")]
        [HttpGet]
        public CompanyDomain Get(int id)
        {
            return base.Get(id);
        }
        [Route("delete/{id}")]
        [HttpGet]
        public override bool Delete(int id)
        {
            return base.Delete(id);
        }
        [Route("metadata")]
        [HttpGet]
        public override DynamicEntityMetadata RetrieveEntityMetadata()
        {
            return base.RetrieveEntityMetadata();
        }
    }
}
