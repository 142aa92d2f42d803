/*
 * Same shape as the central string provider: a disposable object exposing a read-only connection
 * string.
 */
using System;

namespace RALVIDOR.DataModel.Interfaces
{
    public interface IAzureDbConnectionStringProvider : IDisposable
    {
        string ConnectionString { get; }
    }
}
