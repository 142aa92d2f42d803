/*
 * Tallies, for one team, how many times each other team id was added to an alliance list and to an
 * opponent list, alongside matches and surrogate matches played. AddAllianceTeam and
 * AddOpponentTeam find or insert a TeamCount, sort the list by team id with TeamCountComparer when
 * inserting, and add one to its count. The string and count properties are computed from those
 * lists on each read. Their empty private setters put them in the data contract while discarding
 * any incoming value. Setters raise change events but never call SaveOriginalValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class TeamStatistic : Info
    {
        private int _teamID;
        private int _matchesPlayed;
        private int _surrogatePlayed;

        /// <summary>
        /// Both lists start empty rather than null, so the Add methods and computed properties work
        /// on a new instance.
        /// </summary>
        private List<TeamCount> _alliance = new List<TeamCount>();
        private List<TeamCount> _opponent = new List<TeamCount>();

        public TeamStatistic()
            : base()
        {
        }

        public TeamStatistic(int teamID)
            : base()
        {
            _teamID = teamID;
        }

        [DataMember]
        public int TeamID
        {
            get { return _teamID; }
            set
            {
                if (_teamID != value)
                {
                    SendPropertyChanging();
                    _teamID = value;
                    SendPropertyChanged("TeamID");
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
                    _matchesPlayed = value;
                    SendPropertyChanged("MatchesPlayed");
                }
            }
        }

        [DataMember]
        public int SurrogatesPlayed
        {
            get { return _surrogatePlayed; }
            set
            {
                if (_surrogatePlayed != value)
                {
                    SendPropertyChanging();
                    _surrogatePlayed = value;
                    SendPropertyChanged("SurrogatesPlayed");
                }
            }
        }

        [DataMember]
        public List<TeamCount> Alliances
        {
            get { return _alliance; }
            set
            {
                // Replaces the list reference without sorting it. Sorting happens only when an Add
                // call inserts a team id not yet present.
                if (_alliance != value)
                {
                    SendPropertyChanging();
                    _alliance = value;
                    SendPropertyChanged("Alliances");
                }
            }
        }

        [DataMember]
        public string AllianceTeams
        {
            get
            {
                string result = "";
                foreach (TeamCount teamCount in _alliance)
                {
                    // Builds "team-count" pairs in list order, each followed by three spaces.
                    // Teams 118 once and 254 twice give "118-1   254-2   ", trailing spaces
                    // included; an empty list gives "".
                    result = result + teamCount.TeamID.ToString() + "-" + teamCount.Count.ToString() + "   ";
                }
                return result;
            }
            private set { }
        }

        [DataMember]
        public string OpponentTeams
        {
            get
            {
                string result = "";
                foreach (TeamCount teamCount in _opponent)
                {
                    result = result + teamCount.TeamID.ToString() + "-" + teamCount.Count.ToString() + "   ";
                }
                return result;
            }
            private set { }
        }

        [DataMember]
        public List<TeamCount> Opponents
        {
            get { return _opponent; }
            set
            {
                if (_opponent != value)
                {
                    SendPropertyChanging();
                    _opponent = value;
                    SendPropertyChanged("Opponents");
                }
            }
        }

        [DataMember]
        public int AllianceCount
        {
            // Counts distinct team ids, not total appearances, so the example above gives 2.
            get { return _alliance.Count; }
            private set { }
        }

        [DataMember]
        public int OpponentCount
        {
            get { return _opponent.Count; }
            private set { }
        }

        /// <summary>
        /// A new team enters with Count 0 and is then incremented like an existing one, so its
        /// first add leaves it at 1. Adding 254, 118, 254 gives [118-1, 254-2]. No PropertyChanged
        /// is raised, so observers of AllianceTeams or AllianceCount are not told.
        /// </summary>
        public void AddAllianceTeam(int teamID)
        {
            TeamCount tc = FindTeam(teamID, _alliance);
            if (tc == null)
            {
                tc = new TeamCount(teamID);
                _alliance.Add(tc);
                _alliance.Sort(new TeamCountComparer());
            }
            tc.Count += 1;
        }

        public void AddOpponentTeam(int teamID)
        {
            TeamCount tc = FindTeam(teamID, _opponent);
            if (tc == null)
            {
                tc = new TeamCount(teamID);
                _opponent.Add(tc);
                _opponent.Sort(new TeamCountComparer());
            }
            tc.Count += 1;
        }

        /// <summary>
        /// Linear scan returning the first entry with the id, or null when none matches. The Add
        /// methods insert only missing ids, so each id appears once.
        /// </summary>
        private TeamCount FindTeam(int teamID, List<TeamCount> teamList)
        {
            foreach (TeamCount tc in teamList)
            {
                if (tc.TeamID == teamID)
                {
                    return tc;
                }
            }
            return null;
        }
    }
}
