/*
 * Holds award eligibility rows and event records in a DataResult subtype, each exposed through a
 * property that reads and writes its own backing field.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class AwardEligibilityDataResult : DataResult
    {
        /// <summary>
        /// Starts null, unlike the event list, so code reading Eligibilities must check for null
        /// until a list is assigned.
        /// </summary>
        private List<AwardEligibilityViewModel> eligibilities = null;

        private List<FIRSTEventViewModel> thisEvent = new();

        public AwardEligibilityDataResult()
        {
        }

        public List<AwardEligibilityViewModel> Eligibilities
        {
            get => eligibilities; set => eligibilities = value;
        }
        /// <summary>
        /// Returns whatever list the setter last stored, so assigning null here makes later reads
        /// return null.
        /// </summary>
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
