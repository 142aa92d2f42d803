/*
 * Carries bypass summary rows, bypass detail rows, event records and a tournament level in one
 * DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class BypassResult : DataResult
    {
        /// <summary>
        /// Both bypass lists start null while the event list starts empty, so check Bypasses and
        /// BypassDetails for null before enumerating them.
        /// </summary>
        private List<BypassViewModel> bypasses = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        private List<BypassDetailsViewModel> bypassDetails = null;

        public BypassResult()
        {
        }

        public List<BypassViewModel> Bypasses
        {
            get => bypasses; set => bypasses = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
        public List<BypassDetailsViewModel> BypassDetails
        {
            get => bypassDetails;
            set => bypassDetails = value;
        }
        /// <summary>
        /// Auto-property with no initializer, so it keeps the enum default until assigned.
        /// </summary>
        public TournamentLevel tourneyLevel { get; set; }
    }
}
