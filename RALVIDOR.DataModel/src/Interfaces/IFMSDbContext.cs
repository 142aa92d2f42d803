using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;

namespace RALVIDOR.DataModel.Interfaces
{
    /// <summary>
    /// What every database context offers its callers: the database, saving and entries, and
    /// creating the database and its tables when they are missing.
    /// </summary>
    public interface IFMSDbContext : IDisposable
    {
        DatabaseFacade Database { get; }
        int SaveChanges();
        EntityEntry Entry(object entity);
        EntityEntry<T> Entry<T>(T entity) where T : class;

        bool DbExists { get; }
        void CreateDb();
        void CreateDbTables(bool forceCreate = false);
    }
}
