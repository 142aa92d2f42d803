/*
 * Holds one robot's scoring inputs for a station: its team number, its taxi result and its hangar
 * result. The taxi and hangar values are chosen through parameterised commands from the view. Each
 * command first flags the parent alliance view model as edited before commit, then stores the
 * chosen value, treating a null parameter as None. Alliance comes from the parent, or is Blue when
 * there is none.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2022.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class RobotScoringViewModel : BindableBase, IRobotScoringViewModel
    {
        public IAllianceScoringViewModel ParentViewModel { get; set; }
        public AllianceType Alliance { get { return (ParentViewModel != null) ? ParentViewModel.Alliance : AllianceType.Blue; } }
        public StationType Station { get; set; }

        string robotTeamNumber;

        DelegateCommand<RobotAutoLineType?> taxiCommand;

        /// <summary>
        /// Starts at None, the same value that Reset and a null command parameter produce.
        /// </summary>
        RobotAutoLineType _taxi = RobotAutoLineType.None;
        DelegateCommand<RobotEndGameType?> _hangarEntryCommand;

        RobotEndGameType _hangarEntry = RobotEndGameType.None;

        public RobotScoringViewModel(IAllianceScoringViewModel parentParam, StationType stationParam)
        {
            ParentViewModel = parentParam;
            Station = stationParam;
            taxiCommand = new DelegateCommand<RobotAutoLineType?>(OnInitiationLineCommand);
            _hangarEntryCommand = new DelegateCommand<RobotEndGameType?>(OnEndGameEntryCommand);
        }

        public string RobotTeamNumber
        {
            get => robotTeamNumber;
            set
            {
                SetProperty(ref robotTeamNumber, value);
            }
        }


        public ICommand TaxiCommand { get { return taxiCommand; } }
        private void OnInitiationLineCommand(RobotAutoLineType? param)
        {
            if (ParentViewModel != null)
            {
                ParentViewModel.AllianceScoreEditedBeforeCommit = true;
            }
            // For example, a button with no CommandParameter passes null, so Taxi becomes None and
            // the selection is cleared.
            Taxi = param.HasValue ? param.Value : RobotAutoLineType.None;
        }

        public RobotAutoLineType Taxi
        {
            get => _taxi;
            set
            {
                SetProperty(ref _taxi, value);
            }
        }

        public ICommand HangarEntryCommand { get { return _hangarEntryCommand; } }
        private void OnEndGameEntryCommand(RobotEndGameType? param)
        {
            if (ParentViewModel != null)
            {
                ParentViewModel.AllianceScoreEditedBeforeCommit = true;
            }
            // The value goes through the property, not the field, so change notification fires and
            // bound toggle controls update.
            HangarEntry = param.HasValue ? param.Value : RobotEndGameType.None;
        }

        public RobotEndGameType HangarEntry
        {
            get => _hangarEntry;
            set
            {
                SetProperty(ref _hangarEntry, value);
            }
        }


        /// <summary>
        /// Sets the team number to an empty string rather than null, and sets both results back to
        /// None.
        /// </summary>
        public void Reset()
        {
            RobotTeamNumber = string.Empty;
            Taxi = RobotAutoLineType.None;
            HangarEntry = RobotEndGameType.None;
        }
    }
}
