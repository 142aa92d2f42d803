using Microsoft.Synchronization.Data.SqlServer;
using System.Data.SqlClient;

namespace RALVIDOR.FieldServer.Web.Sync;
public partial class SyncSqlSyncProviderFactory
{
    public SqlSyncProvider NewSqlSyncProvider(string scopeParam, SqlConnection connectionParam)
    {
        return new SqlSyncProvider(scopeParam, connectionParam);
    }
}
