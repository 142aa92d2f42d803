/*
 * Match states take implicit numbers, from 0 for NoCurrentlyActiveEvent to 18 for
 * WaitingForMatchPreviewTO. Inserting a member shifts every later value, which matters wherever
 * these numbers are stored or compared.
 */
namespace RALVIDOR.Base.Enums
{
    public enum MatchStateType
    {
        NoCurrentlyActiveEvent,
        NoCurrentlyActiveTournamentLevel,
        WaitingForPrestart,
        WaitingForPrestartTO,
        Prestarting,
        PrestartingTO,
        WaitingForSetAudience,
        WaitingForSetAudienceTO,
        WaitingForMatchReady,
        WaitingForMatchStart,
        MatchAuto,
        MatchTransition,
        MatchTeleop,
        WaitingForCommit,
        WaitingForPostResults,
        TournamentLevelComplete,
        MatchCancelled,
        WaitingForMatchPreview,
        WaitingForMatchPreviewTO
    }
}
