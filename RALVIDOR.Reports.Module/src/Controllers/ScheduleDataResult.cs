/*
 * Holds schedule detail rows, event records and a tournament level in a DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class ScheduleDataResult : DataResult
    {
        /// <summary>
        /// Starts empty rather than null, so a result with no rows enumerates cleanly, whereas the
        /// same row type starts null in ScheduleByTeamResult and MatchResultsReportResult.
        /// </summary>
        private List<ScheduleDetailViewModel> schedule = new();

        private List<FIRSTEventViewModel> thisEvent = new();

        public ScheduleDataResult()
        {
        }

        public List<ScheduleDetailViewModel> Schedule
        {
            get => schedule; set => schedule = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent;
            set => thisEvent = value;
        }
        /// <summary>
        /// Auto-property that keeps its enum default until assigned.
        /// </summary>
        public TournamentLevel tourneyLevel { get; set; }
    }
}
