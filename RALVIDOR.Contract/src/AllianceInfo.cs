/*
 * Describes one alliance within an event: its number, its captain, the team ids picked in each
 * round plus the captain and alternate teams, and flags recording whether a slot's team was
 * replaced. Every setter declared here follows the same change-tracking sequence from Info. It
 * does nothing when the value is unchanged. Otherwise it raises PropertyChanging, records the old
 * value under the property's name, stores the new value and raises PropertyChanged, which marks
 * the record dirty. Info.Restore relies on those recorded names matching the property names.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class AllianceInfo : Info
    {
        /// <summary>
        /// Each constructed instance starts with its own id string from Info.NewId; assigning
        /// AllianceId later replaces it and records the generated one as its original.
        /// </summary>
        private string _allianceId = NewId();
        private int _eventId;
        private int _allianceNumber;
        private string _captain;
        private int _firstRoundTeamId;
        private bool _firstRoundTeamReplaced;
        private int _secondRoundTeamId;
        private bool _secondRoundTeamReplaced;
        private int _alternateTeamId;
        private int _captainTeamId;
        private bool _captainReplaced;
        private int _alternateReplaced;

        /// <summary>
        /// Computed from AllianceNumber and not a data member, so it is neither serialized nor
        /// tracked; for AllianceNumber 3 it returns "Alliance 3".
        /// </summary>
        public string Description
        {
            get { return "Alliance " + AllianceNumber.ToString(); }
        }

        [DataMember]
        public int EventId
        {
            get => _eventId;
            set
            {
                if (_eventId != value)
                {
                    SendPropertyChanging();
                    // The old value must be saved before the assignment, because
                    // Info.SaveOriginalValue stores whatever it is given and keeps only the first
                    // value recorded per name; with EventId 0 set to 5 and then 7, Restore brings
                    // back 0.
                    SaveOriginalValue("EventId", _eventId);
                    _eventId = value;
                    SendPropertyChanged("EventId");
                }
            }
        }

        [DataMember]
        public int AllianceNumber
        {
            get => _allianceNumber;
            set
            {
                if (_allianceNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AllianceNumber", _allianceNumber);
                    _allianceNumber = value;
                    SendPropertyChanged("AllianceNumber");
                    // Description has no setter of its own, so this extra notification is what
                    // lets bound views refresh the computed text when the number changes.
                    SendPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string AllianceId
        {
            get => _allianceId;
            set
            {
                if (_allianceId != value)
                {
                    // Strings compare by value here, so assigning an equal id string raises no
                    // events and leaves the record clean.
                    SendPropertyChanging();
                    SaveOriginalValue("AllianceId", _allianceId);
                    _allianceId = value;
                    SendPropertyChanged("AllianceId");
                }
            }
        }

        [DataMember]
        public int FirstRoundTeamId
        {
            get => _firstRoundTeamId;
            set
            {
                if (_firstRoundTeamId != value)
                {
                    SendPropertyChanging();
                    // Team id fields start at 0, the int default, until a caller assigns them, and
                    // setting one back to 0 is tracked like any other change.
                    SaveOriginalValue("FirstRoundTeamId", _firstRoundTeamId);
                    _firstRoundTeamId = value;
                    SendPropertyChanged("FirstRoundTeamId");
                }
            }
        }

        [DataMember]
        public bool FirstRoundTeamReplaced
        {
            get => _firstRoundTeamReplaced;
            set
            {
                if (_firstRoundTeamReplaced != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("FirstRoundTeamReplaced", _firstRoundTeamReplaced);
                    _firstRoundTeamReplaced = value;
                    SendPropertyChanged("FirstRoundTeamReplaced");
                }
            }
        }

        [DataMember]
        public int SecondRoundTeamId
        {
            get => _secondRoundTeamId;
            set
            {
                if (_secondRoundTeamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("SecondRoundTeamId", _secondRoundTeamId);
                    _secondRoundTeamId = value;
                    SendPropertyChanged("SecondRoundTeamId");
                }
            }
        }

        [DataMember]
        public bool SecondRoundTeamReplaced
        {
            get => _secondRoundTeamReplaced;
            set
            {
                if (_secondRoundTeamReplaced != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("SecondRoundTeamReplaced", _secondRoundTeamReplaced);
                    _secondRoundTeamReplaced = value;
                    SendPropertyChanged("SecondRoundTeamReplaced");
                }
            }
        }

        [DataMember]
        public int AlternateTeamId
        {
            get => _alternateTeamId;
            set
            {
                if (_alternateTeamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AlternateTeamId", _alternateTeamId);
                    _alternateTeamId = value;
                    SendPropertyChanged("AlternateTeamId");
                }
            }
        }

        [DataMember]
        public string Captain
        {
            get => _captain;
            set
            {
                if (_captain != value)
                {
                    SendPropertyChanging();
                    // A null captain and an empty one compare as different, so switching between
                    // them counts as a change.
                    SaveOriginalValue("Captain", _captain);
                    _captain = value;
                    SendPropertyChanged("Captain");
                }
            }
        }

        [DataMember]
        public bool CaptainTeamReplaced
        {
            get => _captainReplaced;
            set
            {
                if (_captainReplaced != value)
                {
                    SendPropertyChanging();
                    // The key is the property name CaptainTeamReplaced rather than the field name,
                    // because Restore looks originals up by reflected property name; a key that
                    // matched no writable property would be recorded but never restored.
                    SaveOriginalValue("CaptainTeamReplaced", _captainReplaced);
                    _captainReplaced = value;
                    SendPropertyChanged("CaptainTeamReplaced");
                }
            }
        }

        [DataMember]
        public int CaptainTeamId
        {
            get => _captainTeamId;
            set
            {
                if (_captainTeamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("CaptainTeamId", _captainTeamId);
                    _captainTeamId = value;
                    SendPropertyChanged("CaptainTeamId");
                }
            }
        }

        [DataMember]
        public int AlternateReplaced
        {
            get => _alternateReplaced;
            set
            {
                if (_alternateReplaced != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AlternateReplaced", _alternateReplaced);
                    _alternateReplaced = value;
                    SendPropertyChanged("AlternateReplaced");
                }
            }
        }


    }
}
