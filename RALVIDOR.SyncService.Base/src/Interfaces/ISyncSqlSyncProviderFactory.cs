/*
 * Builds a Sync Framework SqlSyncProvider for a named scope over a caller-supplied SqlConnection.
 */
using Microsoft.Synchronization.Data.SqlServer;
using System.Data.SqlClient;

namespace RALVIDOR.SyncService.Base.Interfaces
{
    public interface ISyncSqlSyncProviderFactory
    {
        SqlSyncProvider NewSqlSyncProvider(string scopeParam, SqlConnection connectionParam);
    }
}
