/*
 * Adds an avatar string to the team record inherited from AudienceMatchTeam.
 */
using RALVIDOR.Common.Contract;

namespace RALVIDOR.GameSpecific.S2018
{
    public class AudienceTeamAvatars : AudienceMatchTeam
    {
        public string Avatar { get; set; }

    }
}
