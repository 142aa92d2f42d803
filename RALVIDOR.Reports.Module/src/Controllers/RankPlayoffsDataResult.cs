/*
 * Holds alliance ranking rows and event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class RankPlayoffsDataResult : DataResult
    {
        /// <summary>
        /// Null until a list is assigned through Ranks, while thisEvent starts empty, so only Ranks
        /// needs a null check.
        /// </summary>
        private List<AllianceRankingViewModel> ranks = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public RankPlayoffsDataResult()
        {
        }

        public List<AllianceRankingViewModel> Ranks
        {
            get => ranks; set => ranks = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
