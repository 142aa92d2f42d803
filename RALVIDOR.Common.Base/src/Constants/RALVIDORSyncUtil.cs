/*
 * Gathers constants for sync scopes and cache sizing: scope names for logs, match data, schedules,
 * awards, rankings, alliances, notes, participants, base data, events, teams and registrations,
 * plus judging scopes each paired with a Template name.
 */
namespace RALVIDOR.Common.Base.Constants
{
    /// <summary>
    /// As const values these are copied into every assembly that uses them, so a changed value
    /// takes effect there only after that assembly is rebuilt.
    /// </summary>
    public static class RALVIDORSyncUtil
    {
        public const int MemoryDataCacheSizeInKb = 1000; //1MB, 

        /// <summary>
        /// A composite format with two placeholders: string.Format(FULL_SCOPE_FORMAT, "Base",
        /// "Teams") gives "Base_Teams".
        /// </summary>
        public const string FULL_SCOPE_FORMAT = "{0}_{1}";

        public const string RALVIDORLogsScope = "RALVIDORLog";

        public const string MatchResultsScope = "MatchResults";

        public const string SchedulesScope = "Schedules";

        public const string AwardAssignmentsScope = "AwardAssignments";

        public const string TeamRankingsScope = "TeamRankings";

        public const string AlliancesScope = "Alliances";

        public const string EventNotesScope = "EventNotes";

        public const string EventParticipantsScope = "EventParticipants";


        public const string BaseScope = "Base";

        public const string EventsScope = "Events";

        public const string TeamsScope = "Teams";

        public const string RegistrationsScope = "Registrations";

        #region Judging

        public const string AwardAssignmentJudgesTemplate = "AwardAssignmentJudgesTemplate";

        public const string AwardAssignmentJudgesScope = "AwardAssignmentJudges";

        public const string HistoricalNotesTemplate = "HistoricalNotesTemplate";

        public const string HistoricalNotesScope = "HistoricalNotes";

        public const string HistoricalAwardsTemplate = "HistoricalAwardsTemplate";

        public const string HistoricalAwardsScope = "HistoricalAwards";


        #endregion
    }
}
