/*
 * Exposes a settable collection of field monitor data view models plus six independent version
 * warning flags, three for Blue stations and three for Red. Because the collection property has a
 * setter, the whole collection can be replaced, not just its contents.
 */
using System.Collections.ObjectModel;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IStationStatusViewModel
    {
        ObservableCollection<IFieldMonitorDataViewModel> StationStatus { get; set; }

        bool StationBlue1ShowVersionWarning { get; set; }

        bool StationBlue2ShowVersionWarning { get; set; }

        bool StationBlue3ShowVersionWarning { get; set; }

        bool StationRed1ShowVersionWarning { get; set; }

        bool StationRed2ShowVersionWarning { get; set; }

        bool StationRed3ShowVersionWarning { get; set; }
    }
}
