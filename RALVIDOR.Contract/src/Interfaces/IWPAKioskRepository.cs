/*
 * Repository side of the WPA kiosk: lists all WPA keys for the active event and the event
 * listings, and is disposable.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IWPAKioskRepository : IEventBaseRepository, IDisposable
    {
        List<WPAKeyExport> GetActiveEventAllWPAKeys();
        WPAKioskEventListings GetEventListings();
    }
}
