/*
 * Describes one driver station slot as a bindable view model: alliance and station, team,
 * readiness, link state, cards, bypass, disqualification and emergency stop state. It extends
 * INotifyPropertyChanged so bound views can react to changes. IsReady, CanBeEnabled,
 * TestTeamNumber and DSConfig are read-only; the other properties can be set.
 */
using RALVIDOR.Common.Base.Enums;
using System.ComponentModel;
using System.Windows.Media;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IStationViewModel : INotifyPropertyChanged
    {
        AllianceType Alliance { get; set; }

        StationType Station { get; set; }

        string WPAKey { get; set; }

        /// <summary>
        /// AllianceNumber and TeamNumber are nullable, so a slot can have neither.
        /// </summary>
        int? AllianceNumber { get; set; }

        MonitorStatusType MonitorStatus { get; set; }

        bool IsReady { get; }

        bool CanBeEnabled { get; }

        int? TeamNumber { get; set; }

        string TeamNumberDisplay { get; set; }

        Brush Foreground { get; set; }

        int TestTeamNumber { get; }

        bool IsBypassed { get; set; }

        bool IsDisqualified { get; set; }

        CardStatusType CardCarry { get; set; }

        CardStatusType Card { get; set; }

        WPAKeyStatusType? WPAKeyStatus { get; set; }

        bool DSLinkActive { get; set; }

        bool IsEStopPressed { get; set; }

        bool IsEStopped { get; set; }

        /// <summary>
        /// EStop takes a source string, but EStopSource, IsEStopPressed and IsEStopped are also
        /// settable directly, so stop state can be written without calling EStop.
        /// </summary>
        string EStopSource { get; set; }
        bool CanEStop { get; set; }

        void EStop(string source);

        bool LinkActive { get; set; }

        bool IsEnabled { get; set; }

        bool IsAuto { get; set; }

        DSStationStatus StationStatus { get; set; }

        IDriverStationConfig DSConfig { get; }
    }
}
