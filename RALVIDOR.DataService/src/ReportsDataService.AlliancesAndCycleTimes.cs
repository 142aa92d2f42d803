/*
 * Builds two event reports from repository data: playoff alliance coupons and per-match cycle
 * times for one tournament level. Coupons cover one slot per alliance, up to the playoff size
 * currently set on systemRepository, and turn stored team ids into team numbers through the
 * event's participant list. Cycle rows convert stored UTC match times to the event's time zone,
 * also read from systemRepository, so both reports depend on that current system state as well as
 * on the event id.
 */
namespace RALVIDOR.DataService
{
    using DataModel.TablesV1;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common.Base.Enums;
    using Common.Contract.ViewModels;
    using Common.Contract.ViewModels.Reports;
    using Contract.Interfaces;

    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// Returns one coupon per alliance number from 1 to the playoff size, including alliances
        /// with no picks yet, whose team numbers stay null.
        /// </summary>
        public List<CouponViewModel> GetAllianceCoupons(Guid RALVIDOREventId)
        {
            var result = new List<CouponViewModel>();
            var alliances = repository.GetAllianceParticipants(RALVIDOREventId);
            var availableParticipants = repository.GetEventParticipants(RALVIDOREventId, false);

            int playoffSize;
            // An unrecognised size falls to 0, so the loop never runs and the result is an empty
            // list.
            switch (systemRepository.CurrentlyActiveNumberOfAlliances)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    playoffSize = 16;
                    break;
                case PlayoffSizeTypes.EightAlliance:
                    playoffSize = 8;
                    break;
                case PlayoffSizeTypes.SixAlliance:
                    playoffSize = 6;
                    break;
                case PlayoffSizeTypes.FourAlliance:
                    playoffSize = 4;
                    break;
                case PlayoffSizeTypes.TwoAlliance:
                    playoffSize = 2;
                    break;
                default:
                    playoffSize = 0;
                    break;
            }

            // A slot with no matching participant is detected by comparing its looked-up id with
            // this all-zero Guid, which gives a null team number for that slot.
            var emptyGuid = new Guid();
            for (int i = 1; i <= playoffSize; i++)
            {
                // SingleOrDefault throws if one alliance has two participants of the same role,
                // and the Single calls below throw unless the team appears exactly once among the
                // event participants.
                Guid? captainGuid = alliances.Where(p => p.AllianceNumber == i).Where(p => p.AllianceParticipantType == AllianceParticipantType.Captain).Select(p => p.RALVIDORTeamId).SingleOrDefault();
                Guid? r1Guid = alliances.Where(p => p.AllianceNumber == i).Where(p => p.AllianceParticipantType == AllianceParticipantType.Round1).Select(p => p.RALVIDORTeamId).SingleOrDefault();
                Guid? r2Guid = alliances.Where(p => p.AllianceNumber == i).Where(p => p.AllianceParticipantType == AllianceParticipantType.Round2).Select(p => p.RALVIDORTeamId).SingleOrDefault();

                var coupon = new CouponViewModel()
                {
                    Alliance_Number = i,
                    Alliance_CaptainTeamNumber = captainGuid != emptyGuid ? availableParticipants.Where(p => p.RALVIDORTeamId == captainGuid).Select(p => p.TeamNumber).Single() : (int?)null,
                    Alliance_Round1TeamNumber = r1Guid != emptyGuid ? availableParticipants.Where(p => p.RALVIDORTeamId == r1Guid).Select(p => p.TeamNumber).Single() : (int?)null,
                    Alliance_Round2TeamNumber = r2Guid != emptyGuid ? availableParticipants.Where(p => p.RALVIDORTeamId == r2Guid).Select(p => p.TeamNumber).Single() : (int?)null,
                };
                result.Add(coupon);
            }

            return result;
        }

        /// <summary>
        /// Passes the repository's list straight through, with no filtering or ordering.
        /// </summary>
        public List<EventParticipant> GetAllianceParticipants(Guid RALVIDOREventId)
        {
            var result = repository.GetAllianceParticipants(RALVIDOREventId);

            return result;
        }

        /// <summary>
        /// Produces one row per match of the level, in start-time order, with formatted times and,
        /// on the first row only, the level's average cycle and reference times.
        /// </summary>
        public List<CycleTimeViewModel> GetCycleReport(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            var result = new List<CycleTimeViewModel>();
            var matches = repository.GetAllMatches(RALVIDOREventId, tourneyLevel);
            var scheduleDetails = repository.GetScheduleDetails(RALVIDOREventId, tourneyLevel, null);

            // FindSystemTimeZoneById throws if the stored time zone id is not known to the system.
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById(systemRepository.CurrentlyActiveEventTimeZone);
            // Average of the cycle times that are set. A level where no match has a cycle time
            // averages to zero.
            var averageRefElapsedTime = TimeSpan.FromMilliseconds(matches.Where(x => x.CycleTime != null).Select(x => x.CycleTime.Value).ToList().DefaultIfEmpty().Average(i => i.TotalMilliseconds));

            var refElapsedTimes = new List<TimeSpan>();

            foreach (var m in matches.OrderBy(x => x.AutoStartTime)) // we need these in timeing order, as they are sequential by time.
            {
                var refElapsedTime = new TimeSpan();
                var sched = scheduleDetails.Single(x => x.RALVIDORScheduleDetailId == m.RALVIDORScheduleDetailId);
                // Only matches with a teleop end and either a ref commit or a post-match time add
                // to refElapsedTimes; others keep a zero elapsed time on their row but do not
                // lower the average.
                if (m.TeleopEndTime != null && (m.RefCommitTime != null || m.PostMatchTime != null))
                {
                    // The ref commit time is preferred; the post-match time is used only when no
                    // commit was recorded.
                    if (m.RefCommitTime != null)
                    {
                        refElapsedTime = (TimeSpan)m.TeleopEndTime.Value.Subtract((DateTime)m.RefCommitTime);
                        refElapsedTimes.Add(refElapsedTime);
                    }
                    else
                    {
                        refElapsedTime = (TimeSpan)m.TeleopEndTime.Value.Subtract((DateTime)m.PostMatchTime);
                        refElapsedTimes.Add(refElapsedTime);
                    }

                }
                //switch from UTC to event timezone
                var startTime = TimeZoneInfo.ConvertTimeFromUtc(m.AutoStartTime ?? default(DateTime), tzi);
                // A match that has not started or ended shows default(DateTime) for the missing time.
                var endTime = TimeZoneInfo.ConvertTimeFromUtc(m.TeleopEndTime ?? default(DateTime), tzi);
                // The shown commit time uses the same fallback order as the elapsed time: ref
                // commit, then post-match, then default(DateTime).
                var commitTime = TimeZoneInfo.ConvertTimeFromUtc((m.RefCommitTime != null ? (DateTime)m.RefCommitTime : m.PostMatchTime ?? default(DateTime)), tzi);

                // The custom mm\:ss format shows only the minutes and seconds parts, so 1h 02m 05s
                // prints as "02:05". A replay gets a suffix: match 12, play 2 gives "12 (Play 2)",
                // while play 1 gives "12".
                result.Add(new CycleTimeViewModel()
                {
                    Description = sched.Description,
                    MatchNumberAndPlay = m.PlayNumber > 1 ? sched.MatchNumber + " (Play " + m.PlayNumber + ")" : sched.MatchNumber + "",
                    MatchStart = startTime.ToString("h:mm:ss tt"),
                    MatchEnd = endTime.ToString("h:mm:ss tt"),
                    RefCommitTime = commitTime.ToString("h:mm:ss tt"),
                    RefElapsedTime = refElapsedTime.ToString("mm\\:ss"),
                    CycleTime = (m.CycleTime != null
                        ? m.CycleTime.Value.ToString("mm\\:ss")
                        : "00:00"),
                });
            }

            // When no match had a teleop end plus a ref commit or post-match time, the average is
            // zero.
            var avgRefElapsed = TimeSpan.FromMilliseconds(refElapsedTimes.DefaultIfEmpty().Average(i => i.TotalMilliseconds));
            // Both level averages go only on the first row; a level with no matches gives no rows.
            if (result.Any())
            {
                // The averages use m\:ss, so 95 seconds prints as "1:35" with no leading zero.
                result.First().TournamentLevelAverageCycleTime = averageRefElapsedTime.ToString("m\\:ss");
                result.First().TournamentLevelAverageRefElapsedTime = avgRefElapsed.ToString("m\\:ss");
            }

            return result;
        }
    }
}
