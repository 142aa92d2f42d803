/*
 * Pairs schedule detail rows with event records in a DataResult subtype, using the row type that
 * ScheduleDataResult and MatchResultsReportResult also use.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class ScheduleByTeamResult : DataResult
    {
        /// <summary>
        /// Null until set, so Schedule must be checked before it is enumerated.
        /// </summary>
        private List<ScheduleDetailViewModel> schedule = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public ScheduleByTeamResult()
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
    }
}
