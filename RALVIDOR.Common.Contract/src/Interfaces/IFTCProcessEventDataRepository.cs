/*
 * Declares a data-access contract with one void operation per event kind: league meet, league
 * tournament, qualifier, super qualifier, championship and FIRST championship. Each takes an event
 * code and a list of region event view models.
 */
using RALVIDOR.Common.Contract.ViewModels;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Interfaces
{
    public interface IFTCProcessEventDataRepository
    {
        /// <summary>
        /// Unlike the matching service method, this one takes no season number.
        /// </summary>
        void ProcessLeagueMeet(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessLeagueTournament(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessQualifier(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessSuperQualifier(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessChampionship(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessFIRSTChampionship(string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);
    }
}
