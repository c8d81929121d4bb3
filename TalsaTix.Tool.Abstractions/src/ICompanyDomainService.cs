using TalsaTix.Tool.Abstractions.DynamicForm;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Abstractions
{
    /// <summary>
    /// CRUD for company domains through the dynamic entity service.
    /// </summary>
    public interface ICompanyDomainService : IDynamicEntityCrudService<CompanyDomain>
    {
    }
}
