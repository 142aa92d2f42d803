/*
 * Contract for sending event results out. Awards, matches, rankings and the qualification and
 * elimination schedules each have an Upload method that returns nothing and an Export method that
 * returns a bool. Each method takes the event info plus the relevant lists. Two probes,
 * UploadFolderExists and TestInternetConnection, also return bools.
 */
using System.Collections.Generic;
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This service provides methods to upload and export event information
    /// </summary>
    public interface IFIRSTUploadService
    {
        void UploadAwards(FIRSTEventInfo eventInfo, List<AwardInfo> awards, List<TeamInfo> teams);

        bool ExportAwards(FIRSTEventInfo eventInfo, List<AwardInfo> awards, List<TeamInfo> teams);

        /// <summary>
        /// Qualification and elimination matches travel together in one call, whereas the schedule
        /// methods below each take a single list.
        /// </summary>
        void UploadMatches(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches);

        bool ExportMatches(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches);

        void UploadRanks(FIRSTEventInfo eventInfo, List<TeamRankingInfo> ranks);

        bool ExportRanks(FIRSTEventInfo eventInfo, List<TeamRankingInfo> ranks);

        void UploadElimSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches);

        bool ExportElimSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches);

        void UploadQualSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches);

        bool ExportQualSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches);

        bool UploadFolderExists(FIRSTEventInfo eventInfo);

        bool TestInternetConnection();
    }
}
