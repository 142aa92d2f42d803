using Microsoft.Synchronization.Data.SqlServer;
using System.Data.SqlClient;

namespace SyncServiceLib.Interfaces
{
    /// <summary>
    /// Creates the Sync Framework provider of one scope on a connection.
    /// </summary>
    public interface ISyncSqlSyncProviderFactory
    {
        SqlSyncProvider NewSqlSyncProvider(string scopeParam, SqlConnection connectionParam);
    }
}
