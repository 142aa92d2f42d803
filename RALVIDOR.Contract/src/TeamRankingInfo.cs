/*
 * Holds ranking counters for one team at one event, all using the Info pattern: skip equal values,
 * then call SendPropertyChanging, pass the old value to SaveOriginalValue, assign and raise
 * PropertyChanged. The record id comes from NewId at construction, while the team and event ids
 * are plain ints with no link checked here. ResetCounts zeroes the counters through these same
 * setters, so observers and saved originals see each change.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class TeamRankingInfo : Info
    {
        /// <summary>
        /// Filled by the base class's NewId when the object is created, so a fresh instance already
        /// has an id. Assigning TeamRankingId replaces it through the normal setter.
        /// </summary>
        private string _teamRankingId = NewId();
        private int _teamId;
        private int _eventId;
        private int _wins;
        private int _losses;
        private int _ties;
        private int _maxPoint;
        private int _matchesPlayed;
        private decimal _seedingScore;
        private decimal _coopertitionScore;
        private decimal _hangingPoints;
        private int _ranking;
        /// <summary>
        /// Held as an int rather than a flag, so ResetCounts zeroes it alongside the other
        /// counters.
        /// </summary>
        private int _disqualified;

        [DataMember]
        public string TeamRankingId
        {
            get { return _teamRankingId; }
            set
            {
                if (_teamRankingId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamRankingId", _teamRankingId);
                    _teamRankingId = value;
                    SendPropertyChanged("TeamRankingId");
                }
            }
        }

        [DataMember]
        public int TeamId
        {
            get { return _teamId; }
            set
            {
                if (_teamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamId", _teamId);
                    _teamId = value;
                    SendPropertyChanged("TeamId");
                }
            }
        }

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
        public int Wins
        {
            get { return _wins; }
            set
            {
                if (_wins != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Wins", _wins);
                    _wins = value;
                    SendPropertyChanged("Wins");
                }
            }
        }

        [DataMember]
        public int Losses
        {
            get { return _losses; }
            set
            {
                if (_losses != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Losses", _losses);
                    _losses = value;
                    SendPropertyChanged("Losses");
                }
            }

    }

        [DataMember]
        public int Ties
        {
            get { return _ties; }
            set
            {
                if (_ties != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Ties", _ties);
                    _ties = value;
                    SendPropertyChanged("Ties");
                }
            }
        }

        [DataMember]
        public int MaxPoint
        {
            get { return _maxPoint; }
            set
            {
                if (_maxPoint != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MaxPoint", _maxPoint);
                    _maxPoint = value;
                    SendPropertyChanged("MaxPoint");
                }
            }
        }

        [DataMember]
        public int MatchesPlayed
        {
            get { return _matchesPlayed; }
            set
            {
                if (_matchesPlayed != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MatchesPlayed", _matchesPlayed);
                    _matchesPlayed = value;
                    SendPropertyChanged("MatchesPlayed");
                }
            }
        }

        [DataMember]
        public decimal SeedingScore
        {
            get { return _seedingScore; }
            set
            {
                if (_seedingScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("SeedingScore", _seedingScore);
                    _seedingScore = value;
                    SendPropertyChanged("SeedingScore");
                }
            }
        }

        [DataMember]
        public decimal CoopertitionScore
        {
            get { return _coopertitionScore; }
            set
            {
                if (_coopertitionScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("CoopertitionScore", _coopertitionScore);
                    _coopertitionScore = value;
                    SendPropertyChanged("CoopertitionScore");
                }
            }
        }

        [DataMember]
        public decimal HangingPoints
        {
            get { return _hangingPoints; }
            set
            {
                if (_hangingPoints != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("HangingPoints", _hangingPoints);
                    _hangingPoints = value;
                    SendPropertyChanged("HangingPoints");
                }
            }
        }

        [DataMember]
        public int Ranking
        {
            get { return _ranking; }
            set
            {
                if (_ranking != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Ranking", _ranking);
                    _ranking = value;
                    SendPropertyChanged("Ranking");
                }
            }
        }

        [DataMember]
        public int Disqualified
        {
            get { return _disqualified; }
            set
            {
                if (_disqualified != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Disqualified", _disqualified);
                    _disqualified = value;
                    SendPropertyChanged("Disqualified");
                }
            }
        }

        /// <summary>
        /// Leaves TeamRankingId, TeamId and EventId alone and zeroes the rest through their
        /// setters, so only counters that were non-zero raise events. For example, with Wins 3 and
        /// Losses 0, only Wins records 3 as its original value and raises PropertyChanged.
        /// Notifications fire in assignment order, not declaration order.
        /// </summary>
        public void ResetCounts()
        {
            Disqualified = 0;
            Losses = 0;
            MatchesPlayed = 0;
            MaxPoint = 0;
            // The decimal properties receive the int 0 through an implicit conversion.
            CoopertitionScore = 0;
            Ranking = 0;
            SeedingScore = 0;
            HangingPoints = 0;
            Ties = 0;
            Wins = 0;
        }
    }
}
