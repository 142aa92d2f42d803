/*
 * Wraps one team's rank from an AllianceSelectionRankingEventWizard as two bindable values, copied
 * once in the constructor and announced through SetProperty only when they change.
 */
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class AllianceSelectionRankingEventWizardModel : BindableBase
    {
        public AllianceSelectionRankingEventWizardModel(AllianceSelectionRankingEventWizard param)
        {
            TeamNumber = param.TeamNumber;
            Rank = param.Rank;
        }

        /// <summary>
        /// No range check, so zero, negative and duplicate ranks across instances are stored as
        /// given.
        /// </summary>
        public int Rank
        {
            get => rank;
            set => SetProperty(ref rank, value, nameof(Rank));
        }

        private int rank;

        public int TeamNumber
        {
            get => teamNumber;
            set => SetProperty(ref teamNumber, value, nameof(TeamNumber));
        }

        private int teamNumber;
    }
}
