/*
 * Lists the video switch choices. The first fourteen take implicit values 0 to 13, so the explicit
 * Countdown = 14 continues the run through to 16.
 */
namespace RALVIDOR.Base.Enums
{
    public enum VideoSwitchOptions
    {
        Background,
        MatchPreview,
        VideoOnly,
        VideoAndScore,
        MatchResult,
        Rankings,
        Alliance,
        AllianceHybrid,
        AvailableTeams,
        Bracket,
        Timeout,
        Award,
        AwardAssignment,
        WifiReminder,
        Countdown = 14,
        BackgroundSrcVideo = 15,
        BackgroundDestinationVideo = 16,
    }
}
