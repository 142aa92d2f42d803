/*
 * Bindable copy of an alliance-selection ranking entry: the constructor copies team number and
 * rank from the contract object once, and later property sets raise change notifications without
 * writing back to it.
 */
using Prism.Mvvm;
using RALVIDOR.Contract;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class AllianceSelectionRankingEventWizardModel : BindableBase
    {

        int rank;
        int teamNumber;

        public AllianceSelectionRankingEventWizardModel(AllianceSelectionRankingEventWizard param)
        {
            TeamNumber = param.TeamNumber;
            Rank = param.Rank;
        }

        
        #region Get/Set
        public int Rank { get => rank; set => SetProperty(ref rank, value); }
        public int TeamNumber { get => teamNumber; set => SetProperty(ref teamNumber, value); }
        #endregion
        }
}
