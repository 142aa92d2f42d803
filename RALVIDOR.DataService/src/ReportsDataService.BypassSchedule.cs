/*
 * Builds a per-match report of which alliance stations were bypassed when each scheduled match
 * started. It pairs the event's schedule rows with their recorded matches and per-station status
 * rows, all fetched once up front for the given event and tournament level. Each scheduled row
 * with a match number yields one BypassViewModel. That view model carries the schedule's times,
 * description and team numbers, plus a "T"/"F" bypass flag for each of the six stations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDORTablesV1 = RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1;
using System.Security.Cryptography.X509Certificates;
namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// Returns rows ordered by match number. A match that has no recorded play keeps empty
        /// strings in all six bypass fields, so the report can tell "not played" apart from
        /// "played, not bypassed".
        /// </summary>
        public List<BypassViewModel> GetBypassSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            List<BypassViewModel> bypassViewModels = new List<BypassViewModel>();
            // The three lists are loaded once and then filtered in memory for every schedule row,
            // rather than queried per match.
            List<ScheduleDetailViewModel> schedule = GetSchedule(RALVIDOREventId, tourneyLevel);
            List<Match> matches = repository.GetAllMatches(RALVIDOREventId, tourneyLevel);
            List<MatchStationStatus> matchStationStatus = repository.GetAllMatchStationStatuses(RALVIDOREventId, tourneyLevel);
            // Sorting here fixes the output order; the order that GetSchedule returns does not
            // matter.
            foreach (var sdvm in schedule.OrderBy(x => x.MatchNumber))
            {
                
                // Schedule rows without a match number are skipped entirely and produce no report
                // row.
                if (sdvm.MatchNumber != null)
                {
                    // These start empty and stay empty when no recorded match is found for the
                    // schedule row.
                    string redStation1 = "";
                    string redStation2 = "";
                    string redStation3 = "";
                    string blueStation1 = "";
                    string blueStation2 = "";
                    string blueStation3 = "";
                    // When a scheduled match was played more than once, only the latest play
                    // counts. For example, plays numbered 1 and 2 for the same schedule detail
                    // resolve to play 2, and only that play's station statuses are read.
                    var targetMatch = matches.Where(m => m.RALVIDORScheduleDetailId == sdvm.RALVIDORScheduleDetailId).OrderByDescending(m => m.PlayNumber).FirstOrDefault();
                    // Without a recorded match there are no station statuses to check, so the
                    // flags stay empty.
                    if (targetMatch != null)
                    {                        
                        // Each lookup keeps only status rows for this match, alliance and station
                        // whose BypassedAtStart is true. No such row gives SingleOrDefault's
                        // default of false. More than one such row for the same match, alliance
                        // and station makes SingleOrDefault throw InvalidOperationException.
                        bool rs1b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Red).Where(mss => mss.Station == StationType.Station1).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        bool rs2b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Red).Where(mss => mss.Station == StationType.Station2).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        bool rs3b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Red).Where(mss => mss.Station == StationType.Station3).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        bool bs1b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Blue).Where(mss => mss.Station == StationType.Station1).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        bool bs2b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Blue).Where(mss => mss.Station == StationType.Station2).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        bool bs3b = matchStationStatus.Where(mss => mss.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(mss => mss.Alliance == AllianceType.Blue).Where(mss => mss.Station == StationType.Station3).Where(mss => mss.BypassedAtStart == true).Select(mss => mss.BypassedAtStart).SingleOrDefault();
                        // Each boolean becomes the single-letter text "T" or "F" that the view
                        // model stores for its station.
                        if (rs1b == true)
                        {
                            redStation1 = "T";
                        }
                        else
                        {
                            redStation1 = "F";
                        }
                        if (rs2b == true)
                        {
                            redStation2 = "T";
                        }
                        else
                        {
                            redStation2 = "F";
                        }
                        if (rs3b == true)
                        {
                            redStation3 = "T";
                        }
                        else
                        {
                            redStation3 = "F";
                        }
                        if (bs1b == true)
                        {
                            blueStation1 = "T";
                        }
                        else
                        {
                            blueStation1 = "F";
                        }
                        if (bs2b == true)
                        {
                            blueStation2 = "T";
                        }
                        else
                        {
                            blueStation2 = "F";
                        }
                        if (bs3b == true)
                        {
                            blueStation3 = "T";
                        }
                        else
                        {
                            blueStation3 = "F";
                        }
                    } 
                    
                    // Team numbers are copied from the schedule row, not from the match record, so
                    // they show the scheduled line-up even when the latest play exists.
                    bypassViewModels.Add(new BypassViewModel
                    {
                        StartTime = sdvm.StartTime,
                        Description = sdvm.Description,
                        MatchNumber = sdvm.MatchNumber,
                        RedStation1TeamNumber = sdvm.RedStation1TeamNumber,
                        RedStation2TeamNumber = sdvm.RedStation2TeamNumber,
                        RedStation3TeamNumber = sdvm.RedStation3TeamNumber,
                        BlueStation1TeamNumber = sdvm.BlueStation1TeamNumber,
                        BlueStation2TeamNumber = sdvm.BlueStation2TeamNumber,
                        BlueStation3TeamNumber = sdvm.BlueStation3TeamNumber,
                        RedStation1IsBypassed = redStation1,
                        RedStation2IsBypassed = redStation2,
                        RedStation3IsBypassed = redStation3,
                        BlueStation1IsBypassed = blueStation1,
                        BlueStation2IsBypassed = blueStation2,
                        BlueStation3IsBypassed = blueStation3
                    });
                }
            }
              
          
            // Empty when the schedule has no rows with a match number.
            return bypassViewModels;
        }      
    }
}
