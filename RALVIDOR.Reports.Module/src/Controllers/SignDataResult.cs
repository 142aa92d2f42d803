/*
 * Groups connection test sign rows and event records in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class SignDataResult : DataResult
    {
        private List<FIRSTEventViewModel> thisEvent = new();

        public SignDataResult()
        {
            // Created in the constructor, so Teams is an empty list rather than null on a new
            // instance.
            Teams = new List<ConnectionTestSignViewModel>();
        }

        public List<ConnectionTestSignViewModel> Teams { get; set; }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
