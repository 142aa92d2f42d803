/*
 * Pairs a list of awards with event records in a DataResult subtype, where both properties read
 * and write private backing fields directly.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class AwardsResult : DataResult
    {
        /// <summary>
        /// Null until assigned, so callers that read Awards before any setter runs get null rather
        /// than an empty list.
        /// </summary>
        private List<AwardViewModel> awards = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public AwardsResult()
        {
        }

        public List<AwardViewModel> Awards
        {
            get => awards; set => awards = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent;
            set => thisEvent = value;
        }
    }
}
