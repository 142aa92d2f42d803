// Stands in for SQL Server's connection strings: turns one into an Npgsql connection
// string whose search path is the SQL Server database, lower-cased, as a schema.
using Npgsql;
using System;
using System.Data.Common;

namespace Microsoft.EntityFrameworkCore.SqlServer.PostgreSql
{
    public static class PostgreSqlConnectionString
    {
        /// <summary>The PostgreSQL database holding every schema, unless "PostgreSQL Database" names another.</summary>
        public const string DefaultDatabase = "ralvidor";

        public static string From(string sqlServerConnectionString)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = sqlServerConnectionString };
            var target = new NpgsqlConnectionStringBuilder { Database = DefaultDatabase };
            foreach (string key in source.Keys)
            {
                string value = Convert.ToString(source[key]);
                switch (key.ToLowerInvariant())
                {
                    case "data source": case "server": case "address": case "addr": case "network address":
                        // "tcp:host\instance,port": the instance has no meaning here.
                        string host = value.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) ? value.Substring(4) : value;
                        int comma = host.IndexOf(',');
                        if (comma >= 0) { target.Port = int.Parse(host.Substring(comma + 1)); host = host.Substring(0, comma); }
                        host = host.Split('\\')[0];
                        target.Host = host == "." || host == "(local)" ? "127.0.0.1" : host;
                        break;
                    case "initial catalog": case "database": target.SearchPath = value.ToLowerInvariant(); break;
                    case "user id": case "uid": case "user": target.Username = value; break;
                    case "password": case "pwd": target.Password = value; break;
                    case "connect timeout": case "connection timeout": case "timeout": target.Timeout = int.Parse(value); break;
                    case "postgresql database": target.Database = value; break;
                }
            }
            return target.ConnectionString;
        }

        /// <summary>The schema standing for the SQL Server database of an Npgsql connection string.</summary>
        public static string Schema(string npgsqlConnectionString)
            => new NpgsqlConnectionStringBuilder(npgsqlConnectionString).SearchPath;
    }
}
