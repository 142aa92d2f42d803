/*
 * Holds wildcard rows, wildcard script rows and event records in a DataResult subtype, with all
 * three starting as empty lists.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class WildcardDataResult : DataResult
    {
        private List<WildcardViewModel> allWildcards = new();
        /// <summary>
        /// Backs WildcardsEmceeScript, and each property returns its own field's instance, so a
        /// caller that adds rows to a returned list changes this result.
        /// </summary>
        private List<WildcardScriptViewModel> emceeScript = new();
        private List<FIRSTEventViewModel> thisEvent = new();

        public WildcardDataResult()
        {
        }

        public List<WildcardViewModel> AllWildcards
        {
            get => allWildcards; set => allWildcards = value;
        }
        public List<WildcardScriptViewModel> WildcardsEmceeScript
        {
            get => emceeScript; set => emceeScript = value;
        }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
