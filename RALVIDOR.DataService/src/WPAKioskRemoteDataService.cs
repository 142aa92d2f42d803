using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using System;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// The kiosk calls of the remote variant; the web server serves them as download/{pin} and
    /// eventlist under API_PREFIX.
    /// </summary>
    public partial class WPAKioskRemoteDataService
    {
        public WPAKioskResult GetWpaKeysForCurrentEvent(String pin)
        {
            return getRoute<WPAKioskResult>(String.IsNullOrEmpty(pin) ? "download" : "download/" + Uri.EscapeDataString(pin));
        }

        public WPAKioskEventListings GetEventList()
        {
            return getRoute<WPAKioskEventListings>("eventlist");
        }
    }
}
