using RALVIDOR.Common.Contract;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Adds the team's approved avatar image to the base audience team entry.
    /// </summary>
    public class AudienceTeamAvatars : AudienceMatchTeam
    {
        public string Avatar { get; set; }
    }
}
