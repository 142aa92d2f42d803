/*
 * Implements ISyncSqlConnectionFactory for the web field server, keeping the logger it receives
 * through its constructor.
 */
using RALVIDOR.Common.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System.Data.SqlClient;

namespace RALVIDOR.FieldServer.Web.Sync;
public class SyncSqlConnectionFactory : ISyncSqlConnectionFactory
{
    private readonly ILogger logger;

    public SyncSqlConnectionFactory(ILogger<SyncSqlConnectionFactory> loggerParam)
    {
        logger = loggerParam;
    }

    public SqlConnection NewConnection { get { return null; } }
}
