using System;

namespace RALVIDOR.DataModel.Interfaces
{
    /// <summary>
    /// Supplies the connection string for the system database.
    /// </summary>
    public interface ISystemDbConnectionStringProvider : IDisposable
    {
        string ConnectionString { get; }
    }
}
