namespace RALVIDOR.Reports.Module.Controllers
{
    // Result codes of the report workers. The completion handlers read them as numbers: 1 is a
    // failure (an error box), any other code shows the report.

    public enum AwardEligReportProcessResult
    {
        GetAwardEligReportSuccess = 0,
        FailedNoEvent = 1
    }

    /// <summary>
    /// 2 and 3 pick the four-team or the standard announcer layout; every other code is a failure.
    /// </summary>
    public enum AnnouncersProcessResult
    {
        Success = 0,
        Failed = 1,
        SuccessFourTeamAnnouncerSchedule = 2,
        SuccessStandardAnnouncerSchedule = 3,
        FailedNoEvent = 4
    }

    public enum AwardScriptProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum AwardsProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum BackupRobotsProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum BracketProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum BypassProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum CardsProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum CouponsProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum CycleProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum EventProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum LineupCardProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum MatchResultsProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum RankProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum ScheduleProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum ScheduleByTeamProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum SignProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }

    public enum TeamsProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum TeamsWPAProcessResult
    {
        Success = 0,
        Failed = 1
    }

    public enum WildcardProcessResult
    {
        Success = 0,
        Failed = 1,
        FailedNoEvent = 1
    }
}
