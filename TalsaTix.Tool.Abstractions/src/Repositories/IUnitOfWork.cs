/*
 * Hands out generic repositories per entity type and exposes separate Save and Commit calls.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;

namespace TalsaTix.Tool.Abstractions.Repositories
{
    [CoreAccessOnly]
    public interface IUnitOfWork
    {
        IGenericRepository<TEntity> GetRepository<TEntity>() where TEntity : class;

        void Save();

        void Commit();
    }
}
