/*
 * Exposes a read-only DbConnection object, not a string, through a disposable provider.
 */
using System;
using System.Data.Common;

namespace RALVIDOR.DataModel.Interfaces
{
    public interface IAzureCentralTestDbConnectionProvider : IDisposable
    {
        DbConnection Connection { get; }
    }
}
