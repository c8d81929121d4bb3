namespace TalsaTix.Tool.Abstractions
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    using TalsaTix.Tool.Abstractions.CustomAttributes;
    using TalsaTix.Tool.Abstractions.Entities;

    /// <summary>
    /// Entity framework data context
    /// </summary>
    [CoreAccessOnly]
    public interface IDataContext : IDisposable
    {
        /// <summary>
        /// Creates a DbEntityEntry object for a given entity.
        /// </summary>
        /// <param name="entity">entity</param>
        /// <returns>DbEntityEntry</returns>
        DbEntityEntry Entry(object entity);

        /// <summary>
        /// Creates DbSet for given entity
        /// </summary>
        /// <typeparam name="TEntity">entity type</typeparam>
        /// <returns>DbSet type</returns>
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        /// <summary>
        /// Saves all changes
        /// </summary>
        /// <returns>number of records affected</returns>
        int SaveChanges();

        /// <summary>
        /// Gets the database
        /// </summary>
        /// <value>
        /// Database
        /// </value>
        Database Database { get; }

        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        /// <value>
        /// The users.
        /// </value>
        DbSet<User> Users { get; set; }

        /// <summary>
        /// Gets or sets the groups.
        /// </summary>
        /// <value>
        /// The groups.
        /// </value>
        DbSet<Group> Groups { get; set; }

        /// <summary>
        /// Gets or sets the Audit DB Set
        /// </summary>
        /// <value>
        /// Audites
        /// </value>
        DbSet<Audit> Audits { get; set; }

        /// <summary>
        /// Error records go into this set; IErrorService.LogError takes the same ErrorInfo type.
        /// </summary>
        DbSet<ErrorInfo> ErrorInfos { get; set; }
    }
}
