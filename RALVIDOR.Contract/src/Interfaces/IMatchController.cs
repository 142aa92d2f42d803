using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Held in a WCF session because it needs to know information about the client
    /// </summary>
    public interface IMatchController
    {
        /// <summary>
        /// Identifies the schedule detail behind the current match; with CurrentMatchId it selects
        /// the rows the match time updates write to.
        /// </summary>
        Guid CurrentScheduleId { get; }
        Guid CurrentMatchId { get; }
        IMatchPlayViewModel MatchPlayViewModel { get; set; }
        IMatchConfigurationViewModel MatchConfigurationViewModel { get; set; }
        IStationStatusViewModel StationStatusViewModel { get; set; }
        IGameGenericMatchController GameGenericMatchController { get; set; }

        /// <summary>
        /// Mode and state are settable from outside the controller, so callers can change the
        /// controller's state directly.
        /// </summary>
        MatchModeType MatchMode { get; set; }
        MatchStateType MatchState { get; set; }
        FieldTypes FieldType { get; }
        TestRobotsGroupType TestRobotsGroup { get; }
        TournamentLevel CurrentLevel { get; }

        void matchPlayViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e);
        void PrepareViews();
        /// <summary>
        /// The prepare type selects how the network is prepared; it backs ResetNetworkCommand and
        /// its team-change variant.
        /// </summary>
        void PrepareNetworkImp(PrepareNetworkType prepareParam);
        void OnOpenMatchPlay();
        void OnOpenMatchTest();
        void OnCommitImp();
        /// <summary>
        /// When the flag is true the timeout starts or cancels without a post to the audience
        /// display, as TimeoutStartWithoutDisplayCommand does.
        /// </summary>
        void TimeoutStartOrCancelImp(bool skipPostToAudienceParam);
        void InsertAllianceTimeoutNote(string allianceName);

        //Match Configuration
        void MatchConfigurationSave(ushort autoTimeParam, ushort teleopTimeParam,
            ushort timeoutTimeParam, ushort sensorDelayAuto, ushort sensorDelayMatch);
        /// <summary>
        /// Returns the default times through out parameters. Sensor delays are not among them,
        /// unlike in MatchConfigurationSave.
        /// </summary>
        void MatchConfigurationRestoreDefaults(out ushort autoTimeParam, out ushort teleopTimeParam, out ushort timeoutTimeParam);
    

        #region Methods

        /// <summary>
        /// There is a separate district variant, so pick the one that matches the event's ranking
        /// rules.
        /// </summary>
        void RecalculateAllRankings();

        void RecalculateAllRankingsDistrict();

        void ForceFieldCleanupLights();

        void ForceFieldResetLights();

        void AwardsMode();

        void ClearAP();

        /// <summary>
        /// Write-only, so it can only be set before a commit with a comment; it cannot be read
        /// back.
        /// </summary>
        string CommitCommentString { set; }

        #endregion

        #region Commands

        /// <summary>
        /// These commands mirror the ones on IMatchPlayViewModel; CommitCommandWithComment and the
        /// tab commands exist only here.
        /// </summary>
        ICommand PreStartOrCancelCommand { get; }
        ICommand MatchStartOrCancelCommand { get; }
        ICommand SetAudienceDisplayCommand { get; }
        ICommand ShowMatchPreviewCommand { get; }
        ICommand CommitCommand { get; }
        ICommand CommitCommandWithComment { get; }
        ICommand PostResultsCommand { get; }
        ICommand PostResultsWithoutDisplayCommand { get; }
        ICommand TimeoutStartOrCancelCommand { get; }
        ICommand TimeoutStartWithoutDisplayCommand { get; }
        ICommand CardCommand { get; }
        ICommand EStopCommand { get; }
        ICommand ResetNetworkCommand { get; }
        ICommand ResetNetworkWithTeamChangeCommand { get; }
        ICommand TabControlLoadedCommand { get; }
        ICommand TabSelectionChangedCommand { get; }

        #endregion

        /// <summary>
        /// Supports dynamically changing the LockMatchController Function
        /// </summary>
        /// <param name="lockMe"></param>
        void LockMatchController(bool lockMe);


        //This gets called from the view model when the form has been fully loaded.
        //This is used to set the initial loaded values of the view model -- such as the value of the fieldconfiguration which is not set
        //during view init.
        void OnMatchPlayViewLoaded();


        /// <summary>
        /// Used to notify Match Configuration that a new team number has been entered.
        /// </summary>
        /// <param name="allianceTypeParam"></param>
        /// <param name="stationTypeParam"></param>
        /// <param name="teamNumberParam"></param>
        void CheckTeamNumber(AllianceType allianceTypeParam, StationType stationTypeParam, int? teamNumberParam);


    }
}
