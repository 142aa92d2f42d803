/*
 * Per-station driver station settings: team, alliance, station, WPA key and its status, bypass,
 * disqualification and card state. All of them are read-only except the settable IsTestRobot flag.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IDriverStationConfig
    {
        int TeamNumber { get; }
        Common.Base.Enums.AllianceType Alliance { get; }
        Common.Base.Enums.StationType Station { get; }

        string WPAKey { get; }

        Common.Base.Enums.WPAKeyStatusType WPAKeyStatus { get; }

        bool IsBypassed { get; }
        bool IsDisqualified { get; }

        bool IsTestRobot { get; set; }
        Common.Base.Enums.CardStatusType CardCarry { get; }


    }
}
