/*
 * Defines the data contracts that the event manager service exchanges: small response types, one
 * aggregate response that carries schedules, alliances, rankings, events, teams, awards and a
 * bracket, and a schedule entry model. Every class here is marked for DataContract serialization,
 * and only members that carry DataMember go into the message. ScheduleDetailInfo setters route
 * each change through the Info base in a fixed order: they skip equal values, raise a changing
 * notice, record the previous value under the property name, store the new value, and then raise a
 * changed notice with the same name. The response types only hold data.
 */
namespace RALVIDOR.Contract
{

    #region Contract Operations

    [System.Runtime.Serialization.DataContractAttribute()]
    public class Request : Response
    {

        public Request()
        {
        }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class BackupDatabaseResponse : Response
    {
        /// <summary>
        /// Stays null until a caller or the deserializer sets FileName.
        /// </summary>
        private string _fileName;
        

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }


        public BackupDatabaseResponse()
        {
        }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class EventManagerResponse : Response
    {

        /// <summary>
        /// Each collection starts empty so code that builds a response in memory can add to it
        /// directly. DataContractSerializer does not run constructors or field initializers, so on
        /// a deserialized instance a collection that is missing from the message is null, not
        /// empty.
        /// </summary>
        private System.Collections.Generic.List<ScheduleDetailInfo> _scheduleCollection = new System.Collections.Generic.List<ScheduleDetailInfo>();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ScheduleDetailInfo> ScheduleCollection
        {
            get
            {
                return this._scheduleCollection;
            }
            set
            {
                this._scheduleCollection = value;
            }
        }
        
        /// <summary>
        /// Same default as the schedule list: empty when the object is built in code, set from the
        /// message when it is deserialized.
        /// </summary>
        private System.Collections.Generic.List<AllianceInfo> _allianceCollection = new System.Collections.Generic.List<AllianceInfo> ();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<AllianceInfo> AllianceCollection
        {
            get
            {
                return this._allianceCollection;
            }
            set
            {
                this._allianceCollection = value;
            }
        }
        
        private System.Collections.Generic.List<TeamRankingInfo> _rankCollection = new System.Collections.Generic.List<TeamRankingInfo> ();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TeamRankingInfo> RankCollection
        {
            get
            {
                return this._rankCollection;
            }
            set
            {
                this._rankCollection = value;
            }
        }
        
        /// <summary>
        /// Backs EventCollection; the field name and the serialized member name differ, and the
        /// member name is what appears on the wire.
        /// </summary>
        private System.Collections.Generic.List<FIRSTEventInfo> _eventsCollection = new System.Collections.Generic.List<FIRSTEventInfo>();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<FIRSTEventInfo> EventCollection
        {
            get
            {
                return this._eventsCollection;
            }
            set
            {
                this._eventsCollection = value;
            }
        }

        

        private System.Collections.Generic.List<TeamInfo> _teamCollection = new System.Collections.Generic.List<TeamInfo>();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TeamInfo> TeamCollection
        {
            get
            {
                return this._teamCollection;
            }
            set
            {
                this._teamCollection = value;
            }
        }

        private System.Collections.Generic.List<AwardInfo> _awardCollection = new System.Collections.Generic.List<AwardInfo>();
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<AwardInfo> AwardCollection
        {
            get
            {
                return this._awardCollection;
            }
            set
            {
                this._awardCollection = value;
            }
        }

        /// <summary>
        /// Starts as a fresh BracketInfo so Bracket is not null on an instance built in code; the
        /// same deserialization caveat as the collections applies.
        /// </summary>
        private BracketInfo _bracket = new BracketInfo();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public BracketInfo Bracket
        {
            get
            {
                return this._bracket;
            }
            set
            {
                this._bracket = value;
            }
        }
    }

    /// <summary>
    /// Has no members of its own; any status a save returns comes from Response.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class SaveResponse : Response
    {
        
    }
    #endregion Contract Operations

    #region Contract model


    [System.Runtime.Serialization.DataContractAttribute()]
    public class ScheduleDetailInfo : Info
    {

        public ScheduleDetailInfo()
        {
        }

        /// <summary>
        /// Every instance built in code gets its own id from NewId() when it is constructed. When
        /// the object is deserialized this initializer does not run, and the id comes from the
        /// message instead.
        /// </summary>
        private string _scheduleId = NewId();

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScheduleId
        {
            get
            {
                return this._scheduleId;
            }
            set
            {
                // Assigning the current value again does nothing: no notices are raised and no
                // original value is recorded.
                if ((this._scheduleId != value))
                {
                    // The changing notice goes out before the field is touched, so listeners still
                    // see the old state.
                    this.SendPropertyChanging();
                    // Runs before the assignment so the base receives the value being replaced;
                    // moving it after the assignment would record the new value instead.
                    SaveOriginalValue("ScheduleId", _scheduleId);
                    this._scheduleId = value;
                    this.SendPropertyChanged("ScheduleId");
                }
            }
        }

        private int _tournamentLevel;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TournamentLevel
        {
            get
            {
                return this._tournamentLevel;
            }
            set
            {
                // Example: changing TournamentLevel from 0 to 2 calls SendPropertyChanging, then
                // SaveOriginalValue("TournamentLevel", 0), stores 2, and calls
                // SendPropertyChanged("TournamentLevel"). Setting it to 2 again makes none of
                // these calls.
                if ((this._tournamentLevel != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("TournamentLevel", _tournamentLevel);
                    this._tournamentLevel = value;
                    this.SendPropertyChanged("TournamentLevel");
                }
            }
        }
        
        private int _eventId;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EventId
        {
            get
            {
                return this._eventId;
            }
            set
            {
                if ((this._eventId != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("EventId", _eventId);
                    this._eventId = value;
                    this.SendPropertyChanged("EventId");
                }
            }
        }

        private System.DateTime _startTime;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                // DateTime comparison uses the tick count, so values that differ only in Kind
                // count as equal and do not trigger a change.
                if ((this._startTime != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("StartTime", _startTime);
                    this._startTime = value;
                    this.SendPropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// Kept separately from StartTime: changing StartTime does not touch this field, and it is
        /// changed only through its own setter.
        /// </summary>
        private System.DateTime _originalStartTime;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime OriginalStartTime
        {
            get
            {
                return this._originalStartTime;
            }
            set
            {
                // Its own changes are tracked like any other property, under the name
                // "OriginalStartTime".
                if ((this._originalStartTime != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("OriginalStartTime", _originalStartTime);
                    this._originalStartTime = value;
                    this.SendPropertyChanged("OriginalStartTime");
                }
            }
        }

        private System.DateTime _endTime;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndTime
        {
            get
            {
                return this._endTime;
            }
            set
            {
                if ((this._endTime != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("EndTime", _endTime);
                    this._endTime = value;
                    this.SendPropertyChanged("EndTime");
                }
            }
        }

        private string _description;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                // String != compares by content, so assigning an equal string held in a different
                // instance is skipped, while going from null to any string counts as a change.
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("Description", _description);
                    this._description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        private int _teamId;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TeamId
        {
            get
            {
                return this._teamId;
            }
            set
            {
                if ((this._teamId != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("TeamId", _teamId);
                    this._teamId = value;
                    this.SendPropertyChanged("TeamId");
                }
            }
        }

        /// <summary>
        /// Starts as false; the explicit initializer matches the bool default and, like the other
        /// initializers, does not run during deserialization.
        /// </summary>
        private bool _hide = false;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Hide
        {
            get
            {
                return this._hide;
            }
            set
            {
                if ((this._hide != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("Hide", _hide);
                    this._hide = value;
                    this.SendPropertyChanged("Hide");
                }
            }
        }

        /// <summary>
        /// Zero until set; the setter accepts any int value.
        /// </summary>
        private int _dayNumber;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DayNumber
        {
            get
            {
                return this._dayNumber;
            }
            set
            {
                if ((this._dayNumber != value))
                {
                    this.SendPropertyChanging();
                    SaveOriginalValue("DayNumber", _dayNumber);
                    this._dayNumber = value;
                    this.SendPropertyChanged("DayNumber");
                }
            }
        }

        private MatchInfo _match;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public MatchInfo Match
        {
            get
            {
                return this._match;
            }
            set
            {
                // Compares MatchInfo values with !=, so assigning the same instance that is
                // already stored is skipped, and a null field still counts as changed when a
                // non-null match is assigned.
                if ((this._match != value))
                {
                    this.SendPropertyChanging();
                    // The previous match object is recorded as it stands, so changes made later to
                    // that object show up in the recorded value.
                    SaveOriginalValue("Match", _match);
                    this._match = value;
                    this.SendPropertyChanged("Match");
                }
            }
        }
    }

    #endregion
}
