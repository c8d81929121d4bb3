/*
 * Declares reading entities from a database view by name, singly or as a sequence, and running an
 * arbitrary SQL query string.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System.Collections.Generic;

namespace TalsaTix.Tool.Abstractions.Repositories
{
    [CoreAccessOnly]
    public interface IGenericViewRepository
    {
        TEntity ExecuteSingle<TEntity>(string viewName);

        IEnumerable<TEntity> ExecuteAll<TEntity>(string viewName);

        IEnumerable<TEntity> ExecuteCustomQuery<TEntity>(string sqlQueryString);
    }
}
