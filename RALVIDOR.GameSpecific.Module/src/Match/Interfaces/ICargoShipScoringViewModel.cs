/*
 * Defines a bindable view model for the cargo ship bay states of one alliance. The states are
 * split into a pre-match setup and the in-match scoring. The model also links back to the owning
 * alliance view model and offers a Reset operation.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2019.Enums;
using System.ComponentModel;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    public interface ICargoShipScoringViewModel : INotifyPropertyChanged
    {
        IAllianceScoringViewModel ParentViewModel { get; }

        AllianceType Alliance { get; }

        #region Pre-Match
        ICommand PreMatchBayCommand { get; }

        /// <summary>
        /// The pre-match setup covers only bays 1, 2, 3, 6, 7 and 8, so bays 4 and 5 have no
        /// pre-match property.
        /// </summary>
        BayPreMatchType Bay1PreMatch { get; set; }
        BayPreMatchType Bay2PreMatch { get; set; }
        BayPreMatchType Bay3PreMatch { get; set; }
        BayPreMatchType Bay6PreMatch { get; set; }
        BayPreMatchType Bay7PreMatch { get; set; }
        BayPreMatchType Bay8PreMatch { get; set; }
        #endregion

        #region Match
        ICommand MatchBayCommand { get; }

        BayScoringType Bay1 { get; set; }
        BayScoringType Bay2 { get; set; }
        BayScoringType Bay3 { get; set; }
        BayScoringType Bay4 { get; set; }
        BayScoringType Bay5 { get; set; }
        BayScoringType Bay6 { get; set; }
        BayScoringType Bay7 { get; set; }
        BayScoringType Bay8 { get; set; }
        #endregion


        void Reset();
    }
}
