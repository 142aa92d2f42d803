using System.Data.SqlClient;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Supplies SQL connections for sync work.
    /// </summary>
    public interface ISyncSqlConnectionFactory
    {
        /// <summary>
        /// Gets a new db connection from the factory
        /// </summary>
        SqlConnection NewConnection { get; }
    }
}
