/*
 * Carries team ranking rows and event records in a DataResult subtype, using the same ranking row
 * type as RankDataResult.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class BackupRobotDataResult : DataResult
    {
        /// <summary>
        /// Starts null while thisEvent starts empty, so only Ranks needs a null check before it is
        /// enumerated.
        /// </summary>
        private List<TeamRankingViewModel> ranks = null;
        private List<FIRSTEventViewModel> thisEvent = new();

        public BackupRobotDataResult()
        {

        }

        public List<TeamRankingViewModel> Ranks
        {
            get => ranks; set => ranks = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
