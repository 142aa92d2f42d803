/*
 * Describes one event as a serializable data contract: identifiers, season, dates, descriptive
 * text, links and progress state such as active day, tournament level and last match. Every
 * property setter runs the same sequence of inherited calls: SendPropertyChanging, then
 * SaveOriginalValue with the old value, then the field update, then SendPropertyChanged with the
 * property name. All of it is skipped when the incoming value equals the stored one. The
 * constructor stamps the inherited _created and _modified fields with the current local time, and
 * the date setters pass values through the inherited GetValidDate before storing them.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace RALVIDOR.Contract
{
    // NOTE: DataContracts were created on 10/15/09

    [DataContract]
    public class FIRSTEventInfo : Info
    {
        /// <summary>
        /// _eventId, _lastMatchId and _allianceCount have no initializer, so like the other int
        /// fields they start at 0.
        /// </summary>
        private int _eventId;
        private int _seasonYear;
        private bool _wasAddedFromUI = false;        
        /// <summary>
        /// Both dates default to 1 January 1900 rather than DateTime.MinValue. A new instance keeps
        /// that value until Start or End is assigned.
        /// </summary>
        private DateTime _start = new DateTime(1900, 1, 1);
        private DateTime _end = new DateTime(1900, 1, 1);
        private string _description;
        private string _location;
        private string _venue;
        private string _venueUrl;
        private string _eventCode;
        private Boolean _active = false;
        /// <summary>
        /// Starts null, so assigning any non-null string to TeamListUrl counts as a change.
        /// </summary>
        private string _teamListUrl = null;
        /// <summary>
        /// Zero matches the "None" value listed for ActiveDayNumber and for both tournament level
        /// properties.
        /// </summary>
        private int _activeDayNumber = 0;
        private int _activeTournamentLevel = 0; //NONE
        private int _lastMatchTournamentLevel = 0;
        private int _lastMatchId;
        private int _allianceCount;

        /// <summary>
        /// DateTime.Now is read twice, so the two stamps can differ by a few ticks. Both are local
        /// times, not UTC.
        /// </summary>
        public FIRSTEventInfo()
        {
            this._created = System.DateTime.Now;
            this._modified = System.DateTime.Now;
        }

        [DataMember]
        public DateTime Start
        {
            get { return _start; }
            set
            {
                // The guard compares the raw incoming value with the stored one. The stored value
                // is the result of GetValidDate(value), so the next comparison is made against
                // that result rather than against the value originally passed.
                if (_start != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Start", _start);
                    _start = GetValidDate(value);
                    SendPropertyChanged("Start");
                }
            }
        }

        [DataMember]
        public DateTime End
        {
            get { return _end; }
            set
            {
                if (_end != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("End", _end);
                    _end = GetValidDate(value);
                    SendPropertyChanged("End");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set 
            {
                // The string != operator compares contents, not references, so assigning an equal
                // string raises nothing. Null and an empty string count as different, so switching
                // between them does notify.
                if (_description != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Description", _description);
                    _description = value;
                    SendPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string Location
        {
            get { return _location; }
            set
            {
                if (_location != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Location", _location);
                    _location = value;
                    SendPropertyChanged("Location");
                }
            }
        }

        [DataMember]
        public string Venue
        {
            get { return _venue; }
            set
            {
                if (_venue != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Venue", _venue);
                    _venue = value;
                    SendPropertyChanged("Venue");
                }
            }
        }

        [DataMember]
        public string VenueUrl
        {
            get { return _venueUrl; }
            set
            {
                if (_venueUrl != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("VenueUrl", _venueUrl);
                    _venueUrl = value;
                    SendPropertyChanged("VenueUrl");
                }
            }
        }

        [DataMember]
        public string EventCode
        {
            get { return _eventCode; }
            set
            {
                if (_eventCode != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("EventCode", _eventCode);
                    _eventCode = value;
                    SendPropertyChanged("EventCode");
                }
            }
        }

        // Used in ScheduleGetSchedules browser function. When true js enables match mgmt buttons
        // If user clicks on a secondary tab for an event we wait for js activateevent 
        // command to set this var.
        [DataMember]
        public Boolean Active
        {
            get { return _active; }
            set
            {
                // Setting Active to the value it already holds raises no notification, so
                // repeating a true assignment leaves listeners untouched.
                if (_active != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Active", _active);
                    _active = value;
                    SendPropertyChanged("Active");
                }
            }
        }

        [DataMember]
        public string TeamListUrl
        {
            get { return _teamListUrl; }
            set
            {
                if (_teamListUrl != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamListUrl", _teamListUrl);
                    _teamListUrl = value;
                    SendPropertyChanged("TeamListUrl");
                }
            }
        }

        /// <summary>
        /// 0 None
        /// 1 First eve
        /// .. Sec eve, Third eve, Fourth eve, Fifth eve, Sixth eve, Seventh eve
        /// 8 Quals day (includes Eliminations day if > 24 alliances)(one or many days)
        /// 9 Eliminations day (if 25-36 alliances)(one or many days)(9 is same as 8 for display purposes) 
        /// </summary>
        [DataMember]
        public int ActiveDayNumber
        {
            // The setter stores any int. The day range in the summary is not enforced here, and 9
            // is kept as 9 even though it displays like 8.
            get { return _activeDayNumber; }
            set
            {
                if (_activeDayNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ActiveDayNumber", _activeDayNumber);
                    _activeDayNumber = value;
                    SendPropertyChanged("ActiveDayNumber");
                }
            }
        }

        [DataMember]
        /// <summary>
        /// 0=NONE
        /// 1=QUALS
        /// 2=QUARTERS
        /// 3=SEMIS, F1+F2 (new)
        /// 4=FINALS
        /// </summary>
        public int ActiveTournamentLevel
        {
            get { return _activeTournamentLevel; }
            set
            {
                // ActiveTournamentLevel and LastMatchTournamentLevel share the same 0 to 4 scale.
                // Neither setter checks the range or ties one value to the other, so nothing here
                // keeps them consistent.
                if (_activeTournamentLevel != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ActiveTournamentLevel", _activeTournamentLevel);
                    _activeTournamentLevel = value;
                    SendPropertyChanged("ActiveTournamentLevel");
                }
            }
        }

        [DataMember]
        /// <summary>
        /// 0=NONE
        /// 1=QUALS
        /// 2=QUARTERS
        /// 3=SEMIS, F1+F2 (new)
        /// 4=FINALS
        /// </summary>
        public int LastMatchTournamentLevel
        {
            get { return _lastMatchTournamentLevel; }
            set
            {
                if (_lastMatchTournamentLevel != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("LastMatchTournamentLevel", _lastMatchTournamentLevel);
                    _lastMatchTournamentLevel = value;
                    SendPropertyChanged("LastMatchTournamentLevel");
                }
            }
        }

        [DataMember]
        public int LastMatchId
        {
            get { return _lastMatchId; }
            set
            {
                if (_lastMatchId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("LastMatchId", _lastMatchId);
                    _lastMatchId = value;
                    SendPropertyChanged("LastMatchId");
                }
            }
        }

        /// <summary>
        /// AllianceCount is stored as given. The ActiveDayNumber summary refers to counts above 24
        /// and from 25 to 36, but no check here links the two values.
        /// </summary>
        [DataMember]
        public int AllianceCount
        {
            get { return _allianceCount; }
            set
            {
                if (_allianceCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AllianceCount", _allianceCount);
                    _allianceCount = value;
                    SendPropertyChanged("AllianceCount");
                }
            }
        }

        /// <summary>
        /// WasAddedFromUI starts false and, like the other members, is a DataMember, so a
        /// serialized copy keeps this flag.
        /// </summary>
        [DataMember]
        public bool WasAddedFromUI
        {
            get { return _wasAddedFromUI; }
            set
            {
                if (_wasAddedFromUI != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("WasAddedFromUI", _wasAddedFromUI);
                    _wasAddedFromUI = value;
                    SendPropertyChanged("WasAddedFromUI");
                }
            }
        }

        /// <summary>
        /// EventId is an ordinary settable property with the same notification and original-value
        /// handling, so changing it after creation is recorded like any other field edit.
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
                    SaveOriginalValue("EventId", _eventId);
                    _eventId = value;
                    SendPropertyChanged("EventId");
                }
            }
        }

        [DataMember]
        public int SeasonYear
        {
            get { return _seasonYear; }
            set
            {
                if (_seasonYear != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("SeasonYear", _seasonYear);
                    _seasonYear = value;
                    SendPropertyChanged("SeasonYear");
                }
            }
        }
    }
}
