/*
 * Reads database views, or any SQL text the caller supplies, through the context's raw query API,
 * mapping rows to the requested type; every result is materialized with ToList or FirstOrDefault
 * before it is returned.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public class GenericViewRepository : IGenericViewRepository
    {
        private readonly IDataContext _dbContext;

        public GenericViewRepository(IDataContext dbContext)
        {
            _dbContext = dbContext;
        }

        public TEntity ExecuteSingle<TEntity>(string viewName)
        {
            return _dbContext.Database.SqlQuery<TEntity>(FormatViewSyntax(viewName)).FirstOrDefault();
        }

        public IEnumerable<TEntity> ExecuteAll<TEntity>(string viewName)
        {
            return _dbContext.Database.SqlQuery<TEntity>(FormatViewSyntax(viewName)).ToList();
        }

        public IEnumerable<TEntity> ExecuteCustomQuery<TEntity>(string sqlQueryString)
        {
            // The text runs unchanged and with no parameters.
            return _dbContext.Database.SqlQuery<TEntity>(sqlQueryString).ToList();
        }

        private string FormatViewSyntax(string viewName)
        {
            // The view name is inserted verbatim, so it must already be a valid table or view
            // identifier.
            var sqlQuery = string.Format("SELECT * FROM {0} ", viewName);
            return sqlQuery;
        }
    }
}
