/*
 * Contract for driver station handling around CurrentMatch. It covers setup for everything, for
 * each period or for one station, starting and stopping the match, enable and e-stop per station,
 * a count of invalid packets, and Close.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Callback signature for status reports that carry a DSToRALVIDORStatusInfo.
    /// </summary>
    public delegate void OnDSStatusChanged(DSToRALVIDORStatusInfo info);

    public interface IDriverStationService
    {
        MatchInfo CurrentMatch
        {
            get;
            set;
        }

        long InvalidPacketCountReceived
        {
            get;
        }
        bool Initialize();
        bool MatchStart();

        bool MatchStop();

        bool InitializeTeleop();

        bool InitializeAuto();
        /// <summary>
        /// InitializeStation takes ints for alliance and station, while SetEnable and SetEstop take
        /// the Contract enums.
        /// </summary>
        bool InitializeStation(int alliance, int station);

        void SetEnable(AllianceType alliance, StationType station, bool newValue);

        void SetEstop(AllianceType alliance, StationType station, bool newValue);

        void Close();
    }
}
