/*
 * Builds the schedule report for one event and tournament level as a flat list of rows in display
 * order. Match rows are mixed with marker rows that carry only a Description: break rows and "End
 * of Day" rows. GetSchedule loads participants, schedule details, station assignments, breaks and
 * registration records once, then walks the matches in ascending match number. Breaks are first
 * filtered down to those with matches before them, and a break row is inserted when the match
 * number passes the pending break point. Each match row turns its six alliance stations into team
 * numbers, pit text and a surrogate marker, and the first row finally carries a flag if any
 * surrogate appeared.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.DataModel.ViewsV1;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        public List<ScheduleDetailViewModel> GetSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            // Set when any station of any match is a surrogate; reported once, through the first
            // row of the result.
            bool hasSurrogateTeams = false;

            var lst = new List<ScheduleDetailViewModel>();

            //prepare work data
            var teams = repository.GetEventParticipants(RALVIDOREventId, false);
            var details = repository.GetScheduleDetails(RALVIDOREventId, tourneyLevel, null);
            var stations = repository.GetScheduleStations(RALVIDOREventId, tourneyLevel);
            var scheduleBreaks = repository.GetAllBreaksInTournamentLevel(RALVIDOREventId, tourneyLevel);
            var teamRegs = systemRepository.GetRegRecordsForEvent(RALVIDOREventId);

            //if there are breaks after a point that is greater than the max match number, add a pseudo break to display the unreachable breaks in the report.
            if (details.Count > 0)
            {
                // Example: matches numbered 1 to 10 give 11.
                var lastMatchNumber = (from m in details
                                       orderby m.MatchNumber descending
                                       select m.MatchNumber).First() + 1; //bump it up by one to make the bounds check work below

                // Acts as a sentinel break point past every match, so the lookup of the next
                // larger break point after a real break has a candidate; no match exceeds it, so
                // its row is never emitted.
                scheduleBreaks.Add(new ScheduleParameterBreak
                {
                    AfterMatchNumber = lastMatchNumber,
                    Description = "Unreachable Break"
                });
            }

            //Compute displayable breaks
            var runningBreakMatchNumber = 0;
            // Start time of the current report day, in local time; stays null until a match with a
            // start time is seen.
            DateTime? endOfDayCandidate = null;
            var dispBreaks = new List<ScheduleParameterBreak>();
            // Keeps a break only when some match lies after the previous break point and at or
            // before this one. Example: breaks after 5 and 20, matches 1 to 10, sentinel 11. Break
            // 5 covers 1 to 5 and is kept. Break 20 covers 6 to 10 and is kept. The sentinel
            // covers nothing after 20 and is dropped. The running bound follows the order in which
            // the repository returns the breaks.
            foreach (var spb in scheduleBreaks)
            {
                if (details.Any(x => (x.MatchNumber > runningBreakMatchNumber) && (x.MatchNumber <= spb.AfterMatchNumber)))
                {
                    dispBreaks.Add(spb);
                }

                runningBreakMatchNumber = spb.AfterMatchNumber;
            }

            // Smallest kept break point, or 0 when none are kept.
            var nextBreakPointAfterMatch = (from b in dispBreaks
                                            orderby b.AfterMatchNumber
                                            select b.AfterMatchNumber).FirstOrDefault();

            foreach (var sd in details.OrderBy(detail => detail.MatchNumber))
            {
                // At most one break row is added per match. The pending break is emitted, then the
                // pending point moves to the next larger kept point. Example: kept points 5 and 11
                // (the sentinel). Match 6 exceeds 5, so it emits the break-5 row and moves to 11;
                // no match exceeds 11. Single throws if two kept breaks share a point.
                if (sd.MatchNumber > nextBreakPointAfterMatch)
                {
                    //display a break to indicate a different time
                    var brk = (from b in dispBreaks
                               where b.AfterMatchNumber == nextBreakPointAfterMatch
                               select b).Single();

                    //Set-up for the next break point
                    nextBreakPointAfterMatch = (from b in dispBreaks
                                                where b.AfterMatchNumber > nextBreakPointAfterMatch
                                                orderby b.AfterMatchNumber
                                                select b.AfterMatchNumber).First();

                    // A break row has no match number, teams or start time, only the break's
                    // description.
                    lst.Add(new ScheduleDetailViewModel
                    {
                        
                        Description = brk.Description
                    });
                }

                // Each marker becomes "*" when its station holds a surrogate and stays empty
                // otherwise.
                string red1template = "";
                string red2template = "";
                string red3template = "";
                string blue1template = "";
                string blue2template = "";
                string blue3template = "";

                // Pit text may become null below when a team is assigned but has no registration
                // record.
                string red1pit = string.Empty;
                string red2pit = string.Empty;
                string red3pit = string.Empty;
                string blue1pit = string.Empty;
                string blue2pit = string.Empty;
                string blue3pit = string.Empty;

                //build stations for this match

                var red1guid = (from ssr1 in stations
                                where ssr1.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr1.Station == StationType.Station1 && ssr1.Alliance == AllianceType.Red
                                select ssr1.RALVIDORTeamId).SingleOrDefault();

                // As with Red 1, each lookup matches detail, station and alliance. It gives null
                // when there is no such row or the row has no team, and throws if two rows fill
                // the same slot.
                var red2guid = (from ssr2 in stations
                                where ssr2.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr2.Station == StationType.Station2 && ssr2.Alliance == AllianceType.Red
                                select ssr2.RALVIDORTeamId).SingleOrDefault();

                var red3guid = (from ssr3 in stations
                                where ssr3.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr3.Station == StationType.Station3 && ssr3.Alliance == AllianceType.Red
                                select ssr3.RALVIDORTeamId).SingleOrDefault();

                var blue1guid = (from ssb1 in stations
                                 where ssb1.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb1.Station == StationType.Station1 && ssb1.Alliance == AllianceType.Blue
                                 select ssb1.RALVIDORTeamId).SingleOrDefault();

                var blue2guid = (from ssb2 in stations
                                 where ssb2.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb2.Station == StationType.Station2 && ssb2.Alliance == AllianceType.Blue
                                 select ssb2.RALVIDORTeamId).SingleOrDefault();

                var blue3guid = (from ssb3 in stations
                                 where ssb3.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb3.Station == StationType.Station3 && ssb3.Alliance == AllianceType.Blue
                                 select ssb3.RALVIDORTeamId).SingleOrDefault();

                // An assigned team must appear exactly once in the participant list or Single
                // throws; an empty station stays a null team number.
                var red1 = (red1guid != null ? (from t in teams where t.RALVIDORTeamId == red1guid.Value select t.TeamNumber).Single() : (int?)null);
                var red2 = (red2guid != null ? (from t in teams where t.RALVIDORTeamId == red2guid.Value select t.TeamNumber).Single() : (int?)null);
                var red3 = (red3guid != null ? (from t in teams where t.RALVIDORTeamId == red3guid.Value select t.TeamNumber).Single() : (int?)null);
                var blue1 = (blue1guid != null ? (from t in teams where t.RALVIDORTeamId == blue1guid.Value select t.TeamNumber).Single() : (int?)null);
                var blue2 = (blue2guid != null ? (from t in teams where t.RALVIDORTeamId == blue2guid.Value select t.TeamNumber).Single() : (int?)null);
                var blue3 = (blue3guid != null ? (from t in teams where t.RALVIDORTeamId == blue3guid.Value select t.TeamNumber).Single() : (int?)null);

                // Registration record of the station's team, or null when none matches.
                var red1reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == red1guid);
                var red2reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == red2guid);
                var red3reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == red3guid);
                var blue1reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == blue1guid);
                var blue2reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == blue2guid);
                var blue3reg = teamRegs.SingleOrDefault(x => x.RALVIDORTeamId == blue3guid);

                // Empty when the station has no team. When there is a team, the value is null if
                // no registration exists or it has no pit address. The formatting below renders
                // both cases as empty text.
                red1pit = (red1guid != null) ? red1reg?.PitAddress : string.Empty;
                red2pit = (red2guid != null) ? red2reg?.PitAddress : string.Empty;
                red3pit = (red3guid != null) ? red3reg?.PitAddress : string.Empty;
                blue1pit = (blue1guid != null) ? blue1reg?.PitAddress : string.Empty;
                blue2pit = (blue2guid != null) ? blue2reg?.PitAddress : string.Empty;
                blue3pit = (blue3guid != null) ? blue3reg?.PitAddress : string.Empty;

                // Requires exactly one station row for this slot and throws otherwise, unlike the
                // team lookups above, which tolerate a missing row.
                if ((from ssr1s in stations
                     where ssr1s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr1s.Station == StationType.Station1 && ssr1s.Alliance == AllianceType.Red
                     select ssr1s.IsSurrogate).Single())
                {
                    red1template = "*";
                    hasSurrogateTeams = true;
                }

                if ((from ssr2s in stations
                     where ssr2s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr2s.Station == StationType.Station2 && ssr2s.Alliance == AllianceType.Red
                     select ssr2s.IsSurrogate).Single())
                {
                    red2template = "*";
                    hasSurrogateTeams = true;
                }

                if ((from ssr3s in stations
                     where ssr3s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssr3s.Station == StationType.Station3 && ssr3s.Alliance == AllianceType.Red
                     select ssr3s.IsSurrogate).Single())
                {
                    red3template = "*";
                    hasSurrogateTeams = true;
                }

                if ((from ssb1s in stations
                     where ssb1s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb1s.Station == StationType.Station1 && ssb1s.Alliance == AllianceType.Blue
                     select ssb1s.IsSurrogate).Single())
                {
                    blue1template = "*";
                    hasSurrogateTeams = true;
                }

                if ((from ssb2s in stations
                     where ssb2s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb2s.Station == StationType.Station2 && ssb2s.Alliance == AllianceType.Blue
                     select ssb2s.IsSurrogate).Single())
                {
                    blue2template = "*";
                    hasSurrogateTeams = true;
                }

                if ((from ssb3s in stations
                     where ssb3s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId && ssb3s.Station == StationType.Station3 && ssb3s.Alliance == AllianceType.Blue
                     select ssb3s.IsSurrogate).Single())
                {
                    blue3template = "*";
                    hasSurrogateTeams = true;
                }

                // Matches without a start time skip conversion and day tracking, so they never
                // produce an End of Day row.
                if (sd.StartTime != null)
                {
                    sd.StartTime =TimeZoneInfo.ConvertTimeFromUtc(sd.StartTime.Value,TimeZoneInfo.Local); //contract requirement and GetSchedule on remote mgmt
                    
                    //end of day logic
                    endOfDayCandidate ??= sd.StartTime;
                    // Compares local day-of-year. Example: the candidate is on day 100 and this
                    // match starts on day 101. An End of Day row is added before this match row,
                    // after any break row added above, and the candidate moves to day 101.
                    if (sd.StartTime.Value.DayOfYear > endOfDayCandidate.Value.DayOfYear)
                    {
                        lst.Add(new ScheduleDetailViewModel { Description = "End of Day" });
                        endOfDayCandidate = sd.StartTime.Value;
                    }
                }

                // Playoff descriptions get the match number appended. Example: "Final 1" with
                // match 14 becomes "Final 1 (#14)". Pit text is wrapped with a leading space, so
                // pit P becomes " (P)".
                lst.Add(new ScheduleDetailViewModel
                {
                    RALVIDORScheduleDetailId = sd.RALVIDORScheduleDetailId,
                    StartTime = sd.StartTime,
                    Description = tourneyLevel == TournamentLevel.Playoff ? sd.Description + " (#" + sd.MatchNumber + ")" : sd.Description,
                    FieldType = sd.FieldType,
                    MatchNumber = sd.MatchNumber,
                    RedStation1TeamNumber = red1,
                    RedStation2TeamNumber = red2,
                    RedStation3TeamNumber = red3,
                    BlueStation1TeamNumber = blue1,
                    BlueStation2TeamNumber = blue2,
                    BlueStation3TeamNumber = blue3,
                    RedStation1Pit = string.IsNullOrEmpty(red1pit) ? string.Empty : $" ({red1pit})",
                    RedStation2Pit = string.IsNullOrEmpty(red2pit) ? string.Empty : $" ({red2pit})",
                    RedStation3Pit = string.IsNullOrEmpty(red3pit) ? string.Empty : $" ({red3pit})",
                    BlueStation1Pit = string.IsNullOrEmpty(blue1pit) ? string.Empty : $" ({blue1pit})",
                    BlueStation2Pit = string.IsNullOrEmpty(blue2pit) ? string.Empty : $" ({blue2pit})",
                    BlueStation3Pit = string.IsNullOrEmpty(blue3pit) ? string.Empty : $" ({blue3pit})",
                    RedStation1IsSurrogate = red1template,
                    RedStation2IsSurrogate = red2template,
                    RedStation3IsSurrogate = red3template,
                    BlueStation1IsSurrogate = blue1template,
                    BlueStation2IsSurrogate = blue2template,
                    BlueStation3IsSurrogate = blue3template
                });
            }

            // The list cannot be empty here because the flag is set only inside the loop, which
            // always adds a match row. The flag goes on whichever row comes first.
            if (hasSurrogateTeams) { lst.First().scheduleHasSurrogates = true; }

            return lst;
        }
    }
}
