using System;

namespace RALVIDOR.DataModel.Interfaces
{
    /// <summary>
    /// Supplies the connection string for the currently active event database.
    /// </summary>
    public interface IEventDbConnectionStringProvider : IDisposable
    {
        string ConnectionString { get; }
    }
}
