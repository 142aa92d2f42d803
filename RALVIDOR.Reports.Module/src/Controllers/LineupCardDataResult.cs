/*
 * Holds only a list of event records, empty on construction, in a DataResult subtype, and reads
 * and writes go straight to the backing field.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class LineupCardDataResult : DataResult
    {
        private List<FIRSTEventViewModel> thisEvent = new();

        public LineupCardDataResult()
        {
        }

        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
