/*
 * Contract exposing one read-only property that supplies a SqlConnection to callers.
 */
using System.Data.SqlClient;

namespace RALVIDOR.SyncService.Base.Interfaces
{
    public interface ISyncSqlConnectionFactory {
        SqlConnection NewConnection { get; }
    }
}
