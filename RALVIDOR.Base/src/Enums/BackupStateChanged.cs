/*
 * Lists backup and archive-upload state changes with implicit values counted from 0. Inserting a
 * member shifts the number of every member after it.
 */
namespace RALVIDOR.Base.Enums
{
    public enum BackupStateChanged
    {
        BackupPerformed_Incremental,
        BackupPerformed_Full,
        BackupPerformed_Failed,
        ArchiveUploadStarted,
        /// <summary>
        /// The ArchiveUploadProgress_ members take values 4 through 14. They sit between
        /// ArchiveUploadStarted (3) and ArchiveUploadFailed (15), with ArchiveUploadSuccess at 16.
        /// </summary>
        ArchiveUploadProgress_DistrictRankings,
        ArchiveUploadProgress_RALVIDORLogsSync,
        ArchiveUploadProgress_ScheduleSync,
        ArchiveUploadProgress_AlliancesSync,
        ArchiveUploadProgress_MatchResultsSync,
        ArchiveUploadProgress_TeamRankingsSync,
        ArchiveUploadProgress_AwardsSync,
        ArchiveUploadProgress_EventNoteSync,
        ArchiveUploadProgress_BackupStarted,
        ArchiveUploadProgress_AddingLogsToBackup,
        ArchiveUploadProgress_UploadStarted,
        ArchiveUploadFailed,
        ArchiveUploadSuccess
    }
}
