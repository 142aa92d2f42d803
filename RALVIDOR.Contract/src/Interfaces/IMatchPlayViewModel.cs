/*
 * Defines the bindable state of the match play screen: team action flags, timer, match and score
 * values, readiness and card flags, button texts and styles, six station view models, reset and
 * button update methods, and the commands the buttons invoke. Because it extends
 * INotifyPropertyChanged, listeners can observe each property change. The match controller
 * contract exposes a method with the matching PropertyChanged handler signature.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System.ComponentModel;
using System.Windows.Input;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// This view model updates only those items that the controller doesn't care
    /// about, the controller ignores this view but passes this view on to
    /// other systems which need to access the most up to date information
    /// about what is being shown on the form
    /// </summary>
    public interface IMatchPlayViewModel : INotifyPropertyChanged
    {
        bool TeamsCanBeReplaced { get; set; }

        bool TeamsCanBeDQ_Station1and3 { get; set; } //Blue1, Blue3, Red1, Red3

        bool TeamsCanBeDQ_Station2 { get; set; }    //Blue2, Red2
        bool TeamsCanBeBypassed { get; set; }
        bool TeamsCanBeEStopped { get; set; }

        /// <summary>
        /// TimeLeft is an int here, while the timer service and the hub's MatchTimerChanged use
        /// ushort.
        /// </summary>
        int TimeLeft { get; set; }
        int MatchNumber { get; set; }    
        string MatchDescription { get; set; }
        int PlayNumber { get; set; }
        int BlueTotalScore { get; set; }
        int RedTotalScore { get; set; }
        /// <summary>
        /// Readiness and the card flags below are get-only, so they cannot be set through this
        /// interface.
        /// </summary>
        bool BlueAllianceReady { get; }
        bool RedAllianceReady { get; }
        bool ScoreReady { get; set; }


        bool CardsHaveBeenIssued { get; }
        bool RedAllianceHasCard { get; }
        bool BlueAllianceHasCard { get; }
        bool RefDone { get; set; }

        bool HeadRefReview { get; set; }
        bool PreStartDropDownButtonIsEnabled { get; set; }
        bool PostResultsDropDownButtonIsEnabled { get; set; }
        bool TimeoutDropDownButtonIsEnabled { get; set; }
        string PreStartButtonText { get; set; }
        FCUIButtonStyleType PreStartButtonStyle { get; set; }
        FCUIButtonStyleType SetAudienceDisplayButtonStyle { get; set; }
        string MatchStartButtonText { get; set; }
        FCUIButtonStyleType MatchStartButtonStyle { get; set; }
        FCUIButtonStyleType CommitButtonStyle { get; set; }
        string TimeoutButtonText { get; set; }

        /// <summary>
        /// The six station view models are get-only, so callers reach each station's state through
        /// the returned object.
        /// </summary>
        IStationViewModel BlueStation1 { get;  }
        IStationViewModel BlueStation2 { get; }
        IStationViewModel BlueStation3 { get; }
        IStationViewModel RedStation1 { get; }
        IStationViewModel RedStation2 { get; }
        IStationViewModel RedStation3 { get; }

        #region Methods

        void ResetStations();

        void ResetTeamNumbers();

        void ResetScores();

        /// <summary>
        /// Takes the current MatchStateType so button styles and texts can follow the match state.
        /// </summary>
        void UpdateButtonStylesAndText(MatchStateType param);

        #endregion

        #region Commands

        /// <summary>
        /// All thirteen commands here also appear on the match controller contract, which adds a
        /// commit-with-comment command and two tab commands.
        /// </summary>
        ICommand PreStartOrCancelCommand { get; }
        ICommand MatchStartOrCancelCommand { get; }
        ICommand ShowMatchPreviewCommand { get; }
        ICommand SetAudienceDisplayCommand { get; }
        ICommand CommitCommand { get; }
        ICommand PostResultsCommand { get; }
        ICommand PostResultsWithoutDisplayCommand { get; }
        ICommand TimeoutStartOrCancelCommand { get; }
        ICommand TimeoutStartWithoutDisplayCommand { get; }
        ICommand CardCommand { get; }
        ICommand EStopCommand { get; }
        ICommand ResetNetworkCommand { get; }
        ICommand ResetNetworkWithTeamChangeCommand { get; }

        #endregion
    }
}
