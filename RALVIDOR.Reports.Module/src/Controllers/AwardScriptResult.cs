/*
 * Groups award rows, event records and an award day value into one DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class AwardScriptResult : DataResult
    {
        public AwardScriptResult()
        {
        }

        /// <summary>
        /// Both lists start empty through their initializers, while Day keeps its enum default
        /// until it is set.
        /// </summary>
        public List<AwardViewModel> Awards { get; set; } = new();
        public List<FIRSTEventViewModel> Event { get; set; } = new();
        public AwardDayType Day { get; set; }
    }
}
