/*
 * Holds card rows, event records and a tournament level in a DataResult subtype, with both lists
 * created empty on construction.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class CardsDataResult : DataResult
    {
        /// <summary>
        /// Initialized here, so Cards is non-null on a new instance, and assigning a list stores
        /// that list's reference in place of this one.
        /// </summary>
        private List<CardsViewModel> cards = new();

        private List<FIRSTEventViewModel> thisEvent = new();

        public CardsDataResult()
        {
        }

        public List<CardsViewModel> Cards
        {
            get => cards; set => cards = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
        public TournamentLevel tourneyLevel { get; set; }
    }
}
