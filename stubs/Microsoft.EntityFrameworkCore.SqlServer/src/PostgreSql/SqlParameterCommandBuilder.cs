// Stands in for SQL Server's raw SQL parameters: SqlParameters given to raw SQL
// become NpgsqlParameters of the same name and value.
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Internal;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Microsoft.EntityFrameworkCore.SqlServer.PostgreSql
{
    public class SqlParameterCommandBuilder : RawSqlCommandBuilder
    {
        public SqlParameterCommandBuilder(IRelationalCommandBuilderFactory relationalCommandBuilderFactory, ISqlGenerationHelper sqlGenerationHelper, IParameterNameGeneratorFactory parameterNameGeneratorFactory)
            : base(relationalCommandBuilderFactory, sqlGenerationHelper, parameterNameGeneratorFactory) { }

        public override RawSqlCommand Build(string sql, IEnumerable<object> parameters)
            => base.Build(sql, parameters.Select(p => p is SqlParameter s ? new NpgsqlParameter(s.ParameterName, s.Value ?? DBNull.Value) : p));
    }
}
