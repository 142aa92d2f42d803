/*
 * Holds the state that an event management screen binds to, and reports each change through
 * INotifyPropertyChanged. That state covers the event list and selected event, its teams, awards,
 * schedules, rankings and alliances, the current, last and edited matches, the PLC I/O statuses
 * and a 22-step setup wizard. The constructor fills fixed lookup lists: wizard steps, match
 * separation choices, two elimination brackets, and elimination and day types. It also seeds the
 * qualification schedule parameters. Most setters store a value only when != says it differs, then
 * raise PropertyChanged with the property's own name. Computed properties such as TimeDiffString
 * and CurrentWizardInstructions are refreshed by extra notifications from the setters they read
 * from, while helper methods like SelectNewEvent, BuildFilteredTeams and the dirty and clean
 * checks change the shared collections in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Models;

namespace RALVIDOR.Infrastructure.Models
{
    /// <summary>
    /// Collections are exposed as ObservableCollection, so views see items added and removed.
    /// Replacing a whole collection goes through its property setter, which is what raises
    /// PropertyChanged for it.
    /// </summary>
    public class EventManagerPresentationModel : INotifyPropertyChanged
    {
        private string _password;
        private string _passwordErrorMessage;
        private bool _matchPlayReady;
        /// <summary>
        /// SetCanChangeTeamNumbers reads this field directly. It starts false, so outside practice
        /// matches teams cannot be replaced until MatchTestMode is switched on.
        /// </summary>
        private bool _matchTestMode;
        /// <summary>
        /// Set once to the local clock time when the model is built, so EliminationStartDate
        /// defaults to the moment of construction, not to when it is first read.
        /// </summary>
        private DateTime _eliminationDate = DateTime.Now;
        /// <summary>
        /// EditEvent, EditTeam and EditAward start null, unlike the match fields below, and stay
        /// null until something is assigned to edit.
        /// </summary>
        private FIRSTEventInfo _editEvent;
        private TeamInfo _editTeam;
        private AwardInfo _editAward;
        /// <summary>
        /// A default TimeSpan is zero, so TimeDiffString shows 0:0:0 until TimeDifference is
        /// assigned.
        /// </summary>
        private TimeSpan _timeDifference = new TimeSpan();
        private String _timeDiffString = "";
        /// <summary>
        /// CurrentMatch, EditMatch and LastMatch start as empty MatchInfo objects rather than null.
        /// Reads such as CurrentMatch.TournamentLevel in SetCanChangeTeamNumbers therefore work
        /// before any match is loaded.
        /// </summary>
        private MatchInfo _currentMatch = new MatchInfo();
        private MatchInfo _editMatch = new MatchInfo();
        private MatchInfo _lastMatch = new MatchInfo();
        /// <summary>
        /// Every I/O status starts with IsOk false until a real status is assigned. Each carries
        /// its PLCIOStatus I/O type constant.
        /// </summary>
        private PLCIOStatus _heartBeat = new PLCIOStatus() 
            { IsOk = false, IOType = PLCIOStatus.IO_TYPE_HEARTBEAT };
        private PLCIOStatus _redIo = new PLCIOStatus() 
            { IsOk = false, IOType = PLCIOStatus.IO_TYPE_RED };
        private PLCIOStatus _blueIo = new PLCIOStatus() 
            { IsOk = false, IOType = PLCIOStatus.IO_TYPE_BLUE };
        private PLCIOStatus _auxIo = new PLCIOStatus() 
            { IsOk = false, IOType = PLCIOStatus.IO_TYPE_AUX };
        private PLCIOStatus _asIo = new PLCIOStatus()
            { IsOk = false, IOType = PLCIOStatus.IO_TYPE_AS };
        /// <summary>
        /// The red, blue and aux score statuses are the only ones ScoreSpareSelectionChanged passes
        /// the spare selection change to. The heartbeat, station and AS statuses above are not
        /// told.
        /// </summary>
        private PLCIOStatus _redScoreIo = new PLCIOStatus()
            { IsOk = false, IOType = PLCIOStatus.SCORE_IO_TYPE_RED };
        private PLCIOStatus _blueScoreIo = new PLCIOStatus()
            { IsOk = false, IOType = PLCIOStatus.SCORE_IO_TYPE_BLUE };
        private PLCIOStatus _auxScoreIo = new PLCIOStatus()
            { IsOk = false, IOType = PLCIOStatus.SCORE_IO_TYPE_AUX };
        /// <summary>
        /// Starts true, so teams can be replaced until SetCanChangeTeamNumbers first runs; that
        /// method recalculates the flag on every call after that.
        /// </summary>
        private bool _teamsCanBeReplaced = true;
        /// <summary>
        /// Zero means no step is selected. CurrentWizardStepIndex is then -1 and
        /// CurrentWizardInstructions returns an empty string.
        /// </summary>
        private int _currentWizardStep;
        private FieldReadinessInfo _fieldRediness = new FieldReadinessInfo();
        /// <summary>
        /// Not kept current on its own; CalculateCompetingCount recounts it from the Competing
        /// flags in Teams.
        /// </summary>
        private int _competingTeamCount;
        private FIRSTEventInfo _currentEvent = new FIRSTEventInfo();
        private ScheduleParameterInfo _qualificationScheduleParameters 
            = new ScheduleParameterInfo();
        /// <summary>
        /// Filled with six fixed pairings in the constructor; see the comment there for how the
        /// alliance numbers pair up.
        /// </summary>
        private ObservableCollection<EliminationAllianceMapInfo> _eliminationAllianceMap 
            = new ObservableCollection<EliminationAllianceMapInfo>();
        private ObservableCollection<EliminationMapInfo> _eliminationMap 
            = new ObservableCollection<EliminationMapInfo>();
        private ObservableCollection<VideoSwitchInfo> _videoSwitchOptions
            = new ObservableCollection<VideoSwitchInfo>();
        private ObservableCollection<TeamRankingInfo> _ranks
            = new ObservableCollection<TeamRankingInfo>();
        private ObservableCollection<TeamRankingInfo> _teamsByCoopertition
            = new ObservableCollection<TeamRankingInfo>();
        private ObservableCollection<AllianceInfo> _alliances
            = new ObservableCollection<AllianceInfo>();
        private ObservableCollection<TeamRankingInfo> _availableRanks
            = new ObservableCollection<TeamRankingInfo>();
        private BracketInfo _bracket = new BracketInfo(); 
        private ObservableCollection<EliminationTypeInfo> _eliminationTypes
            = new ObservableCollection<EliminationTypeInfo>();
        private ObservableCollection<DayTypeInfo> _qualificationDayTypes
            = new ObservableCollection<DayTypeInfo>();
        private ObservableCollection<ScheduleDetailInfo> _currentSchedule
            = new ObservableCollection<ScheduleDetailInfo>();
        private ObservableCollection<ScheduleDetailInfo> _practiceSchedule
            = new ObservableCollection<ScheduleDetailInfo>();
        private ObservableCollection<TeamStatistic> _practiceScheduleStatistics = 
            new ObservableCollection<TeamStatistic>();
        private ObservableCollection<ScheduleDetailInfo> _qualificationSchedule
            = new ObservableCollection<ScheduleDetailInfo>();
        private ObservableCollection<TeamStatistic> _qualificationScheduleStatistics = 
            new ObservableCollection<TeamStatistic>();
        private ObservableCollection<ScheduleDetailInfo> _eliminationSchedule
            = new ObservableCollection<ScheduleDetailInfo>();
        private ObservableCollection<FIRSTEventInfo> _firstEvents
            = new ObservableCollection<FIRSTEventInfo>();
        private ObservableCollection<AwardInfo> _availableAwards
            = new ObservableCollection<AwardInfo>();
        private ObservableCollection<TeamInfo> _teams
            = new ObservableCollection<TeamInfo>();
        /// <summary>
        /// BuildFilteredTeams refills this collection, and SelectNewEvent empties it when a
        /// different event is chosen.
        /// </summary>
        private ObservableCollection<TeamInfo> _filteredTeams = new ObservableCollection<TeamInfo>();
        private ObservableCollection<WizardInfo> _wizardSteps = new ObservableCollection<WizardInfo>();
        /// <summary>
        /// The constructor fills this with seven choices; the MatchSeperation property hands out
        /// this same instance.
        /// </summary>
        private ObservableCollection<MatchSeperation> _matchSeperation = new ObservableCollection<MatchSeperation>();

        /// <summary>
        /// Fills the fixed lookup lists, then seeds the qualification parameters. The order of the
        /// wizard steps within their list matters, because instructions are looked up by position.
        /// </summary>
        public EventManagerPresentationModel()
        {
            // Steps are added in StepNumber order, 1 to 22, because CurrentWizardInstructions
            // finds a step by list position (CurrentWizardStep - 1), not by StepNumber. Inserting
            // a step out of order or skipping a number would show another step's text.
            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 1,
                Title = "Network Access",
                Instructions = "Sets the network access capabilities for RALVIDOR"
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 2,
                Title = "Event Download",
                Instructions = @"In this step you can download the latest list of events from the FIRST web site for the current season.  Use the Download button to initiate the download process.  Depending on the network connection this step could take a couple minutes.  Any event changes will be persisted to the local RALVIDOR database."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 3,
                Title = "Event Selection",
                Instructions = @"In this step you pick the event from the list.  You can also create a new event if the desired event is not in the current list."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 4,
                Title = "Clear Event Data",
                Instructions = @"The step is used to clear any existing tournament data for the selected event.  This step should only be executed at the beginning of an event because it will delete all data associated with the selected event."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 5,
                Title = "Team Download",
                Instructions = @"This step will allow you to download an updated team list from the FIRST web site."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 6,
                Title = "Team Selection",
                Instructions = @"This step will allow you to select what teams are participating in the current selected event for the Practice schedule.  You can also add new teams that are not listed in the RALVIDOR database."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 7,
                Title = "Available Awards",
                Instructions = @"This step will allow you to import, add, change or delete Awards that will be given out during the event."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 8,
                Title = "Build Practice Schedule",
                Instructions = "This step will generate a Practice Schedule for the participating teams."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 9,
                Title = "Activate Practice Schedule",
                Instructions = "This step will activate the Practice schedule so that match play can begin."
                    + "  Once you activate a schedule the pit display, RALVIDOR Web Site Schedule and reports will be updated with the new schedule."
            });

            // Backup Database appears three times (steps 10, 14 and 20) and Awards twice (steps 15
            // and 21). Each is its own list entry, so every step number still has its own
            // position.
            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 10,
                Title = "Backup Database",
                Instructions = "This step initiates a full database backup so you will have something to fall back on in the event that a database becomes corrupt or a hardware failure occurs."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 11,
                Title = "Qualification Team Selection",
                Instructions = @"This step allows you to change the teams that are participating in the qualification tournament."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 12,
                Title = "Build Qualification Schedule",
                Instructions = "This step creates the qualification schedule based on the participating teams and gives you the option to review the schedule before it is activated."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 13,
                Title = "Activate Qualification Schedule",
                Instructions = "This step will activate the Qualification schedule so that match play can begin.  Once you activate a schedule the pit display, RALVIDOR Web Site Schedule and reports will be updated with the new schedule."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 14,
                Title = "Backup Database",
                Instructions = "This step initiates a full database backup so you will have something to fall back on in the event that a database becomes corrupt or a hardware failure occurs."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 15,
                Title = "Awards",
                Instructions = "This step allows you to enter in the Awards that have been given out so far.  You can also upload the awards to the FIRST Web site."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 16,
                Title = "Alliance Pairing",
                Instructions = "This step allows for you to assign the alliance pairings.  The audiance screen is used during this step to display the available teams for pairing as well as the current alliances that will be part of the elimination tournament."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 17,
                Title = "Build Elimination Schedule",
                Instructions = "This step builds the elimination schedule based on what teams have been paired up for an alliance."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 18,
                Title = "Activate Elimination Schedule",
                Instructions = "This step activates the elimination schedule so reports, pit screen and the FIRST web site is updated with the schedule."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 19,
                Title = "Alternate Substitution",
                Instructions = "This step allows for you to make substitutions during an elimination tournament.  Once a substitution is made the schedule is updated with the new team.  To make a substitution check the team that is being replaced then enter in a valid team number in the alliance Alternate textbox"
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 20,
                Title = "Backup Database",
                Instructions = "This step initiates a full database backup so you will have something to fall back on in the event that a database becomes corrupt or a hardware failure occurs."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 21,
                Title = "Awards",
                Instructions = "This step allows you to assign the remaining awards for the tournament.  You can also upload the awards to the FIRST web site."
            });

            _wizardSteps.Add(new WizardInfo()
            {
                StepNumber = 22,
                Title = "Event Data Upload",
                Instructions = "This step performs a complete backup and upload of the event data.  This step is done once the event has been completed."
            });

            // Id 0 is the Auto choice, and ids 1 to 6 carry their own number as the description,
            // so list position, Id and displayed text line up.
            this.MatchSeperation.Add(new MatchSeperation() { Id = 0, Description = "Auto"});
            this.MatchSeperation.Add(new MatchSeperation() { Id = 1, Description = "1" });
            this.MatchSeperation.Add(new MatchSeperation() { Id = 2, Description = "2" });
            this.MatchSeperation.Add(new MatchSeperation() { Id = 3, Description = "3" });
            this.MatchSeperation.Add(new MatchSeperation() { Id = 4, Description = "4" });
            this.MatchSeperation.Add(new MatchSeperation() { Id = 5, Description = "5" });
            this.MatchSeperation.Add(new MatchSeperation() { Id = 6, Description = "6" });

            // Entries 1 to 4 pair alliance numbers that add up to 9: 1 v 8, 4 v 5, 2 v 7 and 3 v
            // 6. Entries 5 and 6 pair numbers that add up to 5: 1 v 4 and 2 v 3. In each entry the
            // lower alliance number is on the Red side.
            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 1,
                EliminationAllianceId = 1,
                RedAllianceNumber = 1,
                BlueAllianceNumber = 8
            });

            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 2,
                EliminationAllianceId = 2,
                RedAllianceNumber = 4,
                BlueAllianceNumber = 5
            });

            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 3,
                EliminationAllianceId = 3,
                RedAllianceNumber = 2,
                BlueAllianceNumber = 7
            });

            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 4,
                EliminationAllianceId = 4,
                RedAllianceNumber = 3,
                BlueAllianceNumber = 6
            });

            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 5,
                EliminationAllianceId = 5,
                RedAllianceNumber = 1,
                BlueAllianceNumber = 4
            });

            EliminationAllianceMap.Add(new EliminationAllianceMapInfo()
            {
                EliminationId = 6,
                EliminationAllianceId = 6,
                RedAllianceNumber = 2,
                BlueAllianceNumber = 3
            });

            // Entries 1 to 7 form the larger bracket. Each quarterfinal lists three match numbers
            // spaced four apart (Qtr 1 uses 1, 5 and 9; Qtr 4 uses 4, 8 and 12), so the four
            // quarterfinals take turns across matches 1 to 12.
            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 1,
                FromMatchNumber1 = 1,
                FromMatchNumber2 = 5,
                FromMatchNumber3 = 9,
                Number = 1,
                Round = 1,
                ToAlliance = "Red",
                ToMatchNumber = 13,
                Description = "Qtr 1"
            });

            // Qtr 1 and Qtr 2 both point at match 13, as Red and Blue, and 13 is the first match
            // Semi 1 lists. Qtr 3 and Qtr 4 feed match 14 the same way for Semi 2.
            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 2,
                FromMatchNumber1 = 2,
                FromMatchNumber2 = 6,
                FromMatchNumber3 = 10,
                Number = 2, 
                Round = 1,
                ToAlliance = "Blue",
                ToMatchNumber = 13,
                Description = "Qtr 2"
            });

            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 3,
                FromMatchNumber1 = 3,
                FromMatchNumber2 = 7,
                FromMatchNumber3 = 11,
                Number = 3,
                Round = 1,
                ToAlliance = "Red",
                ToMatchNumber = 14,
                Description = "Qtr 3"
            });

            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 4,
                FromMatchNumber1 = 4,
                FromMatchNumber2 = 8,
                FromMatchNumber3 = 12,
                Number = 4,
                Round = 1,
                ToAlliance = "Blue",
                ToMatchNumber = 14,
                Description = "Qtr 4"
            });

            // The semifinals alternate over matches 13 to 18: Semi 1 takes 13, 15 and 17, Semi 2
            // takes 14, 16 and 18. Both point at match 19, the first finals match.
            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 5,
                FromMatchNumber1 = 13,
                FromMatchNumber2 = 15,
                FromMatchNumber3 = 17,
                Number = 1,
                Round = 2,
                ToAlliance = "Red",
                ToMatchNumber = 19,
                Description = "Semi 1"
            });

            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 6,
                FromMatchNumber1 = 14,
                FromMatchNumber2 = 16,
                FromMatchNumber3 = 18,
                Number = 2,
                Round = 2,
                ToAlliance = "Blue",
                ToMatchNumber = 19,
                Description = "Semi 2"
            });

            // An empty ToAlliance and a ToMatchNumber of 0 mark the entry with no later match,
            // since no entry in this table lists match 0 among its own matches.
            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 7,
                FromMatchNumber1 = 19,
                FromMatchNumber2 = 20,
                FromMatchNumber3 = 21,
                Number = 1,
                Round = 3,
                ToAlliance = "",
                ToMatchNumber = 0,
                Description = "Finals"
            });

            // Entries 8 to 10 form the smaller bracket, with Round starting again at 1. Semi 1
            // takes 1, 3 and 5, Semi 2 takes 2, 4 and 6, both point at match 7 as Red and Blue,
            // and the finals use 7, 8 and 9. Descriptions repeat across the two brackets, so
            // EliminationId is what tells them apart.
            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 8,
                FromMatchNumber1 = 1,
                FromMatchNumber2 = 3,
                FromMatchNumber3 = 5,
                Number = 1,
                Round = 1,
                ToAlliance = "Red",
                ToMatchNumber = 7,
                Description = "Semi 1"
            });

            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 9,
                FromMatchNumber1 = 2,
                FromMatchNumber2 = 4,
                FromMatchNumber3 = 6,
                Number = 2,
                Round = 1,
                ToAlliance = "Blue",
                ToMatchNumber = 7,
                Description = "Semi 2"
            });

            EliminationMap.Add(new EliminationMapInfo()
            {
                EliminationId = 10,
                FromMatchNumber1 = 7,
                FromMatchNumber2 = 8,
                FromMatchNumber3 = 9,
                Number = 1,
                Round = 2,
                ToAlliance = "",
                ToMatchNumber = 0,
                Description = "Finals"
            });

            // The two type ids agree with the two bracket groups above by count: four quarterfinal
            // series of two alliances make 8, and two semifinal series make 4.
            EliminationTypes.Add(new EliminationTypeInfo()
            {
                Id = 1,
                Description = "8 Alliances"
            });

            EliminationTypes.Add(new EliminationTypeInfo()
            {
                Id = 2,
                Description = "4 Alliances"
            });

            // Ids 1 to 3 equal the number of days in their description, so an Id can stand for
            // NumberOfDays.
            QualificationDayTypes.Add(new DayTypeInfo()
            {
                Id = 1,
                Description = "1 Day"
            });

            QualificationDayTypes.Add(new DayTypeInfo()
            {
                Id = 2,
                Description = "2 Days"
            });

            QualificationDayTypes.Add(new DayTypeInfo()
            {
                Id = 3,
                Description = "3 Days"
            });

            // Qualification defaults to starting the day after construction and lasting two days,
            // which is the Id of the 2 Days entry. UpdateDayParameters is called last, so it runs
            // with both values already set.
            QualificationScheduleParameters.StartDate = DateTime.Now.AddDays(1);
            QualificationScheduleParameters.NumberOfDays = 2;
            QualificationScheduleParameters.UpdateDayParameters();
        }
        public DateTime EliminationStartDate
        {
            get { return _eliminationDate; }
            set
            {
                if (_eliminationDate != value)
                {
                    _eliminationDate = value;
                    SendPropertyChanged("EliminationStartDate");
                }
            }
        }
        /// <summary>
        /// Replacing the whole object raises a notification. Changing its members, as the
        /// constructor does, goes through ScheduleParameterInfo and raises nothing here.
        /// </summary>
        public ScheduleParameterInfo QualificationScheduleParameters
        {
            get { return _qualificationScheduleParameters; }
            set
            {
                if (_qualificationScheduleParameters != value)
                {
                    _qualificationScheduleParameters = value;
                    SendPropertyChanged("QualificationScheduleParameters");
                }
            }
        }
        /// <summary>
        /// Read from the application settings on every get and never announced through
        /// PropertyChanged, so a view sees a changed setting only when it reads the property again.
        /// </summary>
        public bool IsTestEnabled
        {
            get { return Settings.Default.AllowAutoScoreAdjustment; }
        }
        /// <summary>
        /// Also raises TimeDiffString, because that property has no field of its own and is
        /// computed from _timeDifference on each read.
        /// </summary>
        public TimeSpan TimeDifference
        {
            get { return _timeDifference; }
            set
            {
                if (_timeDifference != value)
                {
                    _timeDifference = value;
                    SendPropertyChanged("TimeDifference");
                    SendPropertyChanged("TimeDiffString");
                }
            }
        }
        /// <summary>
        /// Joins Hours, Minutes and Seconds with no zero padding and drops whole days. For example,
        /// 1 hour 5 minutes 3 seconds gives 1:5:3, and 1 day 2 hours gives 2:0:0. A negative span
        /// gives negative parts: minus 90 seconds shows 0:-1:-30.
        /// </summary>
        public String TimeDiffString
        {
            get
            {
                string tmp = string.Format("{0}:{1}:{2}", _timeDifference.Hours, _timeDifference.Minutes, _timeDifference.Seconds);
                return tmp;
            }
        }
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    SendPropertyChanged("Password");
                }
            }
        }
        public string PasswordErrorMessage
        {
            get { return _passwordErrorMessage; }
            set
            {
                if (_passwordErrorMessage != value)
                {
                    _passwordErrorMessage = value;
                    SendPropertyChanged("PasswordErrorMessage");
                }
            }
        }

        /// <summary>
        /// Sets TeamsCanBeReplaced to true only when enable is true and either the current match is
        /// at the practice level or test mode is on. Every other case falls through to false,
        /// including any call with enable false. For example, enable true on a qualification match
        /// with MatchTestMode off gives false. Unlike MatchInPlay, it reads CurrentMatch without a
        /// null check.
        /// </summary>
        public void SetCanChangeTeamNumbers(bool enable)
        {

            if (CurrentMatch.TournamentLevel == (int)TournamentLevel.Practice)
            {
                if (enable)
                {
                    TeamsCanBeReplaced = true;
                    return;
                }
            }

            // Test mode allows replacement at any tournament level; the early return keeps the
            // false assignment below from running.
            if (_matchTestMode)
            {
                if (enable)
                {
                    TeamsCanBeReplaced = true;
                    return;
                }
            }

            // Reached when enable is false, or when the match is not practice and test mode is
            // off.
            TeamsCanBeReplaced = false;
        }


        /// <summary>
        /// Unlike the other collection properties, this setter stores a new collection without
        /// raising PropertyChanged, so bindings keep the instance they already hold. The
        /// constructor fills the existing collection instead.
        /// </summary>
        public ObservableCollection<MatchSeperation> MatchSeperation
        {
            get { return _matchSeperation; }
            set { _matchSeperation = value; }
        }

        /// <summary>
        /// A notification fires only when a different PLCIOStatus object is assigned; the same
        /// holds for the other PLC status properties. Changes to IsOk on the object already held
        /// are not reported by this class.
        /// </summary>
        public PLCIOStatus PLCHeartBeat
        {
            get { return _heartBeat; }
            set
            {
                if (_heartBeat != value)
                {
                    _heartBeat = value;
                    SendPropertyChanged("PLCHeartBeat");
                }
            }
        }
        public PLCIOStatus PLCRedIoOk
        {
            get { return _redIo; }
            set
            {
                if (_redIo != value)
                {
                    _redIo = value;
                    SendPropertyChanged("PLCRedIoOk");
                }
            }
        }

        public PLCIOStatus PLCBlueIoOk
        {
            get { return _blueIo; }
            set
            {
                if (_blueIo != value)
                {
                    _blueIo = value;
                    SendPropertyChanged("PLCBlueIoOk");
                }
            }
        }
        public PLCIOStatus PLCASIoOk
        {
            get { return _asIo; }
            set
            {
                if (_asIo != value)
                {
                    _asIo = value;
                    SendPropertyChanged("PLCASIoOk");
                }
            }
        }
        public PLCIOStatus PLCAuxIoOk
        {
            get { return _auxIo; }
            set
            {
                if (_auxIo != value)
                {
                    _auxIo = value;
                    SendPropertyChanged("PLCAuxIoOk");
                }
            }
        }

        /// <summary>
        /// Passes the change to the score statuses in red, blue, aux order. It goes through the
        /// properties, so each one must still be non-null, which holds unless a setter was given
        /// null.
        /// </summary>
        public void ScoreSpareSelectionChanged()
        {
            PLCRedScoreIoOk.SpareSelectionChanged();
            PLCBlueScoreIoOk.SpareSelectionChanged();
            PLCAuxScoreIoOk.SpareSelectionChanged();
        }
        public PLCIOStatus PLCRedScoreIoOk
        {
            get { return _redScoreIo; }
            set
            {
                if (_redScoreIo != value)
                {
                    _redScoreIo = value;
                    SendPropertyChanged("PLCRedScoreIoOk");
                }
            }
        }
        public PLCIOStatus PLCBlueScoreIoOk
        {
            get { return _blueScoreIo; }
            set
            {
                if (_blueScoreIo != value)
                {
                    _blueScoreIo = value;
                    SendPropertyChanged("PLCBlueScoreIoOk");
                }
            }
        }
        public PLCIOStatus PLCAuxScoreIoOk
        {
            get { return _auxScoreIo; }
            set
            {
                if (_auxScoreIo != value)
                {
                    _auxScoreIo = value;
                    SendPropertyChanged("PLCAuxScoreIoOk");
                }
            }
        }

        private int _currentFCUIScreen;
        public int CurrentFCUIScreen
        {
            get { return _currentFCUIScreen; }
            set
            {
                if (_currentFCUIScreen != value)
                {
                    _currentFCUIScreen = value;
                    SendPropertyChanged("CurrentFCUIScreen");
                }
            }
        }
        /// <summary>
        /// Raises three names because CurrentWizardStepIndex and CurrentWizardInstructions are
        /// computed from this field and have no notifications of their own.
        /// </summary>
        public int CurrentWizardStep
        {
            get { return _currentWizardStep; }
            set
            {
                if (_currentWizardStep != value)
                {
                    _currentWizardStep = value;
                    SendPropertyChanged("CurrentWizardStep");
                    SendPropertyChanged("CurrentWizardStepIndex");
                    SendPropertyChanged("CurrentWizardInstructions");
                }
            }
        }
        /// <summary>
        /// Always the step number minus one, so step 3 gives index 2. The setter accepts and
        /// discards any value, so writes from a binding leave the step as it was.
        /// </summary>
        public int CurrentWizardStepIndex
        {
            get { return _currentWizardStep - 1; }
            set
            {
            }
        }
        /// <summary>
        /// Step 0 gives index -1 and an empty string, and step 1 gives the Network Access text at
        /// position 0. A step above the list count has no entry and the indexer throws
        /// ArgumentOutOfRangeException, so CurrentWizardStep must stay between 0 and
        /// WizardSteps.Count.
        /// </summary>
        public string CurrentWizardInstructions
        {
            get 
            {
                if (CurrentWizardStepIndex < 0)
                    return "";
                else
                    return _wizardSteps[CurrentWizardStepIndex].Instructions; 
            }
        }
        /// <summary>
        /// Defaults to Blue Station1. ChangeSelectedTeam moves the selection by assigning new
        /// TeamId values, and each assignment goes through the setter below.
        /// </summary>
        private TeamId _selectedTeam = new TeamId(AllianceType.Blue, StationType.Station1);
        public TeamId SelectedTeam
        {
            get { return _selectedTeam; }
            set
            {
                if (_selectedTeam != value)
                {
                    _selectedTeam = value;
                    SendPropertyChanged("SelectedTeam");
                }
            }
        }
        /// <summary>
        /// Usually written by SetCanChangeTeamNumbers. A value assigned directly lasts only until
        /// that method runs again.
        /// </summary>
        public bool TeamsCanBeReplaced
        {
            get { return _teamsCanBeReplaced; }
            set
            {
                if (_teamsCanBeReplaced != value)
                {
                    _teamsCanBeReplaced = value;
                    SendPropertyChanged("TeamsCanBeReplaced");
                }
            }
        }
        public bool MatchPlayReady
        {
            get { return _matchPlayReady; }
            set
            {
                if (_matchPlayReady != value)
                {
                    _matchPlayReady = value;
                    SendPropertyChanged("MatchPlayReady");
                }
            }
        }

        private bool _readynessMode;
        public bool ReadynessMode
        {
            get { return _readynessMode; }
            set
            {
                if (_readynessMode != value)
                {
                    _readynessMode = value;
                    SendPropertyChanged("ReadynessMode");
                }
            }
        }
        /// <summary>
        /// Returns true only when eventId differs from the current event's id and a matching event
        /// exists in FirstEvents. Asking for the event already selected returns false and changes
        /// nothing, and so does an unknown id. The first matching event wins and the loop stops
        /// there.
        /// </summary>
        public bool SelectNewEvent(int eventId)
        {
            bool eventFound = false;
            if (CurrentEvent.EventId != eventId)
            {
                foreach (FIRSTEventInfo eFound in FirstEvents)
                {
                    if (eFound.EventId == eventId)
                    {
                        // The team, filtered team and award lists are emptied in place, so the
                        // same bound collections remain but hold nothing from the previous event.
                        // Schedules, rankings and alliances are left untouched.
                        CurrentEvent = eFound;
                        eventFound = true;
                        Teams.Clear();
                        FilteredTeams.Clear();
                        AvailableAwards.Clear();
                        break;
                    }
                }
            }
            return eventFound;
        }
        /// <summary>
        /// A new match raises CurrentMatch only. MatchInPlay and TeamsCanBeReplaced depend on the
        /// match but are not refreshed here, so SetCanChangeTeamNumbers has to run again for
        /// TeamsCanBeReplaced to follow a match change.
        /// </summary>
        public MatchInfo CurrentMatch
        {
            get { return _currentMatch; }
            set
            {
                if (_currentMatch != value)
                {
                    _currentMatch = value;
                    SendPropertyChanged("CurrentMatch");
                }
            }
        }
        public MatchInfo LastMatch
        {
            get { return _lastMatch; }
            set
            {
                if (_lastMatch != value)
                {
                    _lastMatch = value;
                    SendPropertyChanged("LastMatch");
                }
            }
        }
        public MatchInfo EditMatch
        {
            get { return _editMatch; }
            set
            {
                if (_editMatch != value)
                {
                    _editMatch = value;
                    SendPropertyChanged("EditMatch");
                }
            }
        }
        /// <summary>
        /// SelectNewEvent assigns this after finding the event. Setting it directly skips the
        /// clearing of Teams, FilteredTeams and AvailableAwards that SelectNewEvent performs.
        /// </summary>
        public FIRSTEventInfo CurrentEvent
        {
            get { return _currentEvent; }
            set
            {
                if (_currentEvent != value)
                {
                    _currentEvent = value;
                    SendPropertyChanged("CurrentEvent");
                }
            }
        }
        public FIRSTEventInfo EditEvent
        {
            get { return _editEvent; }
            set
            {
                if (_editEvent != value)
                {
                    _editEvent = value;
                    SendPropertyChanged("EditEvent");
                }
            }
        }
        public TeamInfo EditTeam
        {
            get { return _editTeam; }
            set
            {
                if (_editTeam != value)
                {
                    _editTeam = value;
                    SendPropertyChanged("EditTeam");
                }
            }
        }
        public AwardInfo EditAward
        {
            get { return _editAward; }
            set
            {
                if (_editAward != value)
                {
                    _editAward = value;
                    SendPropertyChanged("EditAward");
                }
            }
        }
        public ObservableCollection<DayTypeInfo> QualificationDayTypes
        {
            get { return _qualificationDayTypes; }
            set
            {
                if (_qualificationDayTypes != value)
                {
                    _qualificationDayTypes = value;
                    SendPropertyChanged("QualificationDayTypes");
                }
            }
        }
        public ObservableCollection<EliminationTypeInfo> EliminationTypes
        {
            get { return _eliminationTypes; }
            set
            {
                if (_eliminationTypes != value)
                {
                    _eliminationTypes = value;
                    SendPropertyChanged("EliminationTypes");
                }
            }
        }
        /// <summary>
        /// SelectNewEvent searches this list by EventId, so an event must be in it before it can be
        /// selected that way.
        /// </summary>
        public ObservableCollection<FIRSTEventInfo> FirstEvents
        {
            get { return _firstEvents; }
            set
            {
                if (_firstEvents != value)
                {
                    _firstEvents = value;
                    SendPropertyChanged("FirstEvents");
                }
            }
        }
        /// <summary>
        /// BuildFilteredTeams, CalculateCompetingCount, TeamsIsDirty and CleanTeams all read this
        /// list. The counting and dirty methods use the field directly, so a replacement assigned
        /// here is what they see next.
        /// </summary>
        public ObservableCollection<TeamInfo> Teams
        {
            get { return _teams; }
            set
            {
                if (_teams != value)
                {
                    _teams = value;
                    SendPropertyChanged("Teams");
                }
            }
        }
        public ObservableCollection<TeamRankingInfo> Ranks
        {
            get { return _ranks; }
            set
            {
                if (_ranks != value)
                {
                    _ranks = value;
                    SendPropertyChanged("Ranks");
                }
            }
        }
        public ObservableCollection<TeamRankingInfo> TeamsByCoopertition
        {
            get { return _teamsByCoopertition; }
            set
            {
                if (_teamsByCoopertition != value)
                {
                    _teamsByCoopertition = value;
                    SendPropertyChanged("TeamsByCoopertition");
                }
            }
        }
        public ObservableCollection<TeamRankingInfo> AvailableRanks
        {
            get { return _availableRanks; }
            set
            {
                if (_availableRanks != value)
                {
                    _availableRanks = value;
                    SendPropertyChanged("AvailableRanks");
                }
            }
        }
        public ObservableCollection<AllianceInfo> Alliances
        {
            get { return _alliances; }
            set
            {
                if (_alliances != value)
                {
                    _alliances = value;
                    SendPropertyChanged("Alliances");
                }
            }
        }
        /// <summary>
        /// Holds the constructor's fixed pairings until replaced; replacing the collection discards
        /// those defaults.
        /// </summary>
        public ObservableCollection<EliminationAllianceMapInfo> EliminationAllianceMap
        {
            get { return _eliminationAllianceMap; }
            set
            {
                if (_eliminationAllianceMap != value)
                {
                    _eliminationAllianceMap = value;
                    SendPropertyChanged("EliminationAllianceMap");
                }
            }
        }
        public ObservableCollection<EliminationMapInfo> EliminationMap
        {
            get { return _eliminationMap; }
            set
            {
                if (_eliminationMap != value)
                {
                    _eliminationMap = value;
                    SendPropertyChanged("EliminationMap");
                }
            }
        }
        public BracketInfo Bracket
        {
            get { return _bracket; }
            set
            {
                if (_bracket != value)
                {
                    _bracket = value;
                    SendPropertyChanged("Bracket");
                }
            }
        }
        public FieldReadinessInfo FieldReadiness
        {
            get { return _fieldRediness; }
            set
            {
                if (_fieldRediness != value)
                {
                    _fieldRediness = value;
                    SendPropertyChanged("FieldReadiness");
                }
            }
        }
        /// <summary>
        /// Written by CalculateCompetingCount. Because of the != check, a recount that gives the
        /// same number raises nothing.
        /// </summary>
        public int CompetingTeamCount
        {
            get { return _competingTeamCount; }
            set
            {
                if (_competingTeamCount != value)
                {
                    _competingTeamCount = value;
                    SendPropertyChanged("CompetingTeamCount");
                }
            }
        }
        /// <summary>
        /// BuildFilteredTeams clears and refills whatever collection is held here, so after a
        /// replacement it is the new one that gets rebuilt.
        /// </summary>
        public ObservableCollection<TeamInfo> FilteredTeams
        {
            get { return _filteredTeams; }
            set
            {
                if (_filteredTeams != value)
                {
                    _filteredTeams = value;
                    SendPropertyChanged("FilteredTeams");
                }
            }
        }
        public ObservableCollection<AwardInfo> AvailableAwards
        {
            get { return _availableAwards; }
            set
            {
                if (_availableAwards != value)
                {
                    _availableAwards = value;
                    SendPropertyChanged("AvailableAwards");
                }
            }
        }
        public ObservableCollection<ScheduleDetailInfo> CurrentSchedule
        {
            get { return _currentSchedule; }
            set
            {
                if (_currentSchedule != value)
                {
                    _currentSchedule = value;
                    SendPropertyChanged("CurrentSchedule");
                }
            }
        }
        public ObservableCollection<ScheduleDetailInfo> PracticeSchedule
        {
            get { return _practiceSchedule; }
            set
            {
                if (_practiceSchedule != value)
                {
                    _practiceSchedule = value;
                    SendPropertyChanged("PracticeSchedule");
                }
            }
        }
        public ObservableCollection<TeamStatistic> PracticeScheduleStatistics
        {
            get { return _practiceScheduleStatistics; }
            set
            {
                if (_practiceScheduleStatistics != value)
                {
                    _practiceScheduleStatistics = value;
                    SendPropertyChanged("PracticeScheduleStatistics");
                }
            }
        }
        public ObservableCollection<ScheduleDetailInfo> QualificationSchedule
        {
            get { return _qualificationSchedule; }
            set
            {
                if (_qualificationSchedule != value)
                {
                    _qualificationSchedule = value;
                    SendPropertyChanged("QualificationSchedule");
                }
            }
        }
        public ObservableCollection<TeamStatistic> QualificationScheduleStatistics
        {
            get { return _qualificationScheduleStatistics; }
            set
            {
                if (_qualificationScheduleStatistics != value)
                {
                    _qualificationScheduleStatistics = value;
                    SendPropertyChanged("QualificationScheduleStatistics");
                }
            }
        }
        public ObservableCollection<ScheduleDetailInfo> EliminationSchedule
        {
            get { return _eliminationSchedule; }
            set
            {
                if (_eliminationSchedule != value)
                {
                    _eliminationSchedule = value;
                    SendPropertyChanged("EliminationSchedule");
                }
            }
        }
        /// <summary>
        /// CurrentWizardInstructions indexes the field behind this property, so a replacement list
        /// must keep its steps in StepNumber order starting at 1.
        /// </summary>
        public ObservableCollection<WizardInfo> WizardSteps
        {
            get { return _wizardSteps; }
            set
            {
                if (_wizardSteps != value)
                {
                    _wizardSteps = value;
                    SendPropertyChanged("WizardSteps");
                }
            }
        }
        /// <summary>
        /// Hands back the shared Settings.Default object on every get. There is no backing field,
        /// and no notification is ever raised for it.
        /// </summary>
        public Settings Settings
        {
            get { return Settings.Default; }
        }
        public ObservableCollection<VideoSwitchInfo> VideoSwitchOptions
        {
            get { return _videoSwitchOptions; }
            set
            {
                if (_videoSwitchOptions != value)
                {
                    _videoSwitchOptions = value;
                    SendPropertyChanged("VideoSwitchOptions");
                }
            }
        }
        private VideoSwitchInfo _currentVideoSwitch;
        public VideoSwitchInfo CurrentVideoSwitch
        {
            get { return _currentVideoSwitch; }
            set
            {
                if (_currentVideoSwitch != value)
                {
                    _currentVideoSwitch = value;
                    SendPropertyChanged("CurrentVideoSwitch");
                }
            }
        }

        /// <summary>
        /// Starts at 1. This class only stores the value and raises ScoreAdjust when it changes.
        /// </summary>
        private int _scoreAdjust = 1;
        public int ScoreAdjust
        {
            get { return _scoreAdjust; }
            set
            {
                if (_scoreAdjust != value)
                {
                    _scoreAdjust = value;
                    SendPropertyChanged("ScoreAdjust");
                }
            }
        }
        /// <summary>
        /// True only when CurrentMatch's status is AutoInProgress or TeleoperationInProgress. A
        /// null match or any other status gives false. It is computed on every read, and no setter
        /// here raises a notification for it.
        /// </summary>
        public bool MatchInPlay
        {
            get
            {
                bool matchInPlay = false;

                if (_currentMatch != null)
                {
                    if (_currentMatch.MatchStatus == MatchStatusType.AutoInProgress ||
                        _currentMatch.MatchStatus == MatchStatusType.TeleoperationInProgress)
                        matchInPlay = true;
                }
                return matchInPlay;
            }
        }
        /// <summary>
        /// Changing test mode does not recompute TeamsCanBeReplaced; SetCanChangeTeamNumbers reads
        /// the field the next time it is called.
        /// </summary>
        public bool MatchTestMode
        {
            get { return _matchTestMode; }
            set
            {
                if (_matchTestMode != value)
                {
                    _matchTestMode = value;
                    SendPropertyChanged("MatchTestMode");
                }
            }
        }
        /// <summary>
        /// Moves SelectedTeam around a six-position cycle. Step -1 runs Blue1, Blue2, Blue3, Red1,
        /// Red2, Red3 and back to Blue1. Step 1 runs the same cycle backwards, from Blue1 to Red3,
        /// Red2, Red1, Blue3 and Blue2. Any other step value leaves the selection unchanged.
        /// </summary>
        public void ChangeSelectedTeam(int step)
        {
            if (step == -1)
            {
                if (SelectedTeam.Station == StationType.Station1)
                {
                    SelectedTeam = new TeamId(SelectedTeam.Alliance, StationType.Station2);
                }
                else if (SelectedTeam.Station == StationType.Station2)
                {
                    SelectedTeam = new TeamId(SelectedTeam.Alliance, StationType.Station3);
                }
                else if (SelectedTeam.Alliance == AllianceType.Red)
                {
                    // Reached when the station is neither Station1 nor Station2, so from the last
                    // station the selection crosses to Station1 of the other alliance.
                    SelectedTeam = new TeamId(AllianceType.Blue, StationType.Station1);
                }
                else
                {
                    SelectedTeam = new TeamId(AllianceType.Red, StationType.Station1);
                }
            }
            else if (step == 1)
            {
                if (SelectedTeam.Station == StationType.Station3)
                {
                    SelectedTeam = new TeamId(SelectedTeam.Alliance, StationType.Station2);
                }
                else if (SelectedTeam.Station == StationType.Station2)
                {
                    SelectedTeam = new TeamId(SelectedTeam.Alliance, StationType.Station1);
                }
                else if (SelectedTeam.Alliance == AllianceType.Red)
                {
                    // From Station1 the selection crosses to Station3 of the other alliance, the
                    // mirror of the step -1 crossing.
                    SelectedTeam = new TeamId(AllianceType.Blue, StationType.Station3);
                }
                else
                {
                    SelectedTeam = new TeamId(AllianceType.Red, StationType.Station3);
                }
            }
        }
        /// <summary>
        /// Counts teams whose Competing flag is true and stores the result; for example, five teams
        /// with three competing give 3, and an empty list gives 0. Nothing here watches the flags,
        /// so it must be called again after they change.
        /// </summary>
        public void CalculateCompetingCount()
        {

            // The query selects the flag itself rather than the team, but only the number of
            // matches is used.
            var team = from t in _teams
                       where t.Competing == true
                       select t.Competing;

            CompetingTeamCount = team.Count<bool>();
        }

        /// <summary>
        /// Returns true as soon as one team reports IsDirty, and false for an empty list.
        /// CleanTeams is the counterpart that calls MarkClean on every team.
        /// </summary>
        public bool TeamsIsDirty()
        {
            bool rc = false;
            foreach (TeamInfo t in _teams)
            {
                if (t.IsDirty)
                {
                    rc = true;
                    break;
                }
            }
            return rc;
        }
        /// <summary>
        /// Same check as TeamsIsDirty but over the alliances: it stops at the first dirty one and
        /// returns false for an empty list.
        /// </summary>
        public bool AlliancesIsDirty()
        {
            bool rc = false;
            foreach (AllianceInfo a in _alliances)
            {
                if (a.IsDirty)
                {
                    rc = true;
                    break;
                }
            }
            return rc;
        }
        /// <summary>
        /// Calls MarkClean on each alliance in list order; with no alliances it does nothing.
        /// </summary>
        public void CleanAlliances()
        {
            foreach (AllianceInfo a in _alliances)
            {
                a.MarkClean();
            }
        }
        /// <summary>
        /// Empties FilteredTeams and refills the same collection with the Teams entries whose
        /// Competing flag equals competing, in their Teams order. Passing true lists the competing
        /// teams, and false lists the rest. Because the collection is reused, bound views see a
        /// clear followed by additions rather than a new collection.
        /// </summary>
        public void BuildFilteredTeams(Boolean competing)
        {
            FilteredTeams.Clear();
            var filtered = from t in Teams
                           where t.Competing == competing
                           select t;
            FilteredTeams.AddRange(filtered);
        }
        /// <summary>
        /// Calls MarkClean on each team, so TeamsIsDirty reflects only changes made after this
        /// call.
        /// </summary>
        public void CleanTeams()
        {
            foreach (TeamInfo t in _teams)
            {
                t.MarkClean();
            }
        }

        /// <summary>
        /// Raised by SendPropertyChanged with the name of the property that changed, or of a
        /// computed property that depends on it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers first, so raising with none attached does nothing. The method is
        /// protected virtual, so a derived class can change how notifications are sent.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
