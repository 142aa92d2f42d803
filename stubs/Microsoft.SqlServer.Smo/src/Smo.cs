// Stand-in for SQL Server Management Objects (ServerConnection, Smo.Server): runs a T-SQL script, batch by
// batch (split at GO lines), on the server of the connection it was given.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private readonly SqlConnection connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            connection = sqlConnection;
        }

        public int ExecuteNonQuery(string sqlCommand)
        {
            bool opened = connection.State != ConnectionState.Open;
            if (opened) connection.Open();
            try
            {
                int rows = 0;
                foreach (string batch in Regex.Split(sqlCommand, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length == 0) continue;
                    using (var command = new SqlCommand(batch, connection))
                    {
                        rows += Math.Max(0, command.ExecuteNonQuery());
                    }
                }
                return rows;
            }
            finally
            {
                if (opened) connection.Close();
            }
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(Common.ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
        }

        public Common.ServerConnection ConnectionContext { get; }
    }
}
