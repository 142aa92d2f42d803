/*
 * Pairs a list of TeamListWPAViewModel rows with event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{

    internal class TeamListWPAReportResult : DataResult
    {
        /// <summary>
        /// Null until set, while the event list starts empty, and TeamWPAs reads and writes this
        /// field directly.
        /// </summary>
        private List<TeamListWPAViewModel> team_wpas = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public TeamListWPAReportResult()
        {
        }

        public List<TeamListWPAViewModel> TeamWPAs
        {
            get => team_wpas;
            set => team_wpas = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent;
            set => thisEvent = value;
        }
    }
}
