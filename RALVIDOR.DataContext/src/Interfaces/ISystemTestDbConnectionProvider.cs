/*
 * Exposes a DbConnection for tests and, like the options provider, is disposable.
 */
using System;
using System.Data.Common;

namespace RALVIDOR.DataContext.Interfaces
{
    public interface ISystemTestDbConnectionProvider
        : IDisposable
    {
        DbConnection Connection { get; }
    }
}
