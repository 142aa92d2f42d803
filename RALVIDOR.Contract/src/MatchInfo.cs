/*
 * Holds the state of one match and derives the field light states from it. That state covers its
 * ids, timer values, a status string, six driver stations and a score object. Most serialized
 * properties use the same setter steps: they send change notifications through the base Info
 * methods and record the old value, which Restore and MarkClean act on later. Stations are found
 * by alliance and station number through GetStation, which adds a station when none matches, so
 * the named station properties never return null. SetReady recomputes the ready flags and then the
 * lights, so it must run again after station, status or score changes for the lights to follow.
 * ResetMatch puts the match back to its pre-start values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;

using System.Collections.ObjectModel;


namespace RALVIDOR.Contract 
{

    /// <summary>
    /// Only members marked DataMember are serialized. The light states, the three ready flags and
    /// the two timer warning flags are not serialized, so a copy built from serialized data has
    /// their default values until SetReady runs.
    /// </summary>
    [DataContract]
    public class MatchInfo : Info 
    {
 
        /// <summary>
        /// The field initializer calls Info.NewId(), and the constructor then assigns another
        /// Info.NewId() through the MatchId property, so the constructor's value is the one an
        /// instance ends up with.
        /// </summary>
        private string _matchId = Info.NewId();

        private int _eventId;

        private int _matchNumber;

        /// <summary>
        /// Default timer value for autonomous, 15. ResetMatch copies it into TimeLeft.
        /// </summary>
        private int _autoStartTime = 15;

        private int _tournamentLevel;

        private bool _auto;
        
        /// <summary>
        /// Default of 120 for the manual timer. Nothing shown in this class reads it apart from its
        /// property.
        /// </summary>
        private int _manualStartTime = 120;

        private int _timeLeft;

        /// <summary>
        /// Status is a free string, and the light methods compare it with exact, case-sensitive
        /// literals. Only the values they list ("NotStarted", "AutoPaused", "TelePaused",
        /// "AutoEnd", "Timeout", "TeleEnd", "AutoInProgress", "TeleInProgress") change the lights;
        /// any other value counts as none of them.
        /// </summary>
        private string _matchStatus = "NotStarted";

        private bool _timerWarning1Fired;

        private bool _matchReady;

        private bool _redAllianceReady;

        private bool _blueAllianceReady;

        private bool _timerWarning2Fired;

        /// <summary>
        /// Backing list for all stations, shared by the Stations property, GetStation and the six
        /// named station properties. Its order follows the insertion order, not the alliance or
        /// station number.
        /// </summary>
        private ObservableCollection<StationInfo> _stations = new ObservableCollection<StationInfo>() ; 

        /// <summary>
        /// Score object that holds a reference back to this match. The arena lights read its
        /// RedAllianceFlag and BlueAllianceFlag.
        /// </summary>
        private Score2010Info _scoreInfo;

        private MatchActiveLightState _matchLight;

        private ArenaLightState _redArenaLight;

        private ArenaLightState _blueArenaLight;

        private TeamLightState _red1TeamLight;

        private TeamLightState _red2TeamLight;

        private TeamLightState _red3TeamLight;

        private TeamLightState _blue1TeamLight;

        private TeamLightState _blue2TeamLight;

        private TeamLightState _blue3TeamLight;


        /// <summary>
        /// Builds the score first, linked to this instance, and then the six standard stations, so
        /// that GetStation finds them instead of adding new ones.
        /// </summary>
        public MatchInfo()
        {
            _scoreInfo = new Score2010Info(this);
            this.MatchId = Info.NewId();

            // Stations are added as Red 1, 2, 3, then Blue 1, 2, 3. A fresh match therefore has
            // exactly the six that SetReady's count check requires.
            StationInfo redStation1 = new StationInfo();
            redStation1.AllianceTypeId = (int) AllianceType.Red;
            redStation1.StationNumber = (int) StationType.Station1;
            _stations.Add(redStation1);

            StationInfo redStation2 = new StationInfo();
            redStation2.AllianceTypeId = (int)AllianceType.Red;
            redStation2.StationNumber = (int)StationType.Station2;
            _stations.Add(redStation2);

            StationInfo redStation3 = new StationInfo();
            redStation3.AllianceTypeId = (int)AllianceType.Red;
            redStation3.StationNumber = (int)StationType.Station3;
            _stations.Add(redStation3);

            StationInfo blueStation1 = new StationInfo();
            blueStation1.AllianceTypeId = (int)AllianceType.Blue;
            blueStation1.StationNumber = (int)StationType.Station1;
            _stations.Add(blueStation1);

            StationInfo blueStation2 = new StationInfo();
            blueStation2.AllianceTypeId = (int)AllianceType.Blue;
            blueStation2.StationNumber = (int)StationType.Station2;
            _stations.Add(blueStation2);

            StationInfo blueStation3 = new StationInfo();
            blueStation3.AllianceTypeId = (int)AllianceType.Blue;
            blueStation3.StationNumber = (int)StationType.Station3;
            _stations.Add(blueStation3);
            
        
        }

        /// <summary>
        /// Setter steps shared by most properties below: an equal value does nothing. Otherwise it
        /// sends a changing notification, records the old value under the property name, stores the
        /// new value and sends a changed notification. That order means the recorded value is
        /// always the one before this change.
        /// </summary>
        [DataMember]
        public int EventId 
        {
            get { return _eventId; }
            set
            {
                if (_eventId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("EventId",_eventId);
                    _eventId = value;
                    SendPropertyChanged("EventId");
                }
            }
        }

        [DataMember]
        public int MatchNumber
        {
            get { return _matchNumber; }
            set
            {
                if (_matchNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MatchNumber",_matchNumber);
                    _matchNumber = value;
                    SendPropertyChanged("MatchNumber");
                }
            }


        }

        [DataMember]
        public int TimeLeft 
        {
            get { return _timeLeft; }
            set
            {
                if (_timeLeft != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TimeLeft",_timeLeft);
                    _timeLeft = value;
                    SendPropertyChanged("TimeLeft");
                }
            }
        }

        [DataMember]
        public int AutoStartTime 
        {
            get { return _autoStartTime; }
            set
            {
                if (_autoStartTime != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AutoStartTime",_autoStartTime);
                    _autoStartTime = value;
                    SendPropertyChanged("AutoStartTime");
                }
            }
        }

        [DataMember]
        public int ManualStartTime 
        {
            get { return _manualStartTime; }
            set
            {
                if (_manualStartTime != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ManualStartTime",_manualStartTime);
                    _manualStartTime = value;
                    SendPropertyChanged("ManualStartTime");
                }
            }
        }

        [DataMember]
        public string MatchId 
        {
            get
            {
                return _matchId;
            }
            set
            {
                if (_matchId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MatchId", _matchId);
                    _matchId = value;
                    SendPropertyChanged("MatchId");
                }
            }
        }

        [DataMember]
        public int TournamentLevel 
        {
            get { return _tournamentLevel; }
            set
            {
                if (_tournamentLevel != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TournamentLevel",_tournamentLevel);
                    _tournamentLevel = value;
                    SendPropertyChanged("TournamentLevel");
                }
            }
        }

        [DataMember]
        public bool Auto 
        {
            get { return _auto; }
            set
            {
                if (_auto!= value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Auto",_auto);
                    _auto = value;
                    SendPropertyChanged("Auto");
                }
            }
        }

        /// <summary>
        /// Replacing the collection records the old collection object as the original value. From
        /// then on GetStation and the named station properties work on the new collection, and it
        /// may lack some stations until GetStation adds them.
        /// </summary>
        [DataMember]
        public ObservableCollection<StationInfo> Stations 
        {
            get { return _stations; }
            set
            {
                if (_stations != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Stations", _stations );
                    _stations = value;
                    SendPropertyChanged("Stations");
                }
            }
        }

        /// <summary>
        /// Restores the base values first and then the score, because the score keeps its own
        /// original values apart from this object.
        /// </summary>
        public override void Restore()
        {
            base.Restore();
            Score.Restore();
        }

        /// <summary>
        /// Cleans only the six stations reached through the named properties, plus the score.
        /// Reading those properties adds any missing standard station, while IsDirty checks every
        /// entry in the collection.
        /// </summary>
        public override void MarkClean()
        {
            base.MarkClean();
            
            this.RedAllianceStation1.MarkClean();
            this.RedAllianceStation2.MarkClean();
            this.RedAllianceStation3.MarkClean();
            this.BlueAllianceStation1.MarkClean();
            this.BlueAllianceStation2.MarkClean();
            this.BlueAllianceStation3.MarkClean();
            Score.MarkClean();
        }


        /// <summary>
        /// Linear search for the first station whose alliance id and station number both equal the
        /// enum values cast to int. When there is no match, a new station is created, appended to
        /// the collection and returned, so a read can change the collection and raise its add
        /// notification.
        /// </summary>
        public StationInfo GetStation(AllianceType alliance, StationType station)
        {
            foreach (StationInfo stationInfo in _stations)
            {
                if (stationInfo.AllianceTypeId == (int)alliance && stationInfo.StationNumber == (int)station)
                {
                    return stationInfo;
                }
            }
            //Station not found, create one.
            StationInfo newStationInfo = new StationInfo();
            newStationInfo.AllianceTypeId = (int) alliance;
            newStationInfo.StationNumber = (int) station;
            // The new station has only the two ids set. Each later lookup for the same pair finds
            // it, so repeated calls add at most one station per pair.
            _stations.Add(newStationInfo);
            return newStationInfo;
        }

        public StationInfo RedAllianceStation1 
        {
            get { 
                return GetStation(AllianceType.Red,StationType.Station1); 
            }
            set
            {
                // The current station is fetched, or created, through GetStation. When it differs
                // from the new value, the new value is written into that station's index, so the
                // collection keeps its order and raises a replace notification. The same steps
                // repeat for the other five station setters.
                StationInfo s = GetStation(AllianceType.Red, StationType.Station1);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedAllianceStation1", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("RedAllianceStation1");
                }
            }
        }
        
    


        public StationInfo RedAllianceStation2 
        {
            get { 
                return GetStation(AllianceType.Red,StationType.Station2); 
            }
            set
            {
                StationInfo s = GetStation(AllianceType.Red, StationType.Station2);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedAllianceStation2", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("RedAllianceStation2");
                }
            }
        }

        public StationInfo RedAllianceStation3 
        {
            get { 
                return GetStation(AllianceType.Red,StationType.Station3); 
            }
            set
            {
                StationInfo s = GetStation(AllianceType.Red, StationType.Station3);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedAllianceStation3", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("RedAllianceStation3");
                }
            }
        }

        /// <summary>
        /// Joins the TeamId of Red stations 1 to 3 with single spaces in station order. For
        /// example, ids 10, 20 and 30 give "10 20 30". Reading this property can add missing Red
        /// stations through GetStation.
        /// </summary>
        public string RedAllianceTeam
        {
            get {
                return string.Format("{0} {1} {2}",
                    GetStation(AllianceType.Red, StationType.Station1).TeamId, 
                    GetStation(AllianceType.Red, StationType.Station2).TeamId,
                    GetStation(AllianceType.Red, StationType.Station3).TeamId);
            }

        }

        /// <summary>
        /// Same as RedAllianceTeam, but for Blue stations 1 to 3.
        /// </summary>
        public string BlueAllianceTeam
        {
            get
            {
                return string.Format("{0} {1} {2}",
                    GetStation(AllianceType.Blue, StationType.Station1).TeamId,
                    GetStation(AllianceType.Blue, StationType.Station2).TeamId,
                    GetStation(AllianceType.Blue, StationType.Station3).TeamId);
            }

        }


        public StationInfo BlueAllianceStation1 
        {
            get { 
                return GetStation(AllianceType.Blue,StationType.Station1); 
            }
            set
            {
                StationInfo s = GetStation(AllianceType.Blue, StationType.Station1);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueAllianceStation1", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("BlueAllianceStation1");
                }
            }
        }

        public StationInfo BlueAllianceStation2 
        {
            get { 
                return GetStation(AllianceType.Blue,StationType.Station2); 
            }
            set
            {
                StationInfo s = GetStation(AllianceType.Blue, StationType.Station2);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueAllianceStation2", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("BlueAllianceStation2");
                }
            }
        }

        public StationInfo BlueAllianceStation3 
        {
            get { 
                return GetStation(AllianceType.Blue,StationType.Station3); 
            }
            set
            {
                StationInfo s = GetStation(AllianceType.Blue, StationType.Station3);
                if (s != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueAllianceStation3", s);
                    if (s != null)
                        _stations[_stations.IndexOf(s)] = value;
                    else
                    {
                        s = value;
                        _stations.Add(s);
                    }
                    SendPropertyChanged("BlueAllianceStation3");
                }
            }
        }

        /// <summary>
        /// The light and ready setters below send notifications but record no original value, so
        /// Restore has nothing for them. SetReady and the light methods it calls recompute their
        /// values.
        /// </summary>
        public MatchActiveLightState MatchLight 
        {
            get { return _matchLight; }
            set
            {
                if (_matchLight != value)
                {
                    SendPropertyChanging();
                    _matchLight = value;
                    SendPropertyChanged("MatchLight");
                }
            }
        }

        public ArenaLightState BlueArenaLight 
        {
            get { return _blueArenaLight; }
            set
            {
                if (_blueArenaLight != value)
                {
                    SendPropertyChanging();
                    _blueArenaLight = value;
                    SendPropertyChanged("BlueArenaLight");
                }
            }
        }


        public ArenaLightState RedArenaLight
        {
            get { return _redArenaLight; }
            set
            {
                if (_redArenaLight != value)
                {
                    SendPropertyChanging();
                    _redArenaLight = value;
                    SendPropertyChanged("RedArenaLight");
                }
            }
        }

        public TeamLightState RedAllianceStation1Light 
        {
            get { return _red1TeamLight; }
            set
            {
                if (_red1TeamLight != value)
                {
                    SendPropertyChanging();
                    _red1TeamLight = value;
                    SendPropertyChanged("RedAllianceStation1Light");
                }

            }
        }

        public TeamLightState RedAllianceStation2Light 
        {
            get { return _red2TeamLight; }
            set
            {
                if (_red2TeamLight != value)
                {
                    SendPropertyChanging();
                    _red2TeamLight = value;
                    SendPropertyChanged("RedAllianceStation2Light");
                }

            }
        }

        public TeamLightState RedAllianceStation3Light 
        {
            get { return _red3TeamLight; }
            set
            {
                if (_red3TeamLight != value)
                {
                    SendPropertyChanging();
                    _red3TeamLight = value;
                    SendPropertyChanged("RedAllianceStation3Light");
                }

            }
        }

        public TeamLightState BlueAllianceStation1Light 
        {
            get { return _blue1TeamLight; }
            set
            {
                if (_blue1TeamLight != value)
                {
                    SendPropertyChanging();
                    _blue1TeamLight = value;
                    SendPropertyChanged("BlueAllianceStation1Light");
                }

            }
        }

        public TeamLightState BlueAllianceStation2Light 
        {
            get { return _blue2TeamLight; }
            set
            {
                if (_blue2TeamLight != value)
                {
                    SendPropertyChanging();
                    _blue2TeamLight = value;
                    SendPropertyChanged("BlueAllianceStation2Light");
                }

            }
        }

        public TeamLightState BlueAllianceStation3Light 
        {
            get { return _blue3TeamLight; }
            set
            {
                if (_blue3TeamLight != value)
                {
                    SendPropertyChanging();
                    _blue3TeamLight = value;
                    SendPropertyChanged("BlueAllianceStation3Light");
                }

            }
        }



        /// <summary>
        /// Set by SetReady from the Red stations' TeamReady values. SetArenaLight and MatchReady
        /// read it.
        /// </summary>
        public bool RedAllianceReady 
        {
            get { return _redAllianceReady; }
            set
            {
                if (_redAllianceReady != value)
                {
                    SendPropertyChanging();
                    _redAllianceReady = value;
                    SendPropertyChanged("RedAllianceReady");
                }
            }
        }

        public bool BlueAllianceReady
        {
            get { return _blueAllianceReady; }
            set
            {
                if (_blueAllianceReady != value)
                {
                    SendPropertyChanging();
                    _blueAllianceReady = value;
                    SendPropertyChanged("BlueAllianceReady");
                }
            }
        }

        public bool MatchReady
        {
            get { return _matchReady; }
            set
            {
                if (_matchReady != value)
                {
                    SendPropertyChanging();
                    _matchReady = value;
                    SendPropertyChanged("MatchReady");
                }
            }
        }

        /// <summary>
        /// Recomputes readiness and then all lights in this order: alliance flags, MatchReady,
        /// match light, station lights, arena lights. The lights read MatchReady and the alliance
        /// flags, so those must be set first.
        /// </summary>
        public void SetReady()
        {
            // The count must be exactly six. With five or seven stations, both alliances are
            // marked not ready. SetTeamLight later in this call adds any missing standard station
            // through GetStation, so a following call can see six.
            if (Stations.Count() != 6)
            {
                BlueAllianceReady = false;
                RedAllianceReady = false;
            }
            else
            {
                // Selects stations with AllianceTypeId 1 whose TeamReady is false. Red is ready
                // only when there are none. For example, if one of the three has TeamReady false,
                // the count is 1 and RedAllianceReady becomes false.
                IEnumerable<StationInfo> redAllianceStations =
                                    Stations.Where(a => a.AllianceTypeId == 1 && !a.TeamReady == true);
                if (redAllianceStations.Count() > 0)
                    RedAllianceReady = false;
                else
                    RedAllianceReady = true;

                // Same test for AllianceTypeId 2 gives BlueAllianceReady. The literal ids 1 and 2
                // are compared directly here, not through the AllianceType enum.
                IEnumerable<StationInfo> blueAllianceStations =
                                   Stations.Where(a => a.AllianceTypeId == 2 && !a.TeamReady == true);
                if (blueAllianceStations.Count() > 0)
                    BlueAllianceReady = false;
                else
                    BlueAllianceReady = true;
            }

            // The match is ready only when both alliances are ready. For example, Red true and
            // Blue false gives false, and the match light cannot flash.
            this.MatchReady = this.RedAllianceReady && this.BlueAllianceReady;

            SetMatchLight();
            SetTeamLight();
            SetArenaLight();
        }

        /// <summary>
        /// Each alliance light is chosen on its own in the same three steps: flash, steady, off.
        /// Flash wins over steady, although their status lists do not overlap.
        /// </summary>
        void SetArenaLight()
        {
            // Red flashes while Red is ready but the match as a whole is not, in a waiting status.
            // For example, with status "NotStarted", Red ready and Blue not ready, MatchReady is
            // false and Red flashes.
            if (RedAllianceReady && !MatchReady &&
                (MatchStatus == "NotStarted" ||
                 MatchStatus == "AutoPaused" ||
                 MatchStatus == "TelePaused" ||
                 MatchStatus == "AutoEnd" ||
                 MatchStatus == "Timeout"))
            {
                RedArenaLight = ArenaLightState.Flash;
            }
            else if ((MatchStatus == "TeleEnd" ||
                      MatchStatus == "AutoInProgress" ||
                      MatchStatus == "TeleInProgress") &&
                     Score.RedAllianceFlag)
            {
                // Steady during autonomous or teleop, or at "TeleEnd", only while the score's Red
                // flag is set. In those statuses with the flag clear, the light is off.
                RedArenaLight = ArenaLightState.Steady;
            }
            else
            {
                RedArenaLight = ArenaLightState.Off;
            }

            // Mirror of the Red logic, using BlueAllianceReady and Score.BlueAllianceFlag.
            if (BlueAllianceReady && !MatchReady &&
                (MatchStatus == "NotStarted" ||
                 MatchStatus == "AutoPaused" ||
                 MatchStatus == "TelePaused" ||
                 MatchStatus == "AutoEnd" ||
                 MatchStatus == "Timeout"))
            {
                BlueArenaLight = ArenaLightState.Flash;
            }
            else if ((MatchStatus == "TeleEnd" ||
                      MatchStatus == "AutoInProgress" ||
                      MatchStatus == "TeleInProgress") &&
                     Score.BlueAllianceFlag)
            {
                BlueArenaLight = ArenaLightState.Steady;
            }
            else
            {
                BlueArenaLight = ArenaLightState.Off;
            }
        }
 


        /// <summary>
        /// Priority order: steady while autonomous or teleop is in progress; flash when the match
        /// is ready and the status is not "TeleEnd"; otherwise off. For example, MatchReady true
        /// and status "AutoPaused" gives flash.
        /// </summary>
        void SetMatchLight()
        {
            if (this._matchStatus == "TeleInProgress" || this._matchStatus == "AutoInProgress")
            {
                MatchLight = MatchActiveLightState.Steady;
            }
            else if (MatchReady && MatchStatus != "TeleEnd")
            {
                MatchLight = MatchActiveLightState.Flash;
            }
            else
            {
                MatchLight = MatchActiveLightState.Off;
            }
        }

        /// <summary>
        /// Each station light goes through GetTeamLightState, which reads the station through the
        /// named properties. These calls can therefore add missing standard stations.
        /// </summary>
        void SetTeamLight()
        {
            RedAllianceStation1Light = GetTeamLightState(AllianceType.Red, StationType.Station1);
            RedAllianceStation2Light = GetTeamLightState(AllianceType.Red, StationType.Station2);
            RedAllianceStation3Light = GetTeamLightState(AllianceType.Red, StationType.Station3);

            BlueAllianceStation1Light = GetTeamLightState(AllianceType.Blue, StationType.Station1);
            BlueAllianceStation2Light = GetTeamLightState(AllianceType.Blue, StationType.Station2);
            BlueAllianceStation3Light = GetTeamLightState(AllianceType.Blue, StationType.Station3);
        }

        /// <summary>
        /// Changing the status does not recompute any light; SetReady must be called afterwards for
        /// the lights to follow.
        /// </summary>
        [DataMember]
        public string MatchStatus 
        {
            get { return _matchStatus; }
            set
            {
                if (_matchStatus != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MatchStatus", _matchStatus);
                    _matchStatus = value;
                    SendPropertyChanged("MatchStatus");
                }
            }
        }

        /// <summary>
        /// Not serialized, but unlike the light properties it records its original value.
        /// ResetMatch clears both warning flags.
        /// </summary>
        public bool TimerWarning1Fired
        {
            get { return _timerWarning1Fired; }
            set
            {
                if (_timerWarning1Fired != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TimerWarning1Fired", _timerWarning1Fired);
                    _timerWarning1Fired = value;
                    SendPropertyChanged("TimerWarning1Fired");
                }
            }
        }

        public bool TimerWarning2Fired
        {
            get { return _timerWarning2Fired; }
            set
            {
                if (_timerWarning2Fired != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TimerWarning2Fired", _timerWarning2Fired);
                    _timerWarning2Fired = value;
                    SendPropertyChanged("TimerWarning2Fired");
                }
            }
        }


        /// <summary>
        /// Replacing the score records the old score as the original value. The new score's Match
        /// reference is not set here; ResetMatch links it to this match only if it is null.
        /// </summary>
        [DataMember]
        public Score2010Info Score 
        {
            get { return _scoreInfo; }
            set
            {
                if (_scoreInfo != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Score", _scoreInfo);
                    _scoreInfo = value;
                    SendPropertyChanged("Score");
                }
            }
        }

        /// <summary>
        /// Puts the match back to its state before the start: score cleared, warnings cleared,
        /// status "NotStarted", station flags and cards cleared, autonomous mode with the
        /// autonomous time. It does not call SetReady, so the lights keep their last values until
        /// that runs.
        /// </summary>
        public void ResetMatch()
        {
            // Links the score back to this match when its reference is null, so ResetScore and
            // later flag reads work on a score that was set or built without that link.
            if (_scoreInfo.Match == null)
            {
                _scoreInfo.Match = this;
            }

            _scoreInfo.ResetScore();

            TimerWarning1Fired = false;
            TimerWarning2Fired = false;
            MatchStatus = "NotStarted";

            // Each station property goes through GetStation, so a missing standard station is
            // created here before its flags are cleared.
            RedAllianceStation1.IsBypassed = false;
            RedAllianceStation2.IsBypassed = false;
            RedAllianceStation3.IsBypassed = false;
            BlueAllianceStation1.IsBypassed = false;
            BlueAllianceStation2.IsBypassed = false;
            BlueAllianceStation3.IsBypassed = false;


            RedAllianceStation1.IsDisqualified = false;
            RedAllianceStation2.IsDisqualified = false;
            RedAllianceStation3.IsDisqualified = false;
            BlueAllianceStation1.IsDisqualified = false;
            BlueAllianceStation2.IsDisqualified = false;
            BlueAllianceStation3.IsDisqualified = false;

            RedAllianceStation1.Card = 0;
            RedAllianceStation2.Card = 0;
            RedAllianceStation3.Card = 0;
            BlueAllianceStation1.Card = 0;
            BlueAllianceStation2.Card = 0;
            BlueAllianceStation3.Card = 0;

            // Returns to autonomous with the timer at the autonomous start value. With the
            // defaults, TimeLeft becomes 15.
            Auto = true;
            TimeLeft = _autoStartTime;

            RedAllianceStation1.IsScoreControllerEnabled = true;
            RedAllianceStation2.IsScoreControllerEnabled = true;
            RedAllianceStation3.IsScoreControllerEnabled = true;
            BlueAllianceStation1.IsScoreControllerEnabled = true;
            BlueAllianceStation2.IsScoreControllerEnabled = true;
            BlueAllianceStation3.IsScoreControllerEnabled = true;
           

        }

        /// <summary>
        /// Copies the reported driver station values field by field into the station's own status
        /// objects, so any object bound to them keeps its reference. The station's ready, bypass
        /// and card fields are left alone.
        /// </summary>
        public void SetDSStatus(StationInfo station, DSToRALVIDORStatusInfo newStatus)
        {
            station.DSToRALVIDORStatus.RobotIP = newStatus.RobotIP;
            station.DSToRALVIDORStatus.RobotMAC = newStatus.RobotMAC;
            station.DSToRALVIDORStatus.RobotErrorId = newStatus.RobotErrorId;
            station.DSToRALVIDORStatus.TeamId = newStatus.TeamId;
            station.DSToRALVIDORStatus.ErrorReport = newStatus.ErrorReport;
            station.DSToRALVIDORStatus.DSCommVersion = newStatus.DSCommVersion;
            station.DSToRALVIDORStatus.Battery = newStatus.Battery;
            station.DSToRALVIDORStatus.DriverStationErrorId = newStatus.DriverStationErrorId;

            station.Status.Auto = newStatus.DSStatus.Auto;
            station.Status.Competition = newStatus.DSStatus.Competition;
            station.Status.Enabled = newStatus.DSStatus.Enabled;
            station.Status.EStopPressed = newStatus.DSStatus.EStopPressed;
            station.Status.DSLinkActive = newStatus.DSStatus.DSLinkActive;
            
            //Robot does not return estop status
            if (station.Status.EStopPressed == true)
                station.Status.Enabled = false;
            
            station.Status.LinkActive = newStatus.DSStatus.LinkActive;
            station.Status.PCPresent = newStatus.DSStatus.PCPresent;
            station.Status.DroppedPacketCount = newStatus.DSStatus.DroppedPacketCount;
            station.Status.AverageRoundTrip = newStatus.DSStatus.AverageRoundTrip;
            station.Status.TotalPacketsSent = newStatus.DSStatus.TotalPacketsSent;
        }

        /// <summary>
        /// Dirty when the base object or any entry in the collection is dirty, checked in
        /// collection order and stopping at the first dirty one. The score's own state is not
        /// checked here.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                if (base.IsDirty) return true;
                foreach (StationInfo station in _stations)
                {
                    if (station.IsDirty)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Pads to at least three digits with leading zeros. For example, 7 gives "007" and 1234
        /// gives "1234".
        /// </summary>
        public string MatchNumberFormatted 
        {
            get { return this.MatchNumber.ToString("000"); }
        }

        /// <summary>
        /// Maps an alliance and station pair to that station's estop, link, enabled and bypass
        /// values and hands them to the overload below.
        /// </summary>
        private TeamLightState GetTeamLightState(AllianceType alliance, StationType station)
        {
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1:
                    {
                        return GetTeamLightState(this.BlueAllianceStation1.IsEStopped,
                                                 this.BlueAllianceStation1.Status.LinkActive,
                                                 this.BlueAllianceStation1.Status.Enabled,
                                                 this.BlueAllianceStation1.IsBypassed);
                    }
                    case StationType.Station2:
                        {
                            return GetTeamLightState(this.BlueAllianceStation2.IsEStopped,
                                                     this.BlueAllianceStation2.Status.LinkActive,
                                                     this.BlueAllianceStation2.Status.Enabled,
                                                     this.BlueAllianceStation2.IsBypassed);
                        }

                    case StationType.Station3:
                        {
                            return GetTeamLightState(this.BlueAllianceStation3.IsEStopped,
                                                     this.BlueAllianceStation3.Status.LinkActive,
                                                     this.BlueAllianceStation3.Status.Enabled,
                                                     this.BlueAllianceStation3.IsBypassed);
                        }

                }
            }
            else if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1:
                        {
                            return GetTeamLightState(this.RedAllianceStation1.IsEStopped,
                                                     this.RedAllianceStation1.Status.LinkActive,
                                                     this.RedAllianceStation1.Status.Enabled,
                                                     this.RedAllianceStation1.IsBypassed);
                        }

                    case StationType.Station2:
                        {
                            return GetTeamLightState(this.RedAllianceStation2.IsEStopped,
                                                     this.RedAllianceStation2.Status.LinkActive,
                                                     this.RedAllianceStation2.Status.Enabled,
                                                     this.RedAllianceStation2.IsBypassed);
                        }

                    case StationType.Station3:
                        {
                            return GetTeamLightState(this.RedAllianceStation3.IsEStopped,
                                                     this.RedAllianceStation3.Status.LinkActive,
                                                     this.RedAllianceStation3.Status.Enabled,
                                                     this.RedAllianceStation3.IsBypassed);
                        }

                }
            }

            // Reached for any alliance other than Blue or Red, or any station value other than 1
            // to 3.
            throw new InvalidOperationException("Incorrect Alliance or Station specified");

        }


        /// <summary>
        /// Priority: estop gives Fast. Else bypassed or no robot link gives Slow. Else enabled
        /// gives Steady. Else Off. For example, estop false, link true, enabled false and not
        /// bypassed gives Off; the same with enabled true gives Steady.
        /// </summary>
        private TeamLightState GetTeamLightState(bool estop, bool robotLink, bool enabled, bool isBypassed)
        {
            TeamLightState state = TeamLightState.Off;
            if (estop)
            {
                state = TeamLightState.Fast;
            }
            else if (isBypassed || !robotLink)
            {
                state = TeamLightState.Slow;
            }
            else if (enabled)
            {
                if (robotLink)
                    state = TeamLightState.Steady;
            }

            return state;
        }




    }
}
