/*
 * Generic Web API base controller that forwards each CRUD call and the metadata request unchanged
 * to the IDynamicEntityCrudService<T> given to its constructor, then returns that service's result
 * as is, with no checks or mapping of its own. Every action is virtual, so a derived controller
 * can override one operation and keep the rest delegated.
 */
using TalsaTix.Tool.Abstractions.DynamicForm;
using TalsaTix.Tool.Abstractions.Entities;
using System.Collections.Generic;
using System.Web.Http;

namespace TalsaTix.Tool.Api.Controllers
{
    public class BaseDynamicEntityController<T>: ApiController where T: BaseAbstractEntity
    {

        private readonly IDynamicEntityCrudService<T> _dynamicEntityCrudService;
        public BaseDynamicEntityController(IDynamicEntityCrudService<T> dynamicEntityCrudService)
        {
            _dynamicEntityCrudService=dynamicEntityCrudService;
        }
        public virtual T Add(T entity)
        {
            var result = _dynamicEntityCrudService.Add(entity);
            return result;
        }
        public virtual T Update(T entity)
        {
            var result = _dynamicEntityCrudService.Update(entity);
            return result;
        }
        public virtual bool Delete(int id) 
        {
            return _dynamicEntityCrudService.Delete(id);
        }
        public virtual IEnumerable<T> GetAll() 
        {
            var entityList = _dynamicEntityCrudService.GetAll();
            return entityList;
        }
        /// <summary>
        /// The key is typed object rather than int as in Delete, so whatever key the service
        /// accepts is passed through untouched.
        /// </summary>
        public virtual T Get(object id) 
        {
            var entity = _dynamicEntityCrudService.Get(id);
            return entity;
        }

        public virtual DynamicEntityMetadata RetrieveEntityMetadata() 
        {
            return _dynamicEntityCrudService.GetEntityMetadata();
        }
    }
}
