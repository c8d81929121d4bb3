/*
 * Declares stored procedure execution by name with ProcParameter arrays, mapping results to one
 * entity, a sequence of entities, a long from a non-query call, or a raw DataTable.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System.Collections.Generic;
using System.Data;

namespace TalsaTix.Tool.Abstractions.Repositories
{
    [CoreAccessOnly]
    public interface IGenericStoredProcRepository
    {
        TEntity ExecuteSingle<TEntity>(string procedureName, ProcParameter[] parameters);

        IEnumerable<TEntity> ExecuteAll<TEntity>(string procedureName, ProcParameter[] parameters);

        long ExecuteNonQuery(string procedureName, ProcParameter[] parameters);

        DataTable ExecuteQuery(string procedureName, ProcParameter[] parameters);
    }
}
