/*
 * Builds event report view models from repository data: per-team schedules, an alliance roster for
 * announcers, qualification and district rankings, a team key status list, scored match results,
 * award scripts and an award eligibility table. Most methods read rows from repository or
 * systemRepository, copy them into view models and sort them. GetScheduleByTeam and
 * MatchResultsSchedule both start from GetSchedule. The eligibility report joins awardEligService
 * output with GetAllEventTeams. The active playoff size, tournament type, event year and event
 * name come from systemRepository at call time, so each result follows whatever event setup is
 * active when it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RALVIDOR.DataModel;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Infrastructure.Services;


namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// Expands the event schedule into one row per team per match, so a match with six distinct
        /// teams appears six times, once under each team's number.
        /// </summary>
        public List<ScheduleDetailViewModel> GetScheduleByTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            var schedule = new List<ScheduleDetailViewModel>();

            var eventSchedule = GetSchedule(RALVIDOREventId, tourneyLevel);
            // Teams are walked in ascending team number and each team's matches in ascending match
            // number, so the output is grouped by team and ordered within each group.
            var teamParticipants = repository.GetEventParticipants(RALVIDOREventId, false).OrderBy(x => x.TeamNumber);

            foreach (var team in teamParticipants)
            {
                // A match belongs to a team when its number sits in any of the six stations. The
                // filter runs per match, so a team listed at two stations of one match still gets
                // a single row. For example, 10 matches with 6 distinct teams each yield 60 rows.
                // A participant with no matches adds nothing.
                var matches = eventSchedule.Where(x => x.RedStation1TeamNumber == team.TeamNumber || 
                                                       x.RedStation2TeamNumber == team.TeamNumber || 
                                                       x.RedStation3TeamNumber == team.TeamNumber || 
                                                       x.BlueStation1TeamNumber == team.TeamNumber || 
                                                       x.BlueStation2TeamNumber == team.TeamNumber || 
                                                       x.BlueStation3TeamNumber == team.TeamNumber).OrderBy(x => x.MatchNumber).ToList();

                foreach (var match in matches)
                {
                    // Copies every match field and stamps TeamNumber, which is the only field
                    // telling which team's list a row belongs to.
                    var scheduleitem = new ScheduleDetailViewModel()
                    {
                        RALVIDORScheduleDetailId = match.RALVIDORScheduleDetailId,
                        StartTime = match.StartTime,
                        Description = match.Description,
                        MatchNumber = match.MatchNumber,
                        RedStation1TeamNumber = match.RedStation1TeamNumber,
                        RedStation2TeamNumber = match.RedStation2TeamNumber,
                        RedStation3TeamNumber = match.RedStation3TeamNumber,
                        BlueStation1TeamNumber = match.BlueStation1TeamNumber,
                        BlueStation2TeamNumber = match.BlueStation2TeamNumber,
                        BlueStation3TeamNumber = match.BlueStation3TeamNumber,
                        RedStation1IsSurrogate = match.RedStation1IsSurrogate,
                        RedStation2IsSurrogate = match.RedStation2IsSurrogate,
                        RedStation3IsSurrogate = match.RedStation3IsSurrogate,
                        BlueStation1IsSurrogate = match.BlueStation1IsSurrogate,
                        BlueStation2IsSurrogate = match.BlueStation2IsSurrogate,
                        BlueStation3IsSurrogate = match.BlueStation3IsSurrogate,
                        TeamNumber = team.TeamNumber
                    };

                    schedule.Add(scheduleitem);
                }
            }

            return schedule;
        }

        /// <summary>
        /// Builds one roster row per alliance number, from 1 up to the active playoff size. The Red
        /// station fields hold the alliance's teams rather than match stations.
        /// </summary>
        public List<AnnouncerScheduleViewModel> GetAnnouncerScheduleFourAllianceStyle(Guid RALVIDOREventId)
        {
            var members = new List<AnnouncerScheduleViewModel>();
            var alliances = repository.GetAllianceParticipants(RALVIDOREventId);
            var participants = repository.GetEventParticipants(RALVIDOREventId, false);
            var eventAlliances = repository.GetAlliances(RALVIDOREventId);

            // Maps the active playoff size to a count. Any value outside the five handled cases
            // leaves numAlliances at 0, so the loop never runs and an empty list is returned.
            var activeNumberOfAlliances = systemRepository.CurrentlyActiveNumberOfAlliances;
            var numAlliances = 0;
            if (activeNumberOfAlliances == PlayoffSizeTypes.SixteenAlliance) { numAlliances = 16; }
            else if (activeNumberOfAlliances == PlayoffSizeTypes.EightAlliance) { numAlliances = 8; }
            else if (activeNumberOfAlliances == PlayoffSizeTypes.FourAlliance) { numAlliances = 4; }
            else if (activeNumberOfAlliances == PlayoffSizeTypes.SixAlliance) { numAlliances = 6; }
            else if (activeNumberOfAlliances == PlayoffSizeTypes.TwoAlliance) { numAlliances = 2; }

            for (var i = 1; i <= numAlliances; i++)
            {
                // MatchNumber carries the alliance number. Description is the alliance name, or
                // null when no alliance has that number; SingleOrDefault throws if two alliances
                // share it.
                var teamItem = new AnnouncerScheduleViewModel
                {
                    Description = eventAlliances.Where(x => x.AllianceNumber == i).Select(x => x.AllianceName).SingleOrDefault(),
                    MatchNumber = i
                };

                // SingleOrDefault() throws if an alliance holds two rows for one role; a slot not
                // yet filled has no row.
                var captain = alliances.Where(x => x.AllianceNumber == i).Where(x => x.AllianceParticipantType == AllianceParticipantType.Captain).SingleOrDefault();
                // A slot whose team id equals the default Guid is treated like a missing slot, and
                // that station's fields stay unset.
                if (captain != null && captain.RALVIDORTeamId != new Guid())
                {
                    // Single throws if the chosen team is absent from participants or appears
                    // there twice.
                    var captainTeam = participants.Where(x => x.RALVIDORTeamId == captain.RALVIDORTeamId).Single();

                    teamItem.RedStation1TeamNumber = captainTeam.TeamNumber;
                    teamItem.RedStation1NickName = captainTeam.TeamNameShort;
                    teamItem.RedStation1TeamName = captainTeam.TeamNameLong;
                    teamItem.RedStation1SchoolName = captainTeam.SchoolName;
                    // Location is formatted as "City, StateProv Country", so Austin, TX and USA
                    // give "Austin, TX USA".
                    teamItem.RedStation1Location = captainTeam.City + ", " + captainTeam.StateProv + " " + captainTeam.Country;
                    teamItem.RedStation1RobotName = captainTeam.RobotName;
                }

                // Roles map to stations in pick order: Captain to RedStation1, Round1 to
                // RedStation2, Round2 to RedStation3 and Round3 to RedStation4.
                var round1 = alliances.Where(x => x.AllianceNumber == i).Where(x => x.AllianceParticipantType == AllianceParticipantType.Round1).SingleOrDefault();
                if (round1 != null && round1.RALVIDORTeamId != new Guid())
                {
                    var round1Team = participants.Where(x => x.RALVIDORTeamId == round1.RALVIDORTeamId).Single();

                    teamItem.RedStation2TeamNumber = round1Team.TeamNumber;
                    teamItem.RedStation2NickName = round1Team.TeamNameShort;
                    teamItem.RedStation2TeamName = round1Team.TeamNameLong;
                    teamItem.RedStation2SchoolName = round1Team.SchoolName;
                    teamItem.RedStation2Location = round1Team.City + ", " + round1Team.StateProv + " " + round1Team.Country;
                    teamItem.RedStation2RobotName = round1Team.RobotName;
                }

                var round2 = alliances.Where(x => x.AllianceNumber == i).Where(x => x.AllianceParticipantType == AllianceParticipantType.Round2).SingleOrDefault();
                if (round2 != null && round2.RALVIDORTeamId != new Guid())
                {
                    var round2Team = participants.Where(x => x.RALVIDORTeamId == round2.RALVIDORTeamId).Single();

                    teamItem.RedStation3TeamNumber = round2Team.TeamNumber;
                    teamItem.RedStation3NickName = round2Team.TeamNameShort;
                    teamItem.RedStation3TeamName = round2Team.TeamNameLong;
                    teamItem.RedStation3SchoolName = round2Team.SchoolName;
                    teamItem.RedStation3Location = round2Team.City + ", " + round2Team.StateProv + " " + round2Team.Country;
                    teamItem.RedStation3RobotName = round2Team.RobotName;
                }

                var round3 = alliances.Where(x => x.AllianceNumber == i).Where(x => x.AllianceParticipantType == AllianceParticipantType.Round3).SingleOrDefault();
                if (round3 != null && round3.RALVIDORTeamId != new Guid())
                {
                    var round3Team = participants.Where(x => x.RALVIDORTeamId == round3.RALVIDORTeamId).Single();

                    teamItem.RedStation4TeamNumber = round3Team.TeamNumber;
                    teamItem.RedStation4NickName = round3Team.TeamNameShort;
                    teamItem.RedStation4TeamName = round3Team.TeamNameLong;
                    teamItem.RedStation4SchoolName = round3Team.SchoolName;
                    teamItem.RedStation4Location = round3Team.City + ", " + round3Team.StateProv + " " + round3Team.Country;
                    teamItem.RedStation4RobotName = round3Team.RobotName;
                }
                // Every alliance number gets a row even when all four of its slots are empty, so a
                // four-alliance event always returns four rows.
                members.Add(teamItem);
            }

            return members;
        }

        public int GetQualMatchesPerTeam(Guid RALVIDOREventId)
        {
            return repository.GetQualMatchesPerTeam(RALVIDOREventId);
        }

        /// <summary>
        /// Returns the qualification rankings sorted by rank, with the IsHighRookieSeed label set
        /// on the leading rows.
        /// </summary>
        public List<TeamRankingViewModel> GetEventQualRankings(Guid RALVIDOREventId)
        {
            var teamRankings = repository.GetEventQualRankings(RALVIDOREventId).OrderBy(x => x.Rank).ToList();

            // Team numbers at or above this value are compared against the rookie flag below.
            var highRookieSeed = systemRepository.GetStartingRookieNumber(RALVIDOREventId);

            var hrsFound = false;

            // Rankings are walked best first, so "HRS" goes to the best-ranked team that is a
            // rookie with a number at or above the threshold. After that, hrsFound stops all
            // further labelling. Only teams ranked above that one can get "N/A", and only when
            // their number is strictly above the threshold. With threshold 9000: rank 1 team 254
            // is untouched, rank 2 non-rookie 9100 gets "N/A", rank 3 rookie 9050 gets "HRS", and
            // all later ranks are untouched.
            foreach (var team in teamRankings)
            {
                if (!hrsFound)
                {
                    if (team.TeamNumber >= highRookieSeed && team.IsRookie)
                    {
                        team.IsHighRookieSeed = "HRS";
                        hrsFound = true;
                    }
                    else if (team.TeamNumber > highRookieSeed)
                    {
                        team.IsHighRookieSeed = "N/A";
                    }
                }
            }

            return teamRankings;
        }

        public List<DistrictRankingEventViewModel> GetDistrictRankingsForEvent(Guid RALVIDOREventId)
        {
            // Rows come back in rank order whatever order the repository returns them in.
            var teamRankings = repository.GetDistrictRankingsForEvent(RALVIDOREventId).OrderBy(x => x.Rank).ToList();

            return teamRankings;
        }

        public List<AllianceRankingViewModel> GetAllianceRankings(Guid RALVIDOREventId)
        {
            // Passed through unchanged, with no sorting, so the order is whatever the repository
            // gives.
            return repository.GetAllianceRankings(RALVIDOREventId);
        }

        public List<TeamListWPAViewModel> GetWPAsAndStatus(Guid RALVIDOREventId, bool hideKeys)
        {
            var WPAStatus = new List<TeamListWPAViewModel>();

            // Passes true to GetEventParticipants, while the schedule and roster methods here pass
            // false. Rows are ordered by team number.
            var teams = repository.GetEventParticipants(RALVIDOREventId, true).OrderBy(x => x.TeamNumber);

            foreach (var team in teams)
            {
                // With hideKeys true, every row's key is replaced by the fixed text "(See FTA)".
                // The status is the enum value's name as produced by ToString.
                WPAStatus.Add(new TeamListWPAViewModel()
                {
                    RALVIDORTeamId = team.RALVIDORTeamId,
                    TeamNumber = team.TeamNumber,
                    WPAKey = !hideKeys ? team.WPAKey : "(See FTA)",
                    WPAStatus = team.WPAKeyStatus.ToString()
                });
            }

            return WPAStatus;
        }

        /// <summary>
        /// Adds final scores to the schedule by fetching each numbered match one at a time. Items
        /// with no match number, or with no stored result, keep whatever scores GetSchedule gave
        /// them.
        /// </summary>
        public List<ScheduleDetailViewModel> MatchResultsSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            var eventSchedule = GetSchedule(RALVIDOREventId, tourneyLevel);
            // OrderBy only sets the lookup order. The list returned is eventSchedule itself, in
            // GetSchedule's order.
            foreach (var item in eventSchedule.OrderBy(x => x.MatchNumber))
            {
                if (item.MatchNumber.HasValue)
                {
                    var matchResult = repository.GetSingleMatch(RALVIDOREventId, tourneyLevel, item.MatchNumber.Value);
                    if (matchResult != null)
                    {
                        item.RedFinalScore = matchResult.RedScore;
                        item.BlueFinalScore = matchResult.BlueScore;
                    }
                }
            }

            return eventSchedule;
        }

        /// <summary>
        /// Passing no dayNumber sends null to the repository along with the event id.
        /// </summary>
        public List<AwardViewModel> GetAwardAssignments(Guid RALVIDOREventId, AwardDayType? dayNumber = null)
        {
            // The year and name are read once and reused for every placeholder fill in the loop.
            var year = systemRepository.CurrentlyActiveEventYear;
            var name = systemRepository.CurrentlyActiveEventName;

            var assignments = repository.GetAwardAssignments(RALVIDOREventId, dayNumber);

            foreach (var item in assignments)
            {
                if ((item.AwardName.ToUpper().Contains("WILDCARD")) && (item.Series == 1))
                {
                    var wildcards = eventWizardService.ViewWildcardAssignments().Where(x => x.IsWildcard == false).ToList();
                    var counter = 0;
                    var wcWarningText = string.Empty;

                    foreach (var wildcard in wildcards)
                    {
                        if (counter == 0)
                        {
                            wcWarningText += string.Format("Please note that Team {0} was skipped in the awarding of Wild cards because they have already qualified for the FIRST Championship.", wildcard.TeamNumber);
                        }
                        else
                        {
                            wcWarningText += string.Format("Additionally, Team {0} was also skipped because they have also previously qualified for the FIRST Championship.", wildcard.TeamNumber);
                        }
                        counter++;
                    }
                }

                // A Series above 1 marks a repeat presentation of an award already described. Its
                // description is blanked and the reader is told not to repeat it. Series 1 or
                // lower gets its description placeholders filled instead.
                if (item.Series > 1)
                {
                    item.CustomInstructions = "NOTE: DO NOT re-read the Award description, it has already been read for this award.";
                    item.Description = string.Empty;
                }
                else
                {
                    item.Description = AwardPlaceholderFormatService.FillPlaceholders(year, item.Description, item.AwardName, name);
                }
                // The script is filled on every item regardless of Series, using the same year,
                // award name and event name as the description.
                item.Script = AwardPlaceholderFormatService.FillPlaceholders(year, item.Script, item.AwardName, name);
            }

            return assignments;
        }

        /// <summary>
        /// Produces one row per team returned by the eligibility service, with three yes/no columns
        /// for the Chairmans, EI and RAS award types, sorted by team number.
        /// </summary>
        public List<AwardEligibilityViewModel> GetAwardEligibilityReportFormat(Guid RALVIDOREventId)
        {
            var eligible = new List<AwardEligibilityViewModel>(); // <--  The Output format

            var lastDataDownload = settingsRepository.TimeOfLastDataDownload;


            // The base information used by the alg
            var eligEvents = systemRepository.GetAwardEligibility_AllEvents();
            var eligAwards = systemRepository.GetAwardEligibility_AllAwards().ToList();
            // This filter only decides which award ids the three columns look up. The service
            // below still receives the unfiltered eligAwards.
            var eligAwardsFiltered = eligAwards.Where(x => x.TournamentType == systemRepository.CurrentlyActiveTournamentType).ToList();
            var eligTeams = repository.GetAwardEligibility_AllTeams(RALVIDOREventId);
            var eligHistoricalAwards = repository.GetAwardEligibility_HistoricalAssignments();

            // The actual eligibility
            var rawResults = awardEligService.EligibilityByEventType(
                    RALVIDOREventId: RALVIDOREventId,
                    seasonStartingRookieNumber: systemRepository.GetStartingRookieNumber(RALVIDOREventId),
                    allEvents: eligEvents,
                    allTeams: eligTeams,
                    allAwards: eligAwards,
                    allHistoricalAssignments: eligHistoricalAwards
                    );

            var teams = GetAllEventTeams(RALVIDOREventId); // Used to draw team info

            // SingleOrDefault throws if the active tournament type has two awards of one culture
            // type. If it has none, the id stays null and that column is false for every team.
            var awardChairman = eligAwardsFiltered.SingleOrDefault(x => x.CultureType == AwardCultureType.Chairmans);
            var awardEI = eligAwardsFiltered.SingleOrDefault(x => x.CultureType == AwardCultureType.EngineeringInspiration);
            var awardRAS = eligAwardsFiltered.SingleOrDefault(x => x.CultureType == AwardCultureType.RookieAllStar);

            Guid? RALVIDORAwardId_Chairmans = awardChairman?.RALVIDORAwardId;
            Guid? RALVIDORAwardId_EI = awardEI?.RALVIDORAwardId;
            Guid? RALVIDORAwardId_RAS = awardRAS?.RALVIDORAwardId;


            foreach (var team in rawResults)
            {
                // Single throws if the service returns a team that GetAllEventTeams does not list.
                var teamData = teams.Single(x => x.RALVIDORTeamId == team.RALVIDORTeamId);


                var isEligible_Chairmans = false;
                if (RALVIDORAwardId_Chairmans != null)
                {
                    // A team with no answer for this award id gets false, the same as an answer
                    // with IsEligible false.
                    var chairmanAnswer = team.Awards.SingleOrDefault(x => x.RALVIDORAwardId == RALVIDORAwardId_Chairmans.Value);
                    if (chairmanAnswer != null)
                        isEligible_Chairmans = chairmanAnswer.IsEligible;
                }

                var isEligible_EI = false;
                if (RALVIDORAwardId_EI != null)
                {
                    var eiAnswer = team.Awards.SingleOrDefault(x => x.RALVIDORAwardId == RALVIDORAwardId_EI.Value);
                    if (eiAnswer != null)
                        isEligible_EI = eiAnswer.IsEligible;
                }

                var isEligible_RAS = false;
                if (RALVIDORAwardId_RAS != null)
                {
                    var rasAnswer = team.Awards.SingleOrDefault(x => x.RALVIDORAwardId == RALVIDORAwardId_RAS.Value);
                    if (rasAnswer != null)
                        isEligible_RAS = rasAnswer.IsEligible;
                }


                // IsDistrictTeam is true only when DistrictCode is non-null and non-empty.
                // lastDataDownload is the same setting value on every row.
                eligible.Add(new AwardEligibilityViewModel()
                {
                    lastDataDownload = lastDataDownload,
                    RALVIDORTeamId = team.RALVIDORTeamId,
                    TeamNumber = teamData.TeamNumber,
                    TeamShortName = teamData.ShortName,
                    IsDistrictTeam = !string.IsNullOrEmpty(teamData.DistrictCode),
                    IsEligible_Chairmans = isEligible_Chairmans,
                    IsEligible_EI = isEligible_EI,
                    IsEligible_RAS = isEligible_RAS
                });
            }


            // Rows are built in the service's result order, and only this final sort puts them in
            // team number order.
            return eligible.OrderBy(x => x.TeamNumber).ToList();
        }
    }
}
