/*
 * Exposes a database connection through a disposable provider abstraction.
 */
using System;
using System.Data.Common;

namespace RALVIDOR.DataContext.Interfaces
{
    public interface IEventTestDbConnectionProvider : IDisposable
    {
        DbConnection Connection { get; }
    }
}
