/*
 * Pairs district ranking rows with event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class DistrictRankEventDataResult : DataResult
    {
        /// <summary>
        /// Null until set, whereas Event is an empty list from construction, so only Ranks needs a
        /// null check before use.
        /// </summary>
        private List<DistrictRankingEventViewModel> ranks = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public DistrictRankEventDataResult()
        {
        }

        public List<DistrictRankingEventViewModel> Ranks
        {
            get => ranks; set => ranks = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
