/*
 * Exposes a read-only connection string through a disposable provider object.
 */
using System;
using System.Data.SqlClient;

namespace RALVIDOR.DataModel.Interfaces
{
    public interface IAzureCentralDbConnectionStringProvider : IDisposable
    {
        string ConnectionString { get; }
    }
}
