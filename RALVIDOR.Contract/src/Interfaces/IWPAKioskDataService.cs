/*
 * Adds WPA key lookup by PIN and an event list to the event base data service.
 */
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IWPAKioskDataService : IEventBaseDataService
    {
        WPAKioskResult GetWpaKeysForCurrentEvent(string pin);
        WPAKioskEventListings GetEventList();
    }
}
