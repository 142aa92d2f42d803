/*
 * Holds the values the service's teleop getters expose: switch and scale ownership as seconds plus
 * milliseconds, boost in seconds only, and effective and entry endgame states for three robots.
 */
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces {
    public interface ITeleopPLC {
        int SwitchOwnership_Sec { get; set; }

        int SwitchOwnership_ms { get; set; }

        int ScaleOwnership_Sec { get; set; }

        int ScaleOwnership_ms { get; set; }

        int SwitchOwnership_Boost_Sec { get; set; }

        int ScaleOwnership_Boost_Sec { get; set; }

        EndGameType Endgame_Robot1Effective { get; set; }

        EndGameType Endgame_Robot2Effective { get; set; }

        EndGameType Endgame_Robot3Effective { get; set; }

        EndGameType Endgame_Robot1Entry { get; set; }

        EndGameType Endgame_Robot2Entry { get; set; }

        EndGameType Endgame_Robot3Entry { get; set; }
    }
}
