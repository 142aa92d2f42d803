/*
 * Exposes a read-only DbConnection object through a disposable provider, matching the central test
 * variant.
 */
using System;
using System.Data.Common;

namespace RALVIDOR.DataModel.Interfaces
{
    public interface IAzureTestDbConnectionProvider: IDisposable
    {
        DbConnection Connection { get; }
    }
}
