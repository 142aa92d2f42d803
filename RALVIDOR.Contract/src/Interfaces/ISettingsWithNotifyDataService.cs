using System;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Settings data service that also tells the other programs (through the hub) when a system
    /// config value changes. Dispose detaches it from the hub.
    /// </summary>
    public interface ISettingsWithNotifyDataService : ISettingsDataService, IDisposable
    {
    }
}
