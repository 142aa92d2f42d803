/*
 * Holds event records, team rows and a boolean flag in a DataResult subtype.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class TeamDataResult : DataResult
    {
        public TeamDataResult()
        {
        }

        /// <summary>
        /// Neither list has an initializer, so both are null until assigned, and CompetingTeamsOnly
        /// defaults to false.
        /// </summary>
        public List<FIRSTEventViewModel> ThisEvent { get; set; }
        public List<TeamViewModel> Teams { get; set; }
        public bool CompetingTeamsOnly { get; set; }
    }
}
