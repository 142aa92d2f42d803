// Stands in for SQL Server's database creator: a database is a schema of the one
// PostgreSQL database; byte[] row versions get a new 8-byte value on every insert and update.
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql;
using Npgsql.EntityFrameworkCore.PostgreSQL.Storage.Internal;
using System.Linq;

namespace Microsoft.EntityFrameworkCore.SqlServer.PostgreSql
{
    public class SchemaDatabaseCreator : NpgsqlDatabaseCreator
    {
        private readonly INpgsqlRelationalConnection connection;

        public SchemaDatabaseCreator(RelationalDatabaseCreatorDependencies dependencies, INpgsqlRelationalConnection connection, IRawSqlCommandBuilder rawSqlCommandBuilder)
            : base(dependencies, connection, rawSqlCommandBuilder)
        {
            this.connection = connection;
        }

        private string Schema => PostgreSqlConnectionString.Schema(connection.ConnectionString);

        /// <summary>The schema as a quoted identifier (embedded quotes doubled).</summary>
        private string QuotedSchema => "\"" + Schema.Replace("\"", "\"\"") + "\"";

        public override bool Exists()
            => base.Exists() && (bool)Execute("SELECT EXISTS (SELECT 1 FROM pg_namespace WHERE nspname = @schema)", true, new NpgsqlParameter("schema", Schema));

        public override void Create()
        {
            if (!base.Exists())
            {
                base.Create();
            }
            Execute($"CREATE SCHEMA IF NOT EXISTS {QuotedSchema}", false);
        }

        public override void Delete() => Execute($"DROP SCHEMA IF EXISTS {QuotedSchema} CASCADE", false);

        public override void CreateTables()
        {
            base.CreateTables();
            string schema = QuotedSchema;
            foreach (var entityType in Dependencies.Model.GetEntityTypes().Where(e => e.GetTableName() != null))
            {
                foreach (var property in entityType.GetProperties().Where(p => p.ClrType == typeof(byte[]) && p.IsConcurrencyToken && p.ValueGenerated == ValueGenerated.OnAddOrUpdate))
                {
                    string name = $"{schema}.\"{entityType.GetTableName()}_{property.GetColumnName()}\"";
                    Execute($"CREATE SEQUENCE IF NOT EXISTS {schema}.\"RowVersion\";"
                        + $"CREATE FUNCTION {name}() RETURNS trigger LANGUAGE plpgsql AS $$ BEGIN NEW.\"{property.GetColumnName()}\" := int8send(nextval('{schema.Replace("'", "''")}.\"RowVersion\"')); RETURN NEW; END $$;"
                        + $"CREATE TRIGGER \"{entityType.GetTableName()}_{property.GetColumnName()}\" BEFORE INSERT OR UPDATE ON {schema}.\"{entityType.GetTableName()}\" FOR EACH ROW EXECUTE FUNCTION {name}();", false);
                }
            }
        }

        private object Execute(string sql, bool scalar, params NpgsqlParameter[] parameters)
        {
            connection.Open();
            try
            {
                using (var command = connection.DbConnection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Parameters.AddRange(parameters);
                    return scalar ? command.ExecuteScalar() : command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
