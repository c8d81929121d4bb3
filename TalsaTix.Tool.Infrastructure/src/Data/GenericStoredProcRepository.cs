/*
 * Runs stored procedures through the context's raw SQL query API and maps result rows to the
 * requested type. Each call builds a CALL statement whose placeholders come from the parameter
 * names, plus a MySqlParameter array carrying the values, so both helpers read the same array in
 * the same order.
 */
using TalsaTix.Tool.Abstractions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MySql.Data.MySqlClient;
using TalsaTix.Tool.Abstractions.Repositories;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public class GenericStoredProcRepository : IGenericStoredProcRepository
    {
        private readonly IDataContext _dbContext;

        public GenericStoredProcRepository(IDataContext dbContext)
        {
            _dbContext = dbContext;
        }

        public TEntity ExecuteSingle<TEntity>(string procedureName, ProcParameter[] parameters)
        {
            var storedProcedureQuery = FormatProcSyntax(procedureName, parameters);
            var parameterQuery = GetParameterValues(parameters);
            // FirstOrDefault yields default(TEntity) when the procedure returns no rows.
            return _dbContext.Database.SqlQuery<TEntity>(storedProcedureQuery, parameterQuery).FirstOrDefault();
        }

        public IEnumerable<TEntity> ExecuteAll<TEntity>(string procedureName, ProcParameter[] parameters)
        {
            try
            {
                var storedProcedureQuery = FormatProcSyntax(procedureName, parameters);
                var parameterQuery = GetParameterValues(parameters);
                // ToList runs the query inside the try, so any failure, such as an unknown
                // procedure name, returns null rather than throwing, and callers must check for
                // null.
                return _dbContext.Database.SqlQuery<TEntity>(storedProcedureQuery, parameterQuery).ToList();
            }
            catch (Exception ex)
            {
                return null;
            }            
        }

        public long ExecuteNonQuery(string procedureName, ProcParameter[] parameters)
        {
            // Reads the first column of the first row as a long, or 0 when no row comes back.
            var returnData = _dbContext.Database.SqlQuery<long>(FormatProcSyntax(procedureName, parameters), GetParameterValues(parameters)).FirstOrDefault();

            return returnData;
        }
        #region "Not to be used"
        public DataTable ExecuteQuery(string procedureName, ProcParameter[] parameters)
        {
            return _dbContext.Database.SqlQuery<DataTable>(FormatProcSyntax(procedureName, parameters), GetParameterValues(parameters)).FirstOrDefault();
        }
        #endregion

        private string FormatProcSyntax(string procedureName, ProcParameter[] parameters)
        {
            var sqlQuery = string.Format("CALL {0} ", procedureName);

            // Each name gets exactly one leading @ whatever it had: "GetUser" with names "@id" and
            // "name" gives "CALL GetUser (@id,@name)", and a null name becomes a bare @.
            sqlQuery += "(" + string.Join(",", parameters.Select(p => "@" + (p.Name ?? string.Empty).TrimStart('@'))) + ")";

            return sqlQuery;

        }

        private MySqlParameter[] GetParameterValues(ProcParameter[] parameters)
        {
            var paramterValues = parameters.Select(p => new MySqlParameter
            {
                ParameterName = p.Name,
                Value = p.Value
            });

            return paramterValues.ToArray();
        }
    }
}
