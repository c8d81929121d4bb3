/*
 * Groups repository changes into one database transaction, which begins as soon as the unit is
 * constructed. Repositories from GetRepository share its context, so callers change entities
 * through them, call Save to write the changes, then Commit; a failure in either step rolls back
 * and rethrows.
 */
using System;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Data.Entity;
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Infrastructure.Data
{
	public class UnitOfWork : IUnitOfWork
	{
        private readonly IDataContext _dbContext;
        private DbContextTransaction _dbTransaction;
        private bool disposed = false;

        public UnitOfWork(IDataContext dbContext)
		{
			this._dbContext = dbContext;
            _dbTransaction = this._dbContext.Database.BeginTransaction();
        }

        public IGenericRepository<TEntity> GetRepository<TEntity>() where TEntity : class
        {
            var repository = new GenericRepository<TEntity>(_dbContext);
            return repository;
        }

        public void Save()
        {
            try
            {
                _dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                // Rolling back discards everything written in this transaction, including earlier
                // successful saves of this unit.
                _dbTransaction.Rollback();
                throw;
            }
        }

        public void Commit() 
        {
            try
            {
                _dbTransaction.Commit();
            }
            catch (Exception ex)
            {                
                _dbTransaction.Rollback();
                throw;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }

            // Set in every case, so a repeated Dispose call does nothing further.
            disposed = true;
        }

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
