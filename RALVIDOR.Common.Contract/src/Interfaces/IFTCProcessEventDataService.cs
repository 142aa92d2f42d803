/*
 * Declares the service-level contract with the same six event-kind operations as the repository
 * contract. Each operation also takes a season number ahead of the event code and the list of
 * region event view models.
 */
using RALVIDOR.Common.Contract.ViewModels;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Interfaces
{
    public interface IFTCProcessEventDataService
    {
        /// <summary>
        /// The leading season number is the only parameter that differs from the same-named
        /// repository method; the event code and list keep the same types and order.
        /// </summary>
        void ProcessLeagueMeet(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessLeagueTournament(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessQualifier(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessSuperQualifier(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessChampionship(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);

        void ProcessFIRSTChampionship(int seasonParam, string eventCodeParam, IList<RegionEventViewModel> eventDbListParam);
    }
}
