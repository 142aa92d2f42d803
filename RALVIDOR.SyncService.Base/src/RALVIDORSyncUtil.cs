/*
 * Holds shared sync constants: a cache size in kilobytes, a two-part scope format string and fixed
 * scope names.
 */
using System;

namespace RALVIDOR.SyncService.Base
{
    public static class RALVIDORSyncUtil 
    {
        /// <summary>
        /// Being const, this value is compiled into callers, so changing it means rebuilding them.
        /// </summary>
        public const Int32 MemoryDataCacheSizeInKb = 1000;

        /// <summary>
        /// Composite format joining two arguments with an underscore; string.Format with "Base" and
        /// "Teams" gives "Base_Teams".
        /// </summary>
        public const String FULL_SCOPE_FORMAT = "{0}_{1}";
        public const String RALVIDORLogsScope = "RALVIDORLog";
        public const String MatchResultsScope = "MatchResults";
        public const String SchedulesScope = "Schedules";
        public const String AwardAssignmentsScope = "AwardAssignments";
        public const String TeamRankingsScope = "TeamRankings";
        public const String AlliancesScope = "Alliances";
        public const String EventNotesScope = "EventNotes";
        public const String EventParticipantsScope = "EventParticipants";
        public const String BaseScope = "Base";
        public const String EventsScope = "Events";
        public const String TeamsScope = "Teams";
        public const String RegistrationsScope = "Registrations";
        public const String HistoricalDataTemplate = "HistoricalDataTemplate";
        public const String HistoricalDataScope = "HistoricalData";
    }
}
