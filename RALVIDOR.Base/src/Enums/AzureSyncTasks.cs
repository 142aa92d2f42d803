/*
 * Bit flags for sync tasks, combined with | so that one value can request several tasks. Each
 * member is a distinct power of two.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum AzureSyncTasks
    {
        BaseDownload = 1,
        EventsDownload = 2,
        TeamsDownload = 4,
        RegistrationsDownload = 8,
        SchedulesUpload = 16,
        MatchResultsUpload = 32,
        TeamRankingsUpload = 64,
        AwardAssignmentsUpload = 128,
        AlliancesUpload = 256,
        RALVIDORLogsUpload = 512,
        EventNotesUpload = 1024,
        /// <summary>
        /// No member uses 2048, so the bits jump here from 1024 to 4096. For example, BaseDownload
        /// | EventsDownload is 3.
        /// </summary>
        DropSystemScope = 4096,
        DropCurrentEventScope = 8192,
        HistoricalAwardsDataDownload = 16384,
        HistoricalNotesDataDownload = 32768,
        EventParticipantsUpload = 65536,
        AwardAssignmentJudgesDownload = 131072
    }
}
