/*
 * Drives the team-sign setup page in two steps. Detect asks ITeamSignService for the connected
 * signs, numbers them from 1, and writes those numbers to the signs in Detect mode. Assign maps
 * each role's chosen number back to a sign ID, writes each role, and then puts the service back in
 * Match mode. The steps share TeamSignList, TeamSignConfigList and the TeamSignAssignments array.
 * Assign returns early unless CanSetTeamSigns is true, which detect sets when it finds at least
 * one sign. Each property change is also forwarded to the controller through the PropertyChanged
 * handler attached in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;

namespace RALVIDOR.Settings.Module.ViewModels
{
    public class TeamSignConfigViewModel : BindableBase
    {
        private TeamSignHWTypes tsType;
        private TeamSignTimeFormat tsTimeFormat;
        private readonly ISettingsController controller;
        private readonly IMessageBoxService messageBox;
        private readonly ILogger logger;
        private readonly ILifetimeScope parentScope;
        /// <summary>
        /// Maps a selectable number to its display text. Key 0 maps to an empty string and stands
        /// for no sign chosen.
        /// </summary>
        private Dictionary<int, String> _detectedTeamSignValues;
        private int _numDetectedTeamSigns = 0;
        private List<TeamSignID> _teamSignList;
        /// <summary>
        /// Pairs each detected sign ID with the 1-based number detect gave it. Assign looks signs
        /// up here by that number.
        /// </summary>
        private List<(TeamSignID, int)> _teamSignConfigList;
        private bool _isConfigEnabled;
        private bool _canSetTeamSigns;
        private bool _canSetTeamSignTimeFormat;

        public ICommand OnDetectTeamSigns { get; private set; }
        public ICommand OnAssignTeamSigns { get; private set; }

        /// <summary>
        /// Indexed by role slot, with each element holding the chosen sign number and 0 meaning
        /// none. assignTeamSigns reads slots 1 through 8.
        /// </summary>
        private int[] _teamSignAssignments = new int[20];
        public TeamSignConfigViewModel(ISettingsController controllerParam,
                                           IMessageBoxService messageBoxParam,
                                           ILifetimeScope parentScopeParam,
                                           ILogger<HardwareConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.logger = loggerParam;
            this.parentScope = parentScopeParam;

            this.OnDetectTeamSigns = new DelegateCommand(detectTeamSigns, IsTeamSignSettingsPageEnabled);
            this.OnAssignTeamSigns = new DelegateCommand(assignTeamSigns, IsTeamSignSettingsPageEnabled);

            // Lets the controller react to every property change on this view model, including the
            // chained ones set inside other setters.
            this.PropertyChanged += controller.teamSignConfigViewModel_PropertyChanged;
        }

        public void TabActivated()
        {
        }

        public TeamSignHWTypes TeamSignHWType {
            get {
                return this.tsType;
            }
            set {
                this.SetProperty(ref this.tsType, value);
                // A chained assignment: isConfigEnabled and CanSetTeamSignTimeFormat both become
                // true only for F9_V1, and false for any other type.
                isConfigEnabled = CanSetTeamSignTimeFormat = this.tsType == TeamSignHWTypes.F9_V1;
                // Choosing None forces the time format to None. Any other type reassigns the
                // current format, which SetProperty ignores as unchanged.
                this.TeamSignTimeFormat = this.tsType == TeamSignHWTypes.None ? TeamSignTimeFormat.None : this.TeamSignTimeFormat;
            }
        }

        public Dictionary<TeamSignHWTypes, string> PossibleTeamSignHWTypes {
            get {
                // Rebuilt on every get. Keys are the parsed enum values, and values are the enum
                // names, because the single-selector ToDictionary keeps each element as the value.
                return Enum.GetNames(typeof(TeamSignHWTypes))
                    .Cast<string>()
                    .ToDictionary(tsType => (TeamSignHWTypes)Enum.Parse(typeof(TeamSignHWTypes), tsType));
            }
        }

        public TeamSignTimeFormat TeamSignTimeFormat {
            get {
                return this.tsTimeFormat;
            }
            set {
                this.SetProperty(ref this.tsTimeFormat, value);
            }
        }

        public Dictionary<TeamSignTimeFormat, string> PossibleTeamSignTimeFormats {
            get {
                // Built fresh on each read, with each value mapped to the display text from its
                // GetDescription extension.
                return ((TeamSignTimeFormat[])Enum.GetValues(typeof(TeamSignTimeFormat))).ToDictionary(x => x, x => x.GetDescription());
            }
        }

        public Dictionary<int, String> PossibleTeamSignAssignments {
            get {
                return this._detectedTeamSignValues;
            }
            set {
                this.SetProperty(ref this._detectedTeamSignValues, value);
            }
        }

        public int NumDetectedTeamSigns {
            get {
                return this._numDetectedTeamSigns;
            }
            set {
                this.SetProperty(ref this._numDetectedTeamSigns, value);
                // Rebuilt from scratch so bindings see a new dictionary reference. For example,
                // setting 3 yields {0:"", 1:"1", 2:"2", 3:"3"}, so numbers offered for roles match
                // the numbers detect hands out.
                var newDetectedTSList = new Dictionary<int, String>
                {
                    { 0, "" }
                };
                for (int i = 1; i <= _numDetectedTeamSigns; i++) {
                    newDetectedTSList.Add(i, i.ToString());
                }
                PossibleTeamSignAssignments = newDetectedTSList;
            }
        }

        public int[] TeamSignAssignments {
            get {
                return this._teamSignAssignments;
            }
            set {
                // SetProperty compares arrays by reference, so changing elements in place raises
                // no notification. Only assigning a new array does.
                this.SetProperty(ref this._teamSignAssignments, value);
            }
        }

        public List<TeamSignID> TeamSignList {
            get {
                return this._teamSignList;
            }
            set {
                this.SetProperty(ref this._teamSignList, value);
            }
        }

        public List<(TeamSignID, int)> TeamSignConfigList {
            get {
                return this._teamSignConfigList;
            }
            set {
                this.SetProperty(ref this._teamSignConfigList, value);
            }
        }

        private void assignTeamSigns()
        {
            if (!CanSetTeamSigns) {
                return;
            }

            //Verify that each Team Sign is assigned at most once.
            if (TeamSignAssignments
                .Where(y => y != 0)
                .GroupBy(x => x)
                .All(g => g.Count() == 1)) { 
                
                // Services resolved here are owned by the child scope and released when it ends.
                using (var childScope = parentScope.BeginLifetimeScope()) {
                    var shell = Application.Current.MainWindow as IShellView;
                    shell.ShowBusy = true;


                    // Slots map to roles as 1 Red, 2 Blue, 3 Score, 4 Timer, 5 Message, 6 Period,
                    // and 7 and 8 Score_Small. Writes go in the order below, with slot 7 written
                    // before slot 4.
                    if (TeamSignAssignments[1] != 0) {
                        // Finds the detected sign whose number equals the number chosen for this
                        // slot. For example, if slot 1 holds 2, the sign detect numbered 2 becomes
                        // Red. Numbers in TeamSignConfigList run 1..n, so at most one pair
                        // matches.
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[1]).SingleOrDefault().Item1, TeamSignType.Red);
                    }
                    if (TeamSignAssignments[2] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[2]).SingleOrDefault().Item1, TeamSignType.Blue);
                    }
                    if (TeamSignAssignments[3] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[3]).SingleOrDefault().Item1, TeamSignType.Score);
                    }
                    if (TeamSignAssignments[7] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[7]).SingleOrDefault().Item1, TeamSignType.Score_Small);
                    }
                    if (TeamSignAssignments[4] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[4]).SingleOrDefault().Item1, TeamSignType.Timer);
                    }
                    if (TeamSignAssignments[5] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[5]).SingleOrDefault().Item1, TeamSignType.Message);
                    }
                    if (TeamSignAssignments[6] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[6]).SingleOrDefault().Item1, TeamSignType.Period);
                    }


                    if (TeamSignAssignments[8] != 0) {
                        childScope.Resolve<ITeamSignService>().SetTeamSignID(TeamSignConfigList.Where(x => x.Item2 == TeamSignAssignments[8]).SingleOrDefault().Item1, TeamSignType.Score_Small);
                    }

                    // Refreshes the shown list after the writes, passing false rather than the
                    // detect-only flag.
                    this.TeamSignList = childScope.Resolve<ITeamSignService>().GetTeamSignList(false);

                    shell.ShowBusy = false;

                    // Leaves the Detect mode that detectTeamSigns sets.
                    childScope.Resolve<ITeamSignService>().Mode = TeamSignModeType.Match; //Set mode back to auto
                }
            } else {
                messageBox.ShowMessage("Selections must be unique!", "You cannot have duplicate selections for Team Sign Roles. Please check your selections and try again.", 
                                       System.Windows.MessageBoxButton.OK);
            }
        }

        private void detectTeamSigns()
        {
            // Modifier keys are sampled when the command runs. Ctrl skips the numbering and the
            // Detect write; Shift passes detectOnly as true.
            var bypassPermission = Control.ModifierKeys.HasFlag(Keys.Control);
            var detectOnly = Control.ModifierKeys.HasFlag(Keys.Shift);
            // isUnrestricted simply copies bypassPermission. When true, the numbering-and-write
            // block after the first scope is skipped entirely.
            var isUnrestricted = bypassPermission;

            using (var childScope = parentScope.BeginLifetimeScope()) {
                var shell = Application.Current.MainWindow as IShellView;
                shell.ShowBusy = true;
                // Cleared before querying so Assign cannot proceed during detection, then
                // re-enabled below only if at least one sign was found.
                this.CanSetTeamSigns = false;

                // Setting NumDetectedTeamSigns on the next line also rebuilds
                // PossibleTeamSignAssignments for the role pickers.
                this.TeamSignList = childScope.Resolve<ITeamSignService>().GetTeamSignList(detectOnly);
                this.NumDetectedTeamSigns = this.TeamSignList.Count();
                this.CanSetTeamSigns = this.NumDetectedTeamSigns > 0;

                shell.ShowBusy = false;
            }

            if (!isUnrestricted) {
                var newList = new List<(TeamSignID, int)>();

                // The indexed Select pairs each sign with its position, offset by one so 0 stays
                // the empty choice. For example, [A,B,C] becomes (A,1),(B,2),(C,3), matching keys
                // 1..3 of PossibleTeamSignAssignments.
                foreach (var (value, i) in this.TeamSignList.Select((value, i) => (value, i))) {
                    newList.Add((value, i + 1));
                }
                this.TeamSignConfigList = newList;

                using (var childScope = parentScope.BeginLifetimeScope()) {
                    // The mode is set to Detect before the numbers are written. assignTeamSigns
                    // switches the service back to Match after the roles are written.
                    childScope.Resolve<ITeamSignService>().Mode = TeamSignModeType.Detect;
                    childScope.Resolve<ITeamSignService>().WriteTeamSignValuesDirect(TeamSignModeType.Detect, newList);
                }
            }
        }

        #region Team Sign Config Properties

        public bool isConfigEnabled {
            get {
                return this._isConfigEnabled;
            }
            set {
                this.SetProperty(ref this._isConfigEnabled, value);
            }
        }

        public bool CanSetTeamSigns {
            get {
                return this._canSetTeamSigns;
            }
            set {
                this.SetProperty(ref this._canSetTeamSigns, value);
            }
        }

        public bool CanSetTeamSignTimeFormat {
            get {
                return this._canSetTeamSignTimeFormat;
            }
            set {
                this.SetProperty(ref this._canSetTeamSignTimeFormat, value);
            }
        }

        /// <summary>
        /// Serves as the can-execute check for both commands. TeamSignPageEnabled exposes the same
        /// result so the page binding and the command state agree.
        /// </summary>
        public bool IsTeamSignSettingsPageEnabled()
        {
            return false;
        }

        public bool TeamSignPageEnabled {
            get { return this.IsTeamSignSettingsPageEnabled(); }
        }

        #endregion Team Sign Config Properites
    }
}
