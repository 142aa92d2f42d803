/*
 * Carries a list of events and a collection of error strings in a DataResult subtype, both empty
 * on construction.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class FIRSTEventDataResult : DataResult
    {
        private List<FIRSTEventViewModel> allEvents = new();
        /// <summary>
        /// ObservableCollection raises change notifications as strings are added or removed, so
        /// listeners bound to this instance see each error as it is added.
        /// </summary>
        private ObservableCollection<string> errors = new();

        public FIRSTEventDataResult()
        {
        }

        public List<FIRSTEventViewModel> Events
        {
            get => allEvents;
            set => allEvents = value;
        }

        public ObservableCollection<string> Errors
        {
            get => errors;
            set => errors = value;
        }
    }
}
