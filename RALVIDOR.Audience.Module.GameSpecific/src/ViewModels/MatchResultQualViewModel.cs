using RALVIDOR.Common.Contract;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    /// <summary>
    /// The qualification match result; the teams of each alliance are ordered by station.
    /// </summary>
    public class MatchResultQualViewModel : MatchResultViewModel<AudienceRegularTeam>
    {
    }
}
