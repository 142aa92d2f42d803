/*
 * Builds the announcer's match-by-match schedule for one event and tournament level, producing one
 * view model row per match with the team details and surrogate flag for each of the six alliance
 * stations. For playoffs it first chooses a playoff sublevel and turns it into an inclusive match
 * range that limits which schedule details are fetched. Participants, schedule details and station
 * rows are each loaded once up front. Each match, taken in ascending match number order, is then
 * joined to those in-memory lists by its schedule detail id plus alliance and station.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Common.Infrastructure;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// Returns the rows in match number order. RALVIDOREventId selects the participants,
        /// schedule details and stations. tourneyLevel picks the stations and details, and only the
        /// Playoff value triggers the sublevel range logic.
        /// </summary>
        public List<AnnouncerScheduleViewModel> GetAnnouncerSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            AllianceSelectionType allianceSelectionType = systemRepository.CurrentlyActiveAllianceSelectionType;
            // Stays null for every level except Playoff, and is passed to GetScheduleDetails
            // unchanged in that case.
            Tuple<int, int> inclusiveMatchRangeForSublevel = null;
            if (tourneyLevel == TournamentLevel.Playoff)
            {
                PlayoffSublevel currentSublevel = repository.GetPlayoffCurrentSublevel();
                PlayoffSublevel playoffSublevel = currentSublevel;
                // When the current sublevel is already Completed, the schedule moves one step
                // forward so the announcer sees the next round; for example, a completed
                // QuarterFinal yields the SemiFinal range. A completed sublevel not listed below,
                // such as Final, keeps its own range.
                if (repository.GetPlayoffSublevelStatus(currentSublevel) == LevelStatus.Completed)
                {
                    if (currentSublevel == PlayoffSublevel.OctoFinal)
                    {
                        playoffSublevel = PlayoffSublevel.QuarterFinal;
                    }
                    else if (currentSublevel == PlayoffSublevel.QuarterFinal)
                    {
                        playoffSublevel = PlayoffSublevel.SemiFinal;
                    }
                    else if (currentSublevel == PlayoffSublevel.SemiFinal)
                    {
                        playoffSublevel = PlayoffSublevel.Final;
                    }
                }
                // The range depends on both the active number of alliances and the chosen
                // sublevel, so the same sublevel can map to different match numbers at events with
                // different alliance counts.
                inclusiveMatchRangeForSublevel = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(systemRepository.CurrentlyActiveNumberOfAlliances, playoffSublevel);
            }
            List<AnnouncerScheduleViewModel> announcerSchedules = new List<AnnouncerScheduleViewModel>();
            // Loaded once and searched in memory for every station of every match, instead of
            // querying per team.
            List<ParticipantView> activeParticipants = repository.GetEventParticipants(RALVIDOREventId, false);
            List<ScheduleDetail> scheduleDetailsToPublish = repository.GetScheduleDetails(RALVIDOREventId, tourneyLevel, inclusiveMatchRangeForSublevel);
            // Holds station rows for all matches at this level; each lookup below filters them by
            // the current schedule detail id first.
            List<ScheduleStation> scheduleStations = repository.GetScheduleStations(RALVIDOREventId, tourneyLevel);
            // OrderBy makes the output follow match number whatever order the repository returns.
            // Because the sort is stable, details that share a match number keep their fetched
            // order.
            foreach (ScheduleDetail sd in scheduleDetailsToPublish.OrderBy(detail => detail.MatchNumber))
            {
                // An empty string marks a non-surrogate slot; the checks after the participant
                // lookups overwrite it with "Surrogate" where the station row says so.
                string red1IsSurrogate = "";
                string red2IsSurrogate = "";
                string red3IsSurrogate = "";
                string blue1IsSurrogate = "";
                string blue2IsSurrogate = "";
                string blue3IsSurrogate = "";

                // Each of these six queries takes the team assigned to one alliance and station of
                // this match. SingleOrDefault throws if two station rows share the same match,
                // alliance and station.
                Guid? red1guid = (
                            from ssr1 in scheduleStations
                            where ssr1.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                            where ssr1.Station == StationType.Station1
                            where ssr1.Alliance == AllianceType.Red
                            select ssr1.RALVIDORTeamId).SingleOrDefault();

                Guid? red2guid = (
                        from ssr2 in scheduleStations
                        where ssr2.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                        where ssr2.Station == StationType.Station2
                        where ssr2.Alliance == AllianceType.Red
                        select ssr2.RALVIDORTeamId).SingleOrDefault();

                Guid? red3guid = (
                        from ssr3 in scheduleStations
                        where ssr3.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                        where ssr3.Station == StationType.Station3
                        where ssr3.Alliance == AllianceType.Red
                        select ssr3.RALVIDORTeamId).SingleOrDefault();

                Guid? blue1guid = (
                        from ssb1 in scheduleStations
                        where ssb1.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                        where ssb1.Station == StationType.Station1
                        where ssb1.Alliance == AllianceType.Blue
                        select ssb1.RALVIDORTeamId).SingleOrDefault();

                Guid? blue2guid = (
                        from ssb2 in scheduleStations
                        where ssb2.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                        where ssb2.Station == StationType.Station2
                        where ssb2.Alliance == AllianceType.Blue
                        select ssb2.RALVIDORTeamId).SingleOrDefault();

                Guid? blue3guid = (
                        from ssb3 in scheduleStations
                        where ssb3.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId
                        where ssb3.Station == StationType.Station3
                        where ssb3.Alliance == AllianceType.Blue
                        select ssb3.RALVIDORTeamId).SingleOrDefault();//end guid set

                // A null team id gives a blank ParticipantView, so the row fields below fall back
                // to the type's defaults. Otherwise the team is looked up among the active
                // participants, and SingleOrDefault returns null when no participant carries that
                // id. t1 to t3 are Red stations 1 to 3, and t4 to t6 are Blue stations 1 to 3.
                ParticipantView t1 = (red1guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == red1guid).SingleOrDefault();
                ParticipantView t2 = (red2guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == red2guid).SingleOrDefault();
                ParticipantView t3 = (red3guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == red3guid).SingleOrDefault();
                ParticipantView t4 = (blue1guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == blue1guid).SingleOrDefault();
                ParticipantView t5 = (blue2guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == blue2guid).SingleOrDefault();
                ParticipantView t6 = (blue3guid == null) ? new ParticipantView() : activeParticipants.Where(t => t.RALVIDORTeamId == blue3guid).SingleOrDefault();


                // Unlike the team lookups, Single requires exactly one station row for this match,
                // alliance and station. It throws when the row is absent or duplicated, so every
                // match needs all six station rows.
                if (scheduleStations.Where(ssr1s => ssr1s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssr1s => ssr1s.Station == StationType.Station1)
                                    .Where(ssr1s => ssr1s.Alliance == AllianceType.Red)
                                    .Select(ssr1s => ssr1s.IsSurrogate).Single())
                {
                    red1IsSurrogate = "Surrogate";
                }

                // Same single-row rule as above, applied to Red Station2.
                if (scheduleStations.Where(ssr2s => ssr2s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssr2s => ssr2s.Station == StationType.Station2)
                                    .Where(ssr2s => ssr2s.Alliance == AllianceType.Red)
                                    .Select(ssr2s => ssr2s.IsSurrogate).Single()) 
                {
                    red2IsSurrogate = "Surrogate";
                }

                // Same single-row rule, applied to Red Station3.
                if (scheduleStations.Where(ssr3s => ssr3s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssr3s => ssr3s.Station == StationType.Station3)
                                    .Where(ssr3s => ssr3s.Alliance == AllianceType.Red)
                                    .Select(ssr3s => ssr3s.IsSurrogate).Single()) 
                {
                    red3IsSurrogate = "Surrogate";
                }

                // Same single-row rule, applied to Blue Station1, which maps onto t4 in the row
                // below.
                if (scheduleStations.Where(ssb1s => ssb1s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssb1s => ssb1s.Station == StationType.Station1)
                                    .Where(ssb1s => ssb1s.Alliance == AllianceType.Blue)
                                    .Select(ssb1s => ssb1s.IsSurrogate).Single())
                {
                    blue1IsSurrogate = "Surrogate";
                }

                // Same single-row rule, applied to Blue Station2 (t5).
                if (scheduleStations.Where(ssb2s => ssb2s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssb2s => ssb2s.Station == StationType.Station2)
                                    .Where(ssb2s => ssb2s.Alliance == AllianceType.Blue)
                                    .Select(ssb2s => ssb2s.IsSurrogate).Single())
                {
                    blue2IsSurrogate = "Surrogate";
                }

                // Same single-row rule, applied to Blue Station3 (t6).
                if (scheduleStations.Where(ssb3s => ssb3s.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                                    .Where(ssb3s => ssb3s.Station == StationType.Station3)
                                    .Where(ssb3s => ssb3s.Alliance == AllianceType.Blue)
                                    .Select(ssb3s => ssb3s.IsSurrogate).Single())
                {
                    blue3IsSurrogate = "Surrogate";
                }


                // Each station block copies the same participant fields. Location is built as
                // City, comma and space, StateProv, a space, then Country; for example, "Austin",
                // "TX" and "USA" give "Austin, TX USA". Null parts concatenate as empty text, so a
                // blank participant gives a comma followed by two spaces. RobotName is prefixed
                // with "Robot: " only when it is non-empty, and is otherwise an empty string.
                announcerSchedules.Add(new AnnouncerScheduleViewModel
                {
                    Description = sd.Description,
                    MatchNumber = sd.MatchNumber,
                    RedStation1TeamNumber = t1.TeamNumber,
                    RedStation1TeamName = t1.TeamNameLong,
                    RedStation1SchoolName = t1.SchoolName,
                    RedStation1NickName = t1.TeamNameShort,
                    RedStation1Location = t1.City + ", " + t1.StateProv + " " + t1.Country,
                    RedStation1RobotName = !string.IsNullOrEmpty(t1.RobotName) ? "Robot: " + t1.RobotName : "",
                    RedStation1IsSurrogate = red1IsSurrogate,

                    RedStation2TeamNumber = t2.TeamNumber,
                    RedStation2TeamName = t2.TeamNameLong,
                    RedStation2SchoolName = t2.SchoolName,
                    RedStation2NickName = t2.TeamNameShort,
                    RedStation2Location = t2.City + ", " + t2.StateProv + " " + t2.Country,
                    RedStation2RobotName = !string.IsNullOrEmpty(t2.RobotName) ? "Robot: " + t2.RobotName : "",
                    RedStation2IsSurrogate = red2IsSurrogate,

                    RedStation3TeamNumber = t3.TeamNumber,
                    RedStation3TeamName = t3.TeamNameLong,
                    RedStation3SchoolName = t3.SchoolName,
                    RedStation3NickName = t3.TeamNameShort,
                    RedStation3Location = t3.City + ", " + t3.StateProv + " " + t3.Country,
                    RedStation3RobotName = !string.IsNullOrEmpty(t3.RobotName) ? "Robot: " + t3.RobotName : "",
                    RedStation3IsSurrogate = red3IsSurrogate,

                    BlueStation1TeamNumber = t4.TeamNumber,
                    BlueStation1TeamName = t4.TeamNameLong,
                    BlueStation1SchoolName = t4.SchoolName,
                    BlueStation1NickName = t4.TeamNameShort,
                    BlueStation1Location = t4.City + ", " + t4.StateProv + " " + t4.Country,
                    BlueStation1RobotName = !string.IsNullOrEmpty(t4.RobotName) ? "Robot: " + t4.RobotName : "",
                    BlueStation1IsSurrogate = blue1IsSurrogate,

                    BlueStation2TeamNumber = t5.TeamNumber,
                    BlueStation2TeamName = t5.TeamNameLong,
                    BlueStation2SchoolName = t5.SchoolName,
                    BlueStation2NickName = t5.TeamNameShort,
                    BlueStation2Location = t5.City + ", " + t5.StateProv + " " + t5.Country,
                    BlueStation2RobotName = !string.IsNullOrEmpty(t5.RobotName) ? "Robot: " + t5.RobotName : "",
                    BlueStation2IsSurrogate = blue2IsSurrogate,

                    BlueStation3TeamNumber = t6.TeamNumber,
                    BlueStation3TeamName = t6.TeamNameLong,
                    BlueStation3SchoolName = t6.SchoolName,
                    BlueStation3NickName = t6.TeamNameShort,
                    BlueStation3Location = t6.City + ", " + t6.StateProv + " " + t6.Country,
                    BlueStation3RobotName = !string.IsNullOrEmpty(t6.RobotName) ? "Robot: " + t6.RobotName : "",
                    BlueStation3IsSurrogate = blue3IsSurrogate
                });
            }
            // An empty list is returned when GetScheduleDetails yields no matches for the level or
            // range.
            return announcerSchedules;
        }
    }
}
