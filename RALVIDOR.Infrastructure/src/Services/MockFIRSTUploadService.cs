using System.Collections.Generic;
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    public class MockFIRSTUploadService : IFIRSTUploadService
    {
        #region IFIRSTUploadService Members
        public void UploadAwards(FIRSTEventInfo eventInfo, List<AwardInfo> awards, List<TeamInfo> teams)
        {
        }

        public void UploadMatches(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches)
        {
        }

        public void UploadRanks(FIRSTEventInfo eventInfo, List<TeamRankingInfo> ranks)
        {
        }

        public void UploadElimSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches)
        {
        }

        public void UploadQualSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches)
        {
        }

        /// <summary>
        /// Reports the upload folder as present for any event, including null, because the argument
        /// is never read.
        /// </summary>
        public bool UploadFolderExists(FIRSTEventInfo eventInfo)
        {
            return true;
        }

        public bool TestInternetConnection()
        {
            return true;
        }

        /// <summary>
        /// Export methods report success without producing any output.
        /// </summary>
        public bool ExportAwards(FIRSTEventInfo eventInfo, List<AwardInfo> awards, List<TeamInfo> teams)
        {
            return true;
        }

        public bool ExportMatches(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches)
        {
            return true;
        }

        public bool ExportRanks(FIRSTEventInfo eventInfo, List<TeamRankingInfo> ranks)
        {
            return true;
        }

        public bool ExportElimSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches)
        {
            return true;
        }

        public bool ExportQualSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> matches)
        {
            return true;
        }
        #endregion
    }
}
