namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Each TO member sits one above its base state. An unset value is NoCurrentlyActiveEvent.
    /// </summary>
    public enum MatchStateType
    {
        NoCurrentlyActiveEvent = 0,
        NoCurrentlyActiveTournamentLevel = 1,
        WaitingForPrestart = 2,
        WaitingForPrestartTO = 3,
        Prestarting = 4,
        PrestartingTO = 5,
        WaitingForSetAudience = 6,
        WaitingForSetAudienceTO = 7,
        WaitingForMatchReady = 8,
        WaitingForMatchStart = 9,
        GameSpecificData = 10,
        MatchAuto = 11,
        MatchTransition = 12,
        MatchTeleop = 13,
        WaitingForCommit = 14,
        WaitingForPostResults = 15,
        TournamentLevelComplete = 16,
        MatchCancelled = 17,
        WaitingForMatchPreview = 18,
        WaitingForMatchPreviewTO = 19,
        Running = 20,
        ScoreUnderReview = 21,
        FieldElementUnderReview = 22
    }
}
