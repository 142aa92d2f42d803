using RALVIDOR.Common.Contract;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    /// <summary>
    /// The playoff match result; the first team of each alliance carries the alliance number.
    /// </summary>
    public class MatchResultPlayoffViewModel : MatchResultViewModel<AudiencePlayoffTeam>
    {
    }
}
