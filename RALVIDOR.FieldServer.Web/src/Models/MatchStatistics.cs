/*
 * Models the statistics that driver stations report for one match: the event code, the tournament
 * level and match number that identify the match, a start time string and a list of Statistic
 * samples. Each sample records alliance, station, team number, seconds of match time, a timestamp
 * and free-form data. CreateMockData fills every field with a fixed sample set, giving callers a
 * complete instance without a real driver station source.
 */
using RALVIDOR.Common.Base.Enums;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Models
{
    // This class is a model of Match Statistics from a DS
    public class MatchStatistics
    {
        // Valid code from match data
        public string EventCode { get; set; }
        // Match type and match number de-uniques a match
        public TournamentLevel TournamentType { get; set; }
        /// <summary>
        /// Paired with TournamentType, so the same number can appear once per tournament level.
        /// </summary>
        public int MatchNumber { get; set; }
        // Time match started local formatted as "YYYY-MM-DDTHH:mm:ss".
        public string StartTime { get; set; }
        // These are that match data sets coming from DSes
        public List<Statistic> UsageStatistics { get; set; }

        /// <summary>
        /// Builds one Qualification match 1 of event ABC with 18 samples: alliances 1 and 2,
        /// stations 1 to 3, and three samples per station at match times 5, 30 and 130 seconds.
        /// </summary>
        public void CreateMockData()
        {
            this.EventCode = "ABC";
            this.TournamentType = TournamentLevel.Qualification;
            this.MatchNumber = 1;
            this.StartTime = "2012.03.10T9:00:00";
            // A new list replaces any existing one, so calling this method twice leaves 18 samples
            // rather than 36.
            this.UsageStatistics = new List<Statistic>();
            // Alliance 1 covers teams 100, 110 and 120 on stations 1, 2 and 3, with three samples
            // each.
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 1, TeamNumber = 100, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 1, TeamNumber = 100, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 1, TeamNumber = 100, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 2, TeamNumber = 110, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 2, TeamNumber = 110, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 2, TeamNumber = 110, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 3, TeamNumber = 120, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 3, TeamNumber = 120, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 1, Station = 3, TeamNumber = 120, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });

            // Alliance 2 covers teams 220, 150 and 190 on stations 1, 2 and 3.
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 1, TeamNumber = 220, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 1, TeamNumber = 220, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 1, TeamNumber = 220, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 2, TeamNumber = 150, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 2, TeamNumber = 150, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 2, TeamNumber = 150, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 3, TeamNumber = 190, MatchTime = 5, Time = "2012.03.10T9:00:05", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 3, TeamNumber = 190, MatchTime = 30, Time = "2012.03.10T9:00:30", Data = "SOME DATA FROM DS" });
            this.UsageStatistics.Add(new Statistic { Alliance = 2, Station = 3, TeamNumber = 190, MatchTime = 130, Time = "2012.03.10T9:01:30", Data = "SOME DATA FROM DS" });
        }
    }
}
