/*
 * Contract for driving the PLC. Calls switch sounds, the match running, pause and reset flags, the
 * center lights, per-station fault and light states, and the score lights. Each call returns a
 * bool, and ErrorMessage is read-only.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// The values start at 1, so a default-initialized MatchStatusEnum holds 0, which matches no
    /// named member.
    /// </summary>
    public enum MatchStatusEnum
    {
        RedAllianceReady = 1,
        BlueAllianceReady = 2,
        MatchReady = 3,
        MatchActive = 4
    }

    public interface IPLCService
    {
        bool Initialize();

        bool Initialized
        {
            get;
            set;
        }

        string ErrorMessage
        {
            get;
        }

        bool CheckEStop();

        bool Sound(int soundNumber, bool newValue);

        bool MatchRunning(bool newValue);

        bool MatchPause(bool newValue);

        bool FieldReset(bool newValue);

        bool Reset(bool newValue);

        /// <summary>
        /// The green light takes a MatchActiveLightState, while the red and blue lights take an
        /// ArenaLightState.
        /// </summary>
        bool CenterFieldGreenLight(MatchActiveLightState newLightState);

        bool CenterFieldRedLight(ArenaLightState newLightState);

        bool CenterFieldBlueLight(ArenaLightState newLightState);

        bool StationFault(AllianceType alliance, StationType station, bool newValue);

        bool RobotFault(AllianceType alliance, StationType station, bool newValue);

        bool StationLight(AllianceType alliance, StationType station, bool newValue);

        bool StationLightFast(AllianceType alliance, StationType station, bool newValue);

        bool StationLightSlow(AllianceType alliance, StationType station, bool newValue);

        bool ScoreLight(AllianceType alliance, bool newValue);

        bool MatchReset(MatchInfo match);

        bool SpareSCCE(int spare);

        bool SpareScore(int spare);

    }
}
