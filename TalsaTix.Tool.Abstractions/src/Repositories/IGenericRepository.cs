/*
 * Declares generic data access for one entity class, marked CoreAccessOnly: a raw queryable, Get
 * overloads combining filter, ordering and included navigation properties, lookup by key, insert,
 * bulk copy from a DataTable, update, delete and lazy loading of a named reference collection.
 */
using TalsaTix.Tool.Abstractions.CustomAttributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace TalsaTix.Tool.Abstractions.Repositories
{
    [CoreAccessOnly]
    public interface IGenericRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Returns a queryable so callers can compose further operators before execution.
        /// </summary>
        IQueryable<TEntity> Queryable();

        IEnumerable<TEntity> Get();

        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter);

        IEnumerable<TEntity> Get(Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy);

        IEnumerable<TEntity> Get(string includeProperties);

        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy);

        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy, string includeProperties);

        TEntity GetById(object Id);

        TEntity Insert(TEntity entity);

        void BulkCopy(DataTable dtTable, string targetTableName);

        void Update(TEntity entity);

        void Delete(TEntity entity);

        void DeleteById(TEntity Id);

        void LazyLoad(TEntity entity, string referencCollectionName);
    }
}
