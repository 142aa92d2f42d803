/*
 * Holds cycle time detail rows, event records and a tournament level in a DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class CycleTimeResult : DataResult
    {
        private List<FIRSTEventViewModel> thisEvent = new();

        public CycleTimeResult()
        {
        }
        /// <summary>
        /// No initializer, so CycleDetails is null on a new instance while Event already holds an
        /// empty list.
        /// </summary>
        public List<CycleTimeViewModel> CycleDetails { get; set; }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent;
            set => thisEvent = value;
        }
        public TournamentLevel tourneyLevel { get; set; }
    }
}
