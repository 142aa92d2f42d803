/*
 * Carries schedule detail rows, event records and a tournament level in a DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class MatchResultsReportResult : DataResult
    {
        /// <summary>
        /// Null until assigned, unlike the schedule list in ScheduleDataResult, which starts empty,
        /// so readers of Schedule here must handle null.
        /// </summary>
        private List<ScheduleDetailViewModel> schedule = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public MatchResultsReportResult()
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
        /// Keeps the enum default until a caller sets it.
        /// </summary>
        public TournamentLevel tourneyLevel { get; set; }
    }
}
