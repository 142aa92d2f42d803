/*
 * Pairs team ranking rows with event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class RankDataResult : DataResult
    {
        /// <summary>
        /// Null on a new instance while the event list starts empty, so Ranks needs a null check
        /// before it is enumerated.
        /// </summary>
        private List<TeamRankingViewModel> ranks = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public RankDataResult()
        {
        }

        public List<TeamRankingViewModel> Ranks
        {
            get => ranks; set => ranks = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent;
            set => thisEvent = value;
        }
    }
}
