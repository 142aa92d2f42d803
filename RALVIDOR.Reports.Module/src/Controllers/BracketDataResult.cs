/*
 * Holds bracket rows and event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class BracketDataResult : DataResult
    {
        /// <summary>
        /// Both backing lists start empty, so a new instance enumerates to zero rows instead of
        /// throwing, though either setter can still store null.
        /// </summary>
        private List<BracketViewModel> bracket = new();

        private List<FIRSTEventViewModel> thisEvent = new();

        public BracketDataResult()
        {
        }

        public List<BracketViewModel> Bracket
        {
            get => bracket; set => bracket = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
