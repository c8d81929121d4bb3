/*
 * Wraps one entity set of a shared data context in query, insert, update and delete helpers. The
 * Get overloads build IQueryable chains over the set, applying filter, then includes, then
 * ordering, and return them as IEnumerable, so no SQL runs until the caller enumerates the result.
 * Insert, Update, Delete and DeleteById only change entity state in the context, and nothing
 * reaches the database until SaveChanges is called on that context, for example through the unit
 * of work that created this repository. BulkCopy instead writes straight to the server.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;
using TalsaTix.Tool.Abstractions.Entities;
using System.Configuration;
using System.Data.SqlClient;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public class GenericRepository<TEntity> : IGenericRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Any repository built on the same context sees and saves the same tracked changes.
        /// </summary>
        private readonly IDataContext _dbContext;

        private readonly DbSet<TEntity> _dbSet;

        public GenericRepository(IDataContext dbContext)
        {
            _dbContext = dbContext;
            _dbSet = dbContext.Set<TEntity>();
        }

        public IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter)
        {
            IQueryable<TEntity> query = _dbSet;
            query = query.Where(filter);
            // Returned unexecuted; each enumeration of the result sends the query again.
            return query;
        }

        public IEnumerable<TEntity> Get(Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy)
        {
            IQueryable<TEntity> query = _dbSet;
            query = orderBy(query);
            return query;
        }

        public IEnumerable<TEntity> Get(string includeProperties)
        {
            IQueryable<TEntity> query = _dbSet;
            // Each comma-separated name becomes one Include call, so "Orders,Orders.Lines" gives
            // two; empty entries are dropped, so an empty string adds no includes, and names are
            // not trimmed.
            foreach (var includeProperty in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public IEnumerable<TEntity> Get(
            Expression<Func<TEntity, bool>> filter,
            Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy)
        {
            IQueryable<TEntity> query = _dbSet;
            query = query.Where(filter);
            query = orderBy(query);
            return query;
        }

        public virtual IEnumerable<TEntity> Get(
          Expression<Func<TEntity, bool>> filter,
          Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy, string includeProperties)
        {
            IQueryable<TEntity> query = _dbSet;
            query = query.Where(filter);
            foreach (var includeProperty in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }
            return orderBy(query);
        }

        public virtual IEnumerable<TEntity> Get()
        {
            IQueryable<TEntity> query = _dbSet;

            return query;
        }

        public virtual IQueryable<TEntity> Queryable()
        {
            IQueryable<TEntity> query = _dbSet.AsQueryable();

            return query;
        }

        public virtual TEntity GetById(object Id)
        {
            // Find returns an entity the context already tracks without querying, otherwise looks
            // the row up by primary key, and returns null when no row matches.
            return _dbSet.Find(Id);
        }

        public virtual TEntity Insert(TEntity entity)
        {
            // Add marks the entity Added and returns the same instance; its row is inserted only
            // when SaveChanges runs.
            return _dbSet.Add(entity);
        }

        /// <summary>
        /// Opens its own connection from the TalsaTixConnection string rather than using
        /// _dbContext, so these rows are outside any UnitOfWork transaction.
        /// </summary>
        public virtual void BulkCopy(DataTable dtTable, string targetTableName)
        {
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(ConfigurationManager.ConnectionStrings["TalsaTixConnection"].ToString(), SqlBulkCopyOptions.TableLock))
            {
                bulkCopy.DestinationTableName = targetTableName;
                // Sends all rows as a single batch, while TableLock holds a bulk update lock on
                // the target table for the copy.
                bulkCopy.BatchSize = dtTable.Rows.Count;
                bulkCopy.WriteToServer(dtTable);
                bulkCopy.Close();
            }
        }

        public virtual void Update(TEntity entity)
        {
            // A detached entity must be attached before its state can be set; Modified then marks
            // every property changed, so SaveChanges writes all columns, not only edited ones.
            if (_dbContext.Entry(entity).State == EntityState.Detached)
            {
                _dbSet.Attach(entity);
            }
            _dbContext.Entry(entity).State = EntityState.Modified;
        }

        public virtual void Delete(TEntity entity)
        {
            if (_dbContext.Entry(entity).State == EntityState.Detached)
            {
                _dbSet.Attach(entity);
            }
            // Remove needs a tracked entity, hence the attach above; the row is deleted on
            // SaveChanges.
            _dbSet.Remove(entity);
        }

        public virtual void DeleteById(TEntity entity)
        {
            if (_dbContext.Entry(entity).State == EntityState.Detached)
            {
                _dbSet.Attach(entity);
            }
            // Reaches the same Deleted state as Delete by setting it directly instead of calling
            // Remove.
            _dbContext.Entry(entity).State = EntityState.Deleted;
        }

        public virtual void LazyLoad(TEntity entity, string referencCollectionName)
        {
            // The name must match a collection navigation property on TEntity; Load queries the
            // related rows into the context at once.
            _dbContext.Entry(entity).Collection(referencCollectionName).Load();
        }
    }
}
