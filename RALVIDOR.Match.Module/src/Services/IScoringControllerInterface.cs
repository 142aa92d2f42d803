/*
 * Contract for the scoring controller link. It has message types, one settable port for each of
 * the six alliance stations, and calls to send a team id, which returns a bool, to send a new
 * match and to initialize.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// The values are explicit, from 1 to 3, so 0 is not a named message type.
    /// </summary>
    public enum ScoreControllerMessageType
    {
        RALVIDORNewTeam = 1,
        ControllerNewTeamResponse = 2,
        ControllerScore = 3,
    };

    public interface IScoringControllerInterface
    {
        #region Properties

        int RedTeam1Port { get; set; }
        int RedTeam2Port { get; set; }
        int RedTeam3Port { get; set; }

        int BlueTeam1Port { get; set; }
        int BlueTeam2Port { get; set; }
        int BlueTeam3Port { get; set; }

        #endregion

        #region Methods

        bool SendTeamId(AllianceType alliance, StationType station, int teamId);
        void SendNewMatch(MatchInfo match);

        void Inititalize();

        #endregion
    }

}
