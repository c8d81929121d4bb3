/*
 * Declares list, metadata and CRUD calls for one BaseAbstractEntity type; Get accepts any id
 * object, Delete only an int.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.Collections.Generic;

namespace TalsaTix.Tool.Abstractions.DynamicForm
{
    public interface IDynamicEntityCrudService<T> where T : BaseAbstractEntity
    {
        IEnumerable<T> GetAll();

        DynamicEntityMetadata GetEntityMetadata();

        T Add(T entity);

        T Update(T entity);

        T Get(object id);

        bool Delete(int id);
    }
}
