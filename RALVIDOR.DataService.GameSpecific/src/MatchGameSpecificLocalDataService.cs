/*
 * Recomputes qualification and playoff standings from recorded match results, and moves alliances
 * into later playoff schedule slots as series are decided. The public entry points read match
 * plays through the match repository. They rebuild each team's or alliance's card state first and
 * its totals second, then re-sort every record and write ranks back. Playoff advancement takes one
 * of two paths. Bracket formats use best-of-three series that fill or clear next-round stations,
 * toggle schedule start times and add finals overtime matches as they become due. The six-alliance
 * format runs a round robin whose top two semifinal ranks are placed into the finals. Score
 * details are always read from the newest timestamped score record of a match.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataService.GameSpecific
{
    /// <summary>
    /// Its only fields are the injected logger and repositories plus a settable Request, so each
    /// recalculation reads current rows from the repositories and writes its results straight back
    /// rather than caching anything between calls.
    /// </summary>
    public class MatchGameSpecificLocalDataService : IMatchGameSpecificDataService, RALVIDOR.Common.Contract.Interfaces.IMatchGameGenericDataService
    {
        public HttpRequest Request { get; set; }

        private ILogger logger;
        private IMatchRepository matchRepository;
        private IRankingsRepository rankingsRepository;
        private ISystemBaseRepository systemRepository;

        /// <summary>
        /// Constructor injection - kind of like inproc resolving (similar to 
        /// when you inject a service into an ASP.NET controller.
        /// In this case, we take the services as parameters
        /// </summary>
        /// <param name="matchRepositoryParam"></param>
        /// <param name="systemRepositoryParam"></param>
        /// <param name="loggerParam"></param>
        public MatchGameSpecificLocalDataService(
            IMatchRepository matchRepositoryParam,
            IRankingsRepository rankingsRepositoryParam,
            ISystemBaseRepository systemRepositoryParam,
            ILogger<MatchGameSpecificLocalDataService> loggerParam)
        {
            // matchRepository serves schedule, match, station and alliance rows.
            // rankingsRepository serves team ranking and participant rows. systemRepository
            // supplies the active event id and the active playoff size that several methods branch
            // on.
            logger = loggerParam;
            systemRepository = systemRepositoryParam;
            matchRepository = matchRepositoryParam;
            rankingsRepository = rankingsRepositoryParam;
        }

        //
        // GENERIC IMPLEMENTATIONS
        //
        #region IMatchGameGenericDataService

        /// <summary>
        /// Recalculates the team qualification rankings for the teams playing in one match.
        /// </summary>
        /// <param name="scheduleDetailParam"></param>
        public void UpdateQualificationRankings(Guid scheduleDetailParam)
        {
            // Holds the team ids assigned to the stations of the given schedule detail. An
            // unassigned station comes back as a null entry and is skipped below.
            Guid?[] teamIds = matchRepository.GetScheduleStationRALVIDORTeamIds(scheduleDetailParam);

            // UpdateSingleTeamQualificationRankingData also calculates teh rank, but it requires the data from each team
            // to be refreshed first.  so there's a collection of data and then the rank is calculated.
            if (teamIds != null)
            {
                foreach (Guid? teamId in teamIds)
                {
                    if (teamId != null)
                    {
                        UpdateSingleTeamQualificationRankingData(teamId.Value);
                    }
                }

                // The rank pass runs once, after every team in this match is refreshed. It
                // re-sorts all ranked teams, not only these, because one result can move teams
                // that did not play.
                UpdateQualificationRanks();
            }
        }

        public void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam)
        {
            // Holds the alliance numbers playing in the given playoff schedule detail. A null
            // entry means no alliance is assigned to that side and is skipped.
            int?[] allianceNumbers = matchRepository.GetAllianceNumbers(scheduleDetailParam);

            if (allianceNumbers != null)
            {
                foreach (int? allianceNumber in allianceNumbers)
                {
                    if (allianceNumber != null)
                    {
                        UpdateSingleAlliancePlayoffRankingData(sublevelParam, allianceNumber.Value);
                    }
                }

                // Only the six-alliance format ranks alliances within a sublevel. The bracket
                // formats decide advancement from series wins in CheckPlayoffAdvancement instead.
                if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                {                                 
                    UpdatePlayoffRanks(sublevelParam);
                }

                // One alliance number is enough here. CheckPlayoffAdvancement derives that
                // alliance's series and then reads both alliances from the series' first match. In
                // the six-alliance format the arguments are ignored and the round-robin path runs.
                CheckPlayoffAdvancement(sublevelParam, allianceNumbers[0].Value);
            }
        }

        /// <summary>
        /// Recalc's ALL QUALIFICATIONS at once for all teams.
        /// </summary>
        public void RecalcAllQualificationRankings()
        {
            // Only teams that already have a ranking record are refreshed. Every one of them is
            // recalculated before the single rank pass, so ranks reflect complete data.
            Guid[] rankedTeams = rankingsRepository.GetRALVIDORTeamIdsWithRankingRecord();

            foreach (Guid p in rankedTeams)
            {
                UpdateSingleTeamQualificationRankingData(p);
            }

            UpdateQualificationRanks();
        }

        /// <summary>
        /// Recalc's ALL PLAYOFF RANKS of a sublevel at once for all alliances.
        /// </summary>
        public void RecalcAllPlayoffRankings(PlayoffSublevel subLevel)
        {
            // The playoff size enum is cast to int below and used as the alliance count, so
            // alliances 1 through that value are recalculated in order.
            PlayoffSizeTypes activeAlliances = systemRepository.CurrentlyActiveNumberOfAlliances;

            // Each sublevel branch updates one alliance at a time. In the six-alliance format
            // ranks are re-sorted after every alliance, so only the ranks and advancement check of
            // the last iteration see all alliances refreshed.
            if (subLevel == PlayoffSublevel.OctoFinal)
            {
                for (int a = 1; a <= (int)activeAlliances; a++)
                {
                    UpdateSingleAlliancePlayoffRankingData(PlayoffSublevel.OctoFinal, a);
                    if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                    {
                        UpdatePlayoffRanks(PlayoffSublevel.OctoFinal);
                    }
                    CheckPlayoffAdvancement(PlayoffSublevel.OctoFinal, a);
                }
            }

            if (subLevel == PlayoffSublevel.QuarterFinal)
            {
                for (int a = 1; a <= (int)activeAlliances; a++)
                {
                    UpdateSingleAlliancePlayoffRankingData(PlayoffSublevel.QuarterFinal, a);
                    if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                    {
                        UpdatePlayoffRanks(PlayoffSublevel.QuarterFinal);
                    }
                    CheckPlayoffAdvancement(PlayoffSublevel.QuarterFinal, a);
                }

                // The quarterfinal, semifinal and final branches return after their loops. The
                // octofinal branch does not, but the later checks compare against other sublevels,
                // so none of them run.
                return;
            }

            if (subLevel == PlayoffSublevel.SemiFinal)
            {
                for (int a = 1; a <= (int)activeAlliances; a++)
                {
                    UpdateSingleAlliancePlayoffRankingData(PlayoffSublevel.SemiFinal, a);
                    if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                    {
                        UpdatePlayoffRanks(PlayoffSublevel.SemiFinal);
                    }
                    CheckPlayoffAdvancement(PlayoffSublevel.SemiFinal, a);
                }

                return;
            }

            if (subLevel == PlayoffSublevel.Final)
            {
                for (int a = 1; a <= (int)activeAlliances; a++)
                {
                    UpdateSingleAlliancePlayoffRankingData(PlayoffSublevel.Final, a);
                    if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                    {
                        UpdatePlayoffRanks(PlayoffSublevel.Final);
                    }
                    CheckPlayoffAdvancement(PlayoffSublevel.Final, a);
                }
            }
        }

        /// <summary>
        /// The card pass must come first. It writes each station's effective card and may zero the
        /// alliance's score in a red-carded match. The data pass then counts a red effective card
        /// as a loss and reads the stored scores.
        /// </summary>
        private void UpdateSingleAlliancePlayoffRankingData(PlayoffSublevel sublevelParam, int allianceNumberParam)
        {
            UpdatePlayoffRankingCards(sublevelParam, allianceNumberParam);
            UpdatePlayoffRankingData(sublevelParam, allianceNumberParam);
        }

        public void CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumber)
        {
            if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
            {
                CheckPlayoffAdvancement_Einstein();
                return;
            }

            // red/blue for alliance act like seed slots (that's why its called seed)
            Tuple<AllianceType, int> seed = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(sublevelParam, allianceNumber);

            List<int> advancementMatches = RALVIDORStaticValues.WLTGame_PlayoffInfoToMatchNumbers(
                systemRepository.CurrentlyActiveNumberOfAlliances, 
                sublevelParam, 
                seed.Item2);

            Tuple<int, int> inclusiveMatchNumbersForOvertime = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(systemRepository.CurrentlyActiveNumberOfAlliances);
            // The first match of the series fixes which alliance is A (blue side) and which is B
            // (red side). If the series list is empty, match number 0 is looked up instead.
            int matchNumber = advancementMatches.Count > 0 ? advancementMatches.First() : 0;

            int? allianceNumberTeamA = matchRepository.GetAllianceNumber(matchNumber, AllianceType.Blue);
            int? allianceNumberTeamB = matchRepository.GetAllianceNumber(matchNumber, AllianceType.Red);

            // Wins come from the alliance record for the current sublevel, which
            // UpdatePlayoffRankingData has just recomputed. An unassigned side counts as 0 wins.
            int teamAWins = 0;
            if (allianceNumberTeamA != null)
            {
                Alliance allianceA = matchRepository.GetAlliance(allianceNumberTeamA.Value);

                if (sublevelParam == PlayoffSublevel.OctoFinal)
                    teamAWins = allianceA.OFWins;
                else if (sublevelParam == PlayoffSublevel.QuarterFinal)
                    teamAWins = allianceA.QFWins;
                else if (sublevelParam == PlayoffSublevel.SemiFinal)
                    teamAWins = allianceA.SFWins;
                else if (sublevelParam == PlayoffSublevel.Final)
                    teamAWins = allianceA.FinalsWins;
            }

            int teamBWins = 0;
            if (allianceNumberTeamB != null)
            {
                Alliance allianceB = matchRepository.GetAlliance(allianceNumberTeamB.Value);

                if (sublevelParam == PlayoffSublevel.OctoFinal)
                    teamBWins = allianceB.OFWins;
                else if (sublevelParam == PlayoffSublevel.QuarterFinal)
                    teamBWins = allianceB.QFWins;
                else if (sublevelParam == PlayoffSublevel.SemiFinal)
                    teamBWins = allianceB.SFWins;
                else if (sublevelParam == PlayoffSublevel.Final)
                    teamBWins = allianceB.FinalsWins;
            }

            // A series is decided at two wins, as in a best of three. Alliance A is checked first,
            // so it would be the one advanced if both sides showed two. Example: A wins matches 1
            // and 3 and B wins match 2, so A has 2 and its three teams are written into its
            // next-round slot.
            if (teamAWins >= 2 || teamBWins >= 2)
            {
                if (teamAWins >= 2)
                {
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, allianceNumberTeamA.Value, false);
                }
                else if (teamBWins >= 2)
                {
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, allianceNumberTeamB.Value, false);
                }

                // For a decided series, each match that was never played, or was played once but
                // not committed by the scorekeeper, gets its StartTime cleared. Matches with a
                // committed play keep theirs. The undecided branch below restores StartTime on
                // series matches that lack one.
                foreach (var m in advancementMatches)
                {
                    // A play count above one (a replay) matches neither branch, so such a match
                    // keeps its StartTime.
                    int playCount = matchRepository.GetPlayoffMatchPlayCount(m);
                    if (playCount == 0)
                    {
                        ScheduleDetail playoffSd = matchRepository.GetPlayoffScheduleDetail(m);
                        if (playoffSd != null)
                        {
                            playoffSd.StartTime = null;
                            playoffSd.ModifiedOn = DateTime.UtcNow;
                            playoffSd.ModifiedBy = "Match Repo CheckPlayoffAdvancement";
                            matchRepository.UpdateScheduleDetail(playoffSd);
                        }
                    }
                    else if (playCount == 1)
                    {
                        Match playoffMatch = matchRepository.GetMatchByMatchNumber(m, TournamentLevel.Playoff);

                        if (playoffMatch != null)
                        {
                            if (playoffMatch.ScoreKeeperCommitTime == null)
                            {
                                ScheduleDetail playoffSd = matchRepository.GetPlayoffScheduleDetail(m);
                                if (playoffSd != null)
                                {
                                    playoffSd.StartTime = null;
                                    playoffSd.ModifiedOn = DateTime.UtcNow;
                                    playoffSd.ModifiedBy = "Match Repo CheckPlayoffAdvancement";
                                    matchRepository.UpdateScheduleDetail(playoffSd);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In an undecided series, alliance A is advanced with nullify set, which writes
                // null team ids into its next-round slot. This undoes an earlier advancement if a
                // result was edited back below two wins.
                if (allianceNumberTeamA != null)
                {
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, allianceNumberTeamA.Value, true);
                }
                
                // Every playoff schedule detail without a StartTime is fetched, but only those
                // belonging to this series receive one. All fetched rows are then saved together.
                // SingleOrDefault throws if two fetched rows share a match number.
                ScheduleDetail[] playoffSds = matchRepository.GetPlayoffScheduleDetailWhereStartTimeIsNull();

                if (playoffSds != null)
                {
                    foreach (int p in advancementMatches)
                    {
                        ScheduleDetail playoffSd = playoffSds.SingleOrDefault(x => x.MatchNumber == p);

                        if (playoffSd != null)
                        {
                            playoffSd.StartTime = DateTime.UtcNow;
                            playoffSd.ModifiedOn = DateTime.UtcNow;
                            playoffSd.ModifiedBy = "Match Repo CheckPlayoffAdvancement";
                        }
                    }

                    matchRepository.UpdateScheduleDetails(playoffSds);
                }

                // Overtime is considered only while the series is still undecided. Only the finals
                // branch of checkUpdateOvertimeMatches does any work.
                checkUpdateOvertimeMatches(sublevelParam, allianceNumber);
            }
        }

        /// <summary>
        /// Adds the finals overtime matches that are due once every regular finals match of the
        /// alliance's series is committed.
        /// </summary>
        public void checkUpdateOvertimeMatches(PlayoffSublevel sublevelParam, int allianceNumber)
        {
            // The series match numbers are recomputed from the alliance instead of being passed
            // in. Their first and last values bound the finals matches fetched below, so the list
            // must not be empty when the sublevel is Final.
            List<int> advancementMatches = RALVIDORStaticValues.WLTGame_PlayoffInfoToMatchNumbers(systemRepository.CurrentlyActiveNumberOfAlliances, sublevelParam,
                RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(sublevelParam, allianceNumber).Item2);
            Tuple<int, int> inclusiveMatchNumbersForOvertime = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(systemRepository.CurrentlyActiveNumberOfAlliances);

            // check for overtime play
            if (sublevelParam == PlayoffSublevel.Final)
            {
                List<Match> allFinalsMatches = matchRepository.GetMatchesInRange(
                    TournamentLevel.Playoff,
                    advancementMatches.First(),
                    advancementMatches.Last());

                // Every regular finals match, numbered below the start of the overtime range, must
                // have its latest play (highest PlayNumber) committed by the scorekeeper. The
                // first one that is missing or uncommitted ends the method, so no overtime match
                // is added before the regular matches finish.
                foreach (int mn in advancementMatches.Where(x => x < inclusiveMatchNumbersForOvertime.Item1).ToList())
                {
                    Match match = allFinalsMatches
                        .Where(x => x.ScheduleDetail.MatchNumber == mn)
                        .OrderByDescending(x => x.PlayNumber)
                        .FirstOrDefault();

                    if (match != null)
                    {
                        if (match.ScoreKeeperCommitTime != null)
                        {
                            // this is actually a success case
                            // ignore this seed, and look at the other seeds.
                            continue;
                        }
                    }

                    return;
                }                   

                // Overtime runs as a chain: the first overtime number, then the next number, then
                // the tiebreaker at the top of the range. Each step is looked at only when the
                // step before is committed with a winner. checkOTMatchIsDone inserts a step's
                // match when it has no schedule detail yet, so at most one new overtime match is
                // added per call.
                Match overtimeMatchOne = allFinalsMatches
                        .Where(x => x.ScheduleDetail.MatchNumber == inclusiveMatchNumbersForOvertime.Item1)
                        .OrderByDescending(x => x.PlayNumber)
                        .FirstOrDefault();

                if (checkOTMatchIsDone(overtimeMatchOne, inclusiveMatchNumbersForOvertime.Item1))
                {
                    Match overtimeMatchTwo = allFinalsMatches
                        .Where(x => x.ScheduleDetail.MatchNumber == inclusiveMatchNumbersForOvertime.Item1 + 1)
                        .OrderByDescending(x => x.PlayNumber)
                        .FirstOrDefault();

                    if (checkOTMatchIsDone(overtimeMatchTwo, inclusiveMatchNumbersForOvertime.Item1 + 1))
                    {
                        Match overtimeMatchTieBreaker = allFinalsMatches
                            .Where(x => x.ScheduleDetail.MatchNumber == inclusiveMatchNumbersForOvertime.Item2)
                            .OrderByDescending(x => x.PlayNumber)
                            .FirstOrDefault();

                        checkOTMatchIsDone(overtimeMatchTieBreaker, inclusiveMatchNumbersForOvertime.Item2);
                    }
                }

            }
        }
        
        /// <summary>
        /// In the six-alliance format the finals form one series, number 1. The top semifinal rank
        /// is placed in the red slot and the second rank in the blue slot.
        /// </summary>
        public void CheckPlayoffAdvancement_Einstein()
        {
            Alliance futurePlayoffChampAlliance = null;
            Alliance futurePlayoffSecondPlaceAlliance = null;

            Tuple<AllianceType, int> seedTopSeed = new Tuple<AllianceType, int> (AllianceType.Red, 1);
            Tuple<AllianceType, int> seedSecondSeed = new Tuple<AllianceType, int>(AllianceType.Blue, 1);

            Alliance[] allianceRankings = matchRepository.GetAlliances();
            // If any alliance's semifinal matches-played count differs from 5, both finals slots
            // are nulled and the method stops. The finals are filled only once every alliance has
            // completed its round-robin matches, and are emptied again if a result is reopened.
            foreach (Alliance a in allianceRankings)
            {
                // don't re-advance if all matches aren't complete.
                if (a.SFMatchesPlayed != 5)
                {
                    DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, 1, true, seedTopSeed);
                    DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, 1, true, seedSecondSeed);
                    return;
                }
            }

            // UpdatePlayoffRanks gives tied alliances the same rank and skips the next number. Two
            // alliances tied for first therefore leave nobody at rank 2, which is the only tie
            // shape handled below.
            int alliancesRanked1 = allianceRankings.Where(x => x.SFRanking == 1).Count();
            int alliancesRanked2 = allianceRankings.Where(x => x.SFRanking == 2).Count();

            if (alliancesRanked1 == 1)
            {
                // With one alliance clearly first, rank 2 can hold one alliance (filled below) or
                // several tied alliances. In the tied case the second-place slot stays unset.
                futurePlayoffChampAlliance = allianceRankings.Where(x => x.SFRanking == 1).Single();

                if (alliancesRanked2 == 1)
                    futurePlayoffSecondPlaceAlliance = allianceRankings.Where(x => x.SFRanking == 2).Single();
            }
            else if (alliancesRanked1 == 2)
            {
                if (alliancesRanked2 == 0)
                {
                    Alliance[] tiebreakers = allianceRankings.Where(x => x.SFRanking == 1).ToArray();

                    // Two alliances tied at first with nothing left to separate them. Next(1, 3)
                    // returns 1 or 2 and picks which one takes the red top slot. A later
                    // recalculation draws again, so the pair can swap slots.
                    Random rnd = new Random();
                    int choice = rnd.Next(1, 3);
                    if (choice == 1)
                    {
                        futurePlayoffChampAlliance = tiebreakers[0];
                        futurePlayoffSecondPlaceAlliance = tiebreakers[1];
                    }
                    else
                    {
                        futurePlayoffChampAlliance = tiebreakers[1];
                        futurePlayoffSecondPlaceAlliance = tiebreakers[0];
                    }
                }
                else
                {
                    // should not be able to get here
                    throw new Exception("Ranking Not Possible!");
                }
            }
            else
            {
                // indicates that the playoffs are done, and a champ has been decided
                return;
            }

            // Second place is written before the champion. When only one alliance holds first and
            // rank 2 is shared, the blue slot is left as it was.
            if (futurePlayoffSecondPlaceAlliance != null)
            {
                DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, futurePlayoffSecondPlaceAlliance.AllianceNumber, false, seedSecondSeed);
            }

            if (futurePlayoffChampAlliance != null)
            {
                DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, futurePlayoffChampAlliance.AllianceNumber, false, seedTopSeed);
            }

            return;
        }


        #endregion

        //
        // LOCAL PRIVATE METHODS
        //
        #region Private

        //
        // LOCAL PRIVATE QUALIFICATION RANKING METHODS
        //

        /// <summary>
        /// Recalculates ONE team's data in qualification (but not ranking)
        /// </summary>
        /// <param name="teamIdParam"></param>
        private void UpdateSingleTeamQualificationRankingData(Guid teamIdParam)
        {
            // Cards are written first because the data pass counts a station whose effective card
            // is red as a disqualification, not as a scored match.
            UpdateQualificationRankingCards(teamIdParam);
            UpdateQualificationRankingData(teamIdParam);
        }

        /// <summary>
        /// Recalculates a single team's qualification cards
        /// </summary>
        /// <param name="teamIdParam"></param>
        private void UpdateQualificationRankingCards(Guid teamIdParam)
        {
            // Walks the team's qualification matches in the order returned and carries card state
            // across them. A red card makes that match's effective card red. A yellow becomes red
            // if the team already carries a card or already has a yellow in the same match, and
            // otherwise stays yellow. carryingCard is never cleared, so after a first yellow, a
            // yellow in any later match is effective red.
            ScheduleStation[] teamMatches = matchRepository.GetQualificationScheduleStations(teamIdParam);

            bool carryingCard = false;
            List<MatchStationStatus> stationStatuses = new List<MatchStationStatus>();
            MatchStationStatus lastMatchStationStatus = null;
            MatchStationStatus survStatus = null;

            foreach (ScheduleStation teamMatch in teamMatches)
            {
                // assume no card effective for this team per match
                CardStatusType cet = CardStatusType.None;

                // get the matches played for this schedule detail id (could be multiple in replay)
                List<Match> matchPlays = matchRepository.GetMatchAllPlaysByScheduleDetailId(teamMatch.RALVIDORScheduleDetailId)
                    .OrderBy(x => x.PlayNumber).ToList();

                // survStatus holds the status from the last scored play of the previous schedule
                // station. When the current appearance is a surrogate one, the effective card is
                // copied onto that earlier status too.
                survStatus = lastMatchStationStatus;
                foreach (Match match in matchPlays)
                {
                    if (match is null)
                        continue;

                    // A play without a teleop end time has not been run, so it neither changes the
                    // card state nor becomes the last status.
                    if (match.TeleopEndTime is null)
                        continue;

                    // Plays are walked in PlayNumber order. A yellow in a first play followed by a
                    // yellow in its replay therefore turns the match's effective card red.
                    lastMatchStationStatus = match.StationStatuses
                        .Where(x => ((x.RALVIDORTeamId == teamMatch.RALVIDORTeamId)))
                        .FirstOrDefault();

                    if (lastMatchStationStatus.Card == CardStatusType.Red)
                    {
                        cet = CardStatusType.Red;
                        carryingCard = true;
                    }
                    else if (lastMatchStationStatus.Card == CardStatusType.Yellow)
                    {
                        if ((carryingCard) || (cet == CardStatusType.Yellow))
                        {
                            cet = CardStatusType.Red;
                        }
                        else
                        {
                            cet = CardStatusType.Yellow;
                        }

                        carryingCard = true;
                    }

                    // Each play's effective card is reset to None first, so a recalculation
                    // removes cards that no longer apply. Only the last play of the match then
                    // receives the effective card below, and the same status object may appear
                    // twice in the list.
                    lastMatchStationStatus.CardEffective = CardStatusType.None;
                    stationStatuses.Add(lastMatchStationStatus);                    
                }

                // avoid setting twice if multiple playnumbers have same scheduledetailid
                if (lastMatchStationStatus != null)
                {
                    // lastMatchStationStatus persists across schedule stations, but cet is None
                    // for a match with no scored play, so an older status is not rewritten here.
                    if (cet == CardStatusType.Red || cet == CardStatusType.Yellow)
                    {
                        lastMatchStationStatus.CardEffective = cet;
                        stationStatuses.Add(lastMatchStationStatus);

                        if (teamMatch.IsSurrogate)
                        {
                            if (survStatus != null)
                            {
                                survStatus.CardEffective = cet;
                                stationStatuses.Add(survStatus);
                            }
                        }
                    }
                }
            }

            // All changed station statuses are saved in one call before the participant record is
            // updated.
            matchRepository.UpdateMatchStationStatus(stationStatuses);

            var epAndRank = rankingsRepository.GetEventParticipantAndTeamRanking(teamIdParam);

            // The participant's carried card is Yellow if any card was seen in qualification, and
            // null otherwise. This is the same carryingCard flag that turned later yellows red.
            if (carryingCard)
                epAndRank.Item1.CardCarryQualification = CardStatusType.Yellow;
            else
                epAndRank.Item1.CardCarryQualification = null;

            epAndRank.Item1.ModifiedOn = DateTime.UtcNow;
            epAndRank.Item1.ModifiedBy = "UpdateQualificationRankingCards";

            rankingsRepository.UpdateEventParticipantAndTeamRanking(epAndRank);
        }

        /// <summary>
        /// Recalculates a single team's qualification ranking data (points, wins, surrogates)
        /// </summary>
        /// <param name="teamIdParam"></param>
        private void UpdateQualificationRankingData(Guid teamIdParam)
        {
            // Only non-surrogate matches with a teleop end time are counted. Surrogate appearances
            // add neither matches played nor points to this team.
            int matchesPlayed = 0;
            int wins = 0;
            int ties = 0;
            int losses = 0;

            int totalPoints = 0;
            int sortOrder1 = 0;
            int sortOrder2 = 0;
            int sortOrder3 = 0;
            int sortOrder4 = 0;
            int sortOrder5 = 0;
            int disqualified = 0;

            ScheduleStation[] teamMatches = matchRepository.GetQualificationScheduleStations(teamIdParam);

            foreach(var teamMatch in teamMatches)
            {
                Match match = matchRepository.GetMatchByScheduleDetailId(teamMatch.RALVIDORScheduleDetailId);

                if (match != null)
                {
                    if (match.TeleopEndTime != null)
                    {
                        MatchStationStatus teamMatchStationStatus = match.StationStatuses
                            .Where(x => ((x.RALVIDORTeamId == teamMatch.RALVIDORTeamId)))
                            .FirstOrDefault();

                        if (teamMatch.IsSurrogate == false)
                        {
                            matchesPlayed++;
                            // A disqualified or red-carded station still counts as a played match
                            // and as a disqualification. It adds no points, wins, ties or losses,
                            // which lowers the per-match averages.
                            if ((teamMatchStationStatus.Disqualified == true) ||
                               (teamMatchStationStatus.CardEffective == CardStatusType.Red))
                            {
                                disqualified++;
                            }
                            else if (match.ScoreDetails != null)
                            {                                
                                // Only the newest score record by Timestamp is used, so earlier
                                // edits of a match score are ignored.
                                MatchScore ms = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(match.ScoreDetails)
                                    .OrderByDescending(sr => sr.Timestamp).First().ScoreDetail;

                                switch (teamMatch.Alliance)
                                {
                                    case AllianceType.Red:

                                        totalPoints += ms.RedAllianceScore.TotalPoints;
                                        sortOrder2 += ms.RedAllianceScore.EndgamePoints;
                                        sortOrder3 += ms.RedAllianceScore.AutoTaxiPoints + ms.RedAllianceScore.AutoCargoPoints;
                                        sortOrder4 += ms.RedAllianceScore.TeleopCargoPoints;
                                        sortOrder5 += ms.RedAllianceScore.FoulPoints;

                                        // Ranking points per match are 2 for a win, 1 for a tie
                                        // and 0 for a loss, plus 1 for each bonus below. Example:
                                        // a win with the cargo bonus but not the hangar bonus adds
                                        // 3.
                                        if (ms.RedAllianceScore.TotalPoints > ms.BlueAllianceScore.TotalPoints)
                                        {
                                            wins++;
                                            sortOrder1 += 2;
                                        }
                                        else if (ms.RedAllianceScore.TotalPoints == ms.BlueAllianceScore.TotalPoints)
                                        {
                                            ties++;
                                            sortOrder1 += 1;
                                        }
                                        else
                                        {
                                            losses++;
                                        }

                                        sortOrder1 += ms.RedAllianceScore.CargoBonusRankingPointAchieved ? 1 : 0;
                                        sortOrder1 += ms.RedAllianceScore.HangarBonusRankingPointAchieved ? 1 : 0;

                                        break;

                                    case AllianceType.Blue:

                                        totalPoints += ms.BlueAllianceScore.TotalPoints;
                                        sortOrder2 += ms.BlueAllianceScore.EndgamePoints;
                                        sortOrder3 += ms.BlueAllianceScore.AutoTaxiPoints + ms.BlueAllianceScore.AutoCargoPoints;
                                        sortOrder4 += ms.BlueAllianceScore.TeleopCargoPoints;
                                        sortOrder5 += ms.BlueAllianceScore.FoulPoints;

                                        if (ms.BlueAllianceScore.TotalPoints > ms.RedAllianceScore.TotalPoints)
                                        {
                                            wins++;
                                            sortOrder1 += 2;
                                        }
                                        else if (ms.BlueAllianceScore.TotalPoints == ms.RedAllianceScore.TotalPoints)
                                        {
                                            ties++;
                                            sortOrder1 += 1;
                                        }
                                        else
                                        {
                                            losses++;
                                        }

                                        sortOrder1 += ms.BlueAllianceScore.CargoBonusRankingPointAchieved ? 1 : 0;
                                        sortOrder1 += ms.BlueAllianceScore.HangarBonusRankingPointAchieved ? 1 : 0;

                                        break;
                                }
                            }
                            else
                            {
                                // A match counted above but lacking score details is taken back
                                // off, so an unscored run does not dilute the averages.
                                matchesPlayed--;
                            }
                        }
                    }
                }
            }

            var epAndRank = rankingsRepository.GetEventParticipantAndTeamRanking(teamIdParam);

            epAndRank.Item2.MatchesPlayed = matchesPlayed;
            epAndRank.Item2.PointsScoredTotal = totalPoints;

            decimal averagePoints = 0m;
            if (matchesPlayed > 0)
            {
                // The average is truncated, not rounded, to two decimals through integer division
                // before dividing by 100. Example: 250 points over 3 matches gives 25000 / 3 =
                // 8333, then 83.33.
                averagePoints = decimal.Divide((totalPoints * 100) / matchesPlayed, 100.00m);
            }
            // The change direction compares the new average against the stored one before that
            // stored value is overwritten.
            if (averagePoints > epAndRank.Item2.PointsScoredAverage)
            {
                epAndRank.Item2.PointsScoredAverageChange = RankingChangeType.Up;
            }
            else if (averagePoints < epAndRank.Item2.PointsScoredAverage)
            {
                epAndRank.Item2.PointsScoredAverageChange = RankingChangeType.Down;
            }
            else
            {
                epAndRank.Item2.PointsScoredAverageChange = RankingChangeType.NoChange;
            }
            epAndRank.Item2.PointsScoredAverage = averagePoints;

            // Sort order 1 is ranking points per match, truncated to two decimals the same way: 2
            // per win, 1 per tie, plus 1 for each ranking point bonus achieved (cargo, hangar).
            // Sort orders 2-5 are the sums of hangar, auto taxi + auto cargo, teleop cargo and foul
            // points. Example: 7 points
            // over 3 matches gives 2.33.
            decimal q = matchesPlayed > 0 ? decimal.Divide((sortOrder1 * 100) / matchesPlayed, 100.00m) : Decimal.Zero;
            // QualifyingScore and SortOrder1 receive the same per-match value. Sort orders 2–5 are
            // stored as raw totals, not averages.
            epAndRank.Item2.QualifyingScore = q;
            epAndRank.Item2.SortOrder1 = q;
            epAndRank.Item2.SortOrder2 = sortOrder2;
            epAndRank.Item2.SortOrder3 = sortOrder3;
            epAndRank.Item2.SortOrder4 = sortOrder4;
            epAndRank.Item2.SortOrder5 = sortOrder5;

            epAndRank.Item2.Wins = wins;
            epAndRank.Item2.Losses = losses;
            epAndRank.Item2.Ties = ties;
            epAndRank.Item2.Disqualified = disqualified;

            epAndRank.Item2.ModifiedOn = DateTime.UtcNow;

            rankingsRepository.UpdateEventParticipantAndTeamRanking(epAndRank);
        }

        /// <summary>
        /// Updates the ranks for all the teams (used at qualification stage only)
        /// </summary>
        private void UpdateQualificationRanks()
        {
            // One timestamp is shared by every row saved in this pass.
            DateTime now = DateTime.UtcNow;

            // The loaded rows keep their previous Ranking. The loop below reads that value from
            // the copies while writing the new rank into the original rows, which are the ones
            // saved.
            TeamRankingForSort[] trs = rankingsRepository.GetTeamsSortedAndRanked().ToArray();

            List<TeamRankingForSort> trsList = new List<TeamRankingForSort>();
            foreach (var t in trs)
            {
                trsList.Add(new TeamRankingForSort(t));
            }

            // Sorting uses the six sort orders and then RandomSortValue, so no two teams share a
            // rank. Ranks run 1, 2, 3 and so on, unlike the shared playoff ranks.
            trsList = trsList
                .OrderByDescending(x => x.SortOrder1)
                .ThenByDescending(x => x.SortOrder2)
                .ThenByDescending(x => x.SortOrder3)
                .ThenByDescending(x => x.SortOrder4)
                .ThenByDescending(x => x.SortOrder5)
                .ThenByDescending(x => x.SortOrder6)
                .ThenByDescending(x => x.RandomSortValue)
                .ToList();

            int currentRank = 1;
            List<TeamRankingForSort> trsToUpdate = new List<TeamRankingForSort>();
            foreach (var team in trsList)
            {
                // db pull has no tracking... sigh
                TeamRankingForSort teamInDatabase = trs.Where(t => t.RALVIDORTeamId == team.RALVIDORTeamId).Single();

                // A smaller rank number than before counts as Up. The change is shown only for
                // teams with more than one match played, otherwise it is NoChange. Example: stored
                // rank 5 and new rank 3 gives Up.
                if (currentRank < team.Ranking && team.MatchesPlayed > 1)
                {
                    teamInDatabase.RankChange = RankingChangeType.Up;
                }
                else if (currentRank > team.Ranking && team.MatchesPlayed > 1)
                {
                    teamInDatabase.RankChange = RankingChangeType.Down;
                }
                else
                {
                    teamInDatabase.RankChange = RankingChangeType.NoChange;
                }

                teamInDatabase.Ranking = currentRank;
                teamInDatabase.ModifiedOn = now;

                // save it
                trsToUpdate.Add(teamInDatabase);

                currentRank++;
            }            

            // Every ranked team is saved in one call, including teams whose rank did not move.
            rankingsRepository.UpdateTeamRankings(trsToUpdate.ToArray());
        }
        

        //
        // LOCAL PRIVATE PLAYOFF RANKING METHODS
        //

        /// <summary>
        /// Recalculates a single alliance's playoff cards
        /// </summary>        
        private void UpdatePlayoffRankingCards(PlayoffSublevel sublevelParam, int allianceNumberParam)
        {
            // Playoff stations are fetched by alliance number only, so the carried card spans all
            // of the alliance's playoff matches in every sublevel. sublevelParam does not filter
            // anything here.
            bool carryingCard = false;
            // Keeping only Station2 leaves one row per match for the alliance. Cards are tracked
            // through the team at that station, which is the Captain when
            // DoAdvanceAllianceFromTournamentLevel fills the slot.
            ScheduleStation[] teamMatches = matchRepository.GetPlayoffScheduleStations(allianceNumberParam)
                .Where(x => x.Station == StationType.Station2)
                .ToArray();

            List<MatchStationStatus> stationStatuses = new List<MatchStationStatus>();
            MatchStationStatus lastMatchStationStatus = null;
            // matchWithCard keeps the latest scored play seen so far. It is the match whose score
            // is zeroed when the effective card is red.
            Match matchWithCard = null;

            foreach (ScheduleStation allianceMatch in teamMatches)
            {
                // assume no card effective for this team per match
                bool changeScore = false;
                CardStatusType cet = CardStatusType.None;

                // get the matches played for this schedule detail id (could be multiple in replay)
                List<Match> matchPlays = matchRepository.GetMatchAllPlaysByScheduleDetailId(allianceMatch.RALVIDORScheduleDetailId)
                    .OrderBy(x => x.PlayNumber).ToList();

                foreach (Match match in matchPlays)
                {
                    if (match is null)
                        continue;

                    if (match.TeleopEndTime is null)
                        continue;

                    lastMatchStationStatus = match.StationStatuses
                        .Where(x => ((x.RALVIDORTeamId == allianceMatch.RALVIDORTeamId)))
                        .FirstOrDefault();

                    matchWithCard = match;

                    if (lastMatchStationStatus.Card == CardStatusType.Red)
                    {
                        cet = CardStatusType.Red;
                        carryingCard = true;
                        // changeScore marks an effective red for this schedule station. A red card
                        // in the playoffs zeroes the alliance's score in that match, instead of
                        // only being counted.
                        changeScore = true;
                    }
                    else if (lastMatchStationStatus.Card == CardStatusType.Yellow)
                    {
                        if ((carryingCard) || (cet == CardStatusType.Yellow))
                        {
                            cet = CardStatusType.Red;
                            changeScore = true;
                        }
                        else
                        {
                            cet = CardStatusType.Yellow;
                        }
                        carryingCard = true;
                    }

                    // As in qualification, each play's effective card is reset first and only the
                    // last play of the match then receives it.
                    lastMatchStationStatus.CardEffective = CardStatusType.None;
                    stationStatuses.Add(lastMatchStationStatus);
                }

                // to avoid setting twice if multiple playnumbers have same scheduledetailid
                if (lastMatchStationStatus != null)
                {
                    if (cet == CardStatusType.Yellow || cet == CardStatusType.Red)
                    {
                        lastMatchStationStatus.CardEffective = cet;
                        stationStatuses.Add(lastMatchStationStatus);

                        // Zeroing needs a red effective card, a scored play and stored score
                        // details. Without score details only the card is recorded.
                        if (changeScore && matchWithCard != null && matchWithCard.ScoreDetails != null)
                        {
                            var sr = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(matchWithCard.ScoreDetails);
                            var ms = sr.OrderByDescending(x => x.Timestamp).First().ScoreDetail;

                            // The alliance's side of the score is chosen by the station's color.
                            var as0 = allianceMatch.Alliance == AllianceType.Blue ? ms.BlueAllianceScore : ms.RedAllianceScore;

                            // The guard keeps repeated recalculations stable. After the first
                            // zeroing TotalPoints is 0, so AdjustPoints is not lowered a second
                            // time. Example: 40 points become AdjustPoints −40 and TotalPoints 0.
                            if (as0.TotalPoints > 0)
                            {
                                as0.AdjustPoints -= as0.TotalPoints;
                                as0.TotalPoints = 0;
                            }

                            // The whole record array is serialized back, so the older records are
                            // kept as they were next to the edited newest one.
                            matchWithCard.ScoreDetails = SerializationHelper.ToByteArray(sr);

                            // The match's summary score column for the carded side is also set to
                            // 0, matching the score details.
                            if (allianceMatch.Alliance == AllianceType.Blue)
                            {
                                matchWithCard.BlueScore = 0;
                            }
                            else
                            {
                                matchWithCard.RedScore = 0;
                            }

                            matchWithCard.ModifiedBy = "GSDataService UpdatePlayoffRankingCards ZeroScore";
                            matchWithCard.ModifiedOn = DateTime.UtcNow;
                            matchRepository.UpdateMatch(matchWithCard);
                        }
                    }
                }
            }

            // All reset and newly set station statuses are saved together before the alliance
            // record.
            matchRepository.UpdateMatchStationStatus(stationStatuses);

            var allianceToSave = matchRepository.GetAlliance(allianceNumberParam);

            // The alliance record carries Yellow if any card was seen in its playoff matches, and
            // None otherwise.
            if (carryingCard)
            {
                allianceToSave.CardCarryPlayoff = CardStatusType.Yellow;                
            }
            else
            {
                allianceToSave.CardCarryPlayoff = CardStatusType.None;
            }

            allianceToSave.ModifiedOn = DateTime.UtcNow;
            matchRepository.UpdateAlliance(allianceToSave);
        }

        /// <summary>
        /// Recalculates a single alliance's playoff ranking data (points, wins)
        /// </summary>
        private void UpdatePlayoffRankingData(PlayoffSublevel sublevelParam, int allianceNumberParam)
        {
            // The alliance's stations span all sublevels, so only matches whose number lies in
            // this sublevel's inclusive range are counted.
            Tuple<int, int> inclusiveMatchNumbersForThisPlayoffSublevel = 
                RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(systemRepository.CurrentlyActiveNumberOfAlliances, sublevelParam);
            Tuple<int, int> inclusiveMatchNumbersForOvertime = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(systemRepository.CurrentlyActiveNumberOfAlliances);

            int matchesPlayed = 0;
            int wins = 0;
            int losses = 0;
            int threeWinTies = 0;

            int totalPoints = 0;

            // Sort orders 2-5 of the round robin; 2022: hangar, auto taxi + auto cargo, teleop cargo,
            // foul points (the names are those of the 2019 game).
            int cargo = 0;
            int hatch = 0;
            int hab = 0;
            int sandstorm = 0;


            // Only the six-alliance format accumulates and stores the component sort orders, which
            // its round-robin ranking needs.
            bool includeSandstormCargoAndHatch = systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance;

            ScheduleStation[] teamMatches = matchRepository.GetPlayoffScheduleStations(allianceNumberParam)
                .Where(x => x.Station == StationType.Station2)
                .ToArray();

            // The alliance record is loaded once, updated in the relevant sublevel's columns and
            // saved at the end.
            Alliance team = matchRepository.GetAlliance(allianceNumberParam);

            foreach (ScheduleStation teamStation in teamMatches)
            {
                Match match = matchRepository.GetMatchByScheduleDetailId(teamStation.RALVIDORScheduleDetailId);
                if (match != null)
                {
                    if (match.TeleopEndTime != null)
                    {
                        // The status is narrowed to this match and to the station-2 team of the
                        // alliance.
                        MatchStationStatus teamMatchStationStatus = match.StationStatuses
                            .Where(x => x.RALVIDORMatchId == match.RALVIDORMatchId)
                            .Where(x => ((x.RALVIDORTeamId == teamStation.RALVIDORTeamId)))
                            .FirstOrDefault();

                        if (teamStation.ScheduleDetail.MatchNumber >= inclusiveMatchNumbersForThisPlayoffSublevel.Item1 
                            && teamStation.ScheduleDetail.MatchNumber <= inclusiveMatchNumbersForThisPlayoffSublevel.Item2)
                        {
                            matchesPlayed++;
                            if (match.ScoreDetails != null)
                            {
                                MatchScore ms = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(match.ScoreDetails)
                                    .OrderByDescending(sr => sr.Timestamp).First().ScoreDetail;

                                // A disqualified or red-carded station counts as a loss regardless
                                // of the scores.
                                if ((teamMatchStationStatus.Disqualified == true) ||
                                    (teamMatchStationStatus.CardEffective == CardStatusType.Red))
                                {
                                    losses++;
                                }
                                else
                                {
                                    // mustBreakOtTie forces the winner helper to resolve ties. It
                                    // is set for regular finals matches (below the overtime range,
                                    // or all of them when the range start is 0) and for every
                                    // six-alliance match. Only overtime matches in bracket formats
                                    // can end with no winner, and those count as ties below.
                                    bool mustBreakOtTie = false;
                                    if (sublevelParam == PlayoffSublevel.Final)
                                    {
                                        // if the overtime range isn't set, or this match comes before overtime - break tie
                                        if (teamStation.ScheduleDetail.MatchNumber < inclusiveMatchNumbersForOvertime.Item1 || inclusiveMatchNumbersForOvertime.Item1 == 0)
                                        {
                                            mustBreakOtTie = true;
                                        }
                                    }

                                    if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
                                    {
                                        mustBreakOtTie = true;
                                    }

                                    // preserved as a single internal method which all code paths go through.
                                    // this way any changes to a match decision logic are automatically identical
                                    // in future.
                                    AllianceType? winningAlliance = DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(
                                        mustBreakOtTie,
                                        ms.RedAllianceScore,
                                        ms.BlueAllianceScore);

                                    switch (teamStation.Alliance)
                                    {
                                        case AllianceType.Red:
                                            totalPoints += ms.RedAllianceScore.TotalPoints;

                                            if (winningAlliance == AllianceType.Red)
                                            {
                                                wins++;
                                                // threeWinTies adds 2 per win, 1 per match with no
                                                // winner and 0 per loss. It becomes semifinal sort
                                                // order 1 in the six-alliance format.
                                                threeWinTies += 2;
                                            }
                                            else if (winningAlliance == AllianceType.Blue)
                                            {
                                                losses++;
                                            }
                                            else
                                            {
                                                threeWinTies += 1;
                                            }

                                            if (includeSandstormCargoAndHatch)
                                            {
                                                cargo += ms.RedAllianceScore.EndgamePoints;
                                                hatch += ms.RedAllianceScore.AutoTaxiPoints + ms.RedAllianceScore.AutoCargoPoints;
                                                hab += ms.RedAllianceScore.TeleopCargoPoints;
                                                sandstorm += ms.RedAllianceScore.FoulPoints;
                                            }

                                            break;

                                        case AllianceType.Blue:
                                            totalPoints += ms.BlueAllianceScore.TotalPoints;

                                            if (winningAlliance == AllianceType.Blue)
                                            {
                                                wins++;
                                                threeWinTies += 2;
                                            }
                                            else if (winningAlliance == AllianceType.Red)
                                            {
                                                losses++;
                                            }
                                            else
                                            {
                                                threeWinTies += 1;
                                            }

                                            if (includeSandstormCargoAndHatch)
                                            {
                                                cargo += ms.BlueAllianceScore.EndgamePoints;
                                                hatch += ms.BlueAllianceScore.AutoTaxiPoints + ms.BlueAllianceScore.AutoCargoPoints;
                                                hab += ms.BlueAllianceScore.TeleopCargoPoints;
                                                sandstorm += ms.BlueAllianceScore.FoulPoints;
                                            }

                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // A match counted above but lacking score details is removed
                                // again, as in qualification.
                                matchesPlayed--;
                            }
                        }
                    }
                }
            }

            decimal averagePoints = 0m;

            // Each sublevel writes its own columns. Finals store only wins and losses, so finals
            // matches played and points are not saved.
            switch (sublevelParam)
            {
                case PlayoffSublevel.OctoFinal:
                    team.OFMatchesPlayed = matchesPlayed;
                    team.OFPointsScoredTotal = totalPoints;
                    // Averages are truncated to two decimals through integer division, as in
                    // qualification.
                    averagePoints = matchesPlayed > 0 ? decimal.Divide((totalPoints * 100) / matchesPlayed, 100.00m) : Decimal.Zero;
                    team.OFPointsScoredAverageChange = averagePoints > team.OFPointsScoredAverage ? 
                        RankingChangeType.Up : averagePoints < team.OFPointsScoredAverage 
                                        ? RankingChangeType.Down : RankingChangeType.NoChange;
                    team.OFPointsScoredAverage = averagePoints;
                    team.OFWins = wins;
                    team.OFLosses = losses;
                    break;
                case PlayoffSublevel.QuarterFinal:
                    team.QFMatchesPlayed = matchesPlayed;
                    team.QFPointsScoredTotal = totalPoints;
                    averagePoints = matchesPlayed > 0 ? decimal.Divide((totalPoints * 100) / matchesPlayed, 100.00m) : Decimal.Zero;
                    team.QFPointsScoredAverageChange = averagePoints > team.QFPointsScoredAverage ?
                        RankingChangeType.Up : averagePoints < team.QFPointsScoredAverage
                                        ? RankingChangeType.Down : RankingChangeType.NoChange;
                    team.QFPointsScoredAverage = averagePoints;
                    team.QFWins = wins;
                    team.QFLosses = losses;
                    break;
                case PlayoffSublevel.SemiFinal:
                    team.SFMatchesPlayed = matchesPlayed;
                    team.SFPointsScoredTotal = totalPoints;
                    averagePoints = matchesPlayed > 0 ? decimal.Divide((totalPoints * 100) / matchesPlayed, 100.00m) : Decimal.Zero;
                    team.SFPointsScoredAverageChange = averagePoints > team.SFPointsScoredAverage ?
                        RankingChangeType.Up : averagePoints < team.SFPointsScoredAverage
                                        ? RankingChangeType.Down : RankingChangeType.NoChange;
                    team.SFPointsScoredAverage = averagePoints;
                    team.SFWins = wins;
                    team.SFLosses = losses;
                    break;
                case PlayoffSublevel.Final:
                    team.FinalsWins = wins;
                    team.FinalsLosses = losses;
                    break;
            }


            // Round-robin sort orders are stored only for the six-alliance semifinal. For any
            // other sublevel, the component totals are neither collected nor stored.
            if (includeSandstormCargoAndHatch && sublevelParam == PlayoffSublevel.SemiFinal)
            {
                // This division is done in decimal and is not truncated. Example: 3 wins, 1 tie
                // and 1 loss give 7 points over 5 matches, which is 1.4, while 7 over 3 gives
                // 2.333… rather than 2.33.
                decimal s1 = matchesPlayed > 0 ? ((decimal)(threeWinTies * 100) / (decimal)matchesPlayed) / 100.00m : decimal.Zero;

                team.SFSortOrder1 = s1;
                team.SFSortOrder2 = cargo;
                team.SFSortOrder3 = hatch;
                team.SFSortOrder4 = hab;
                team.SFSortOrder5 = sandstorm;
            }

            team.ModifiedOn = DateTime.UtcNow;
            team.ModifiedBy = "GS DataService UpdatePlayoffRankingData";
            // The alliance is saved once with all of this sublevel's fields.
            matchRepository.UpdateAlliance(team);
        }

        /// <summary>
        /// Updates the ranks for teams at a playoff sublevel
        /// (octos, quarters, semis, finals)
        /// </summary>
        /// <param name="sublevelParam"></param>
        private void UpdatePlayoffRanks(PlayoffSublevel sublevelParam)
        {
            DateTime now = DateTime.UtcNow;

            Alliance[] allianceRankings = matchRepository.GetAlliances();
            List<Alliance> alliancesForSort = new List<Alliance>();
            List<Alliance> alliancesToUpdate = new List<Alliance>();

            // Alliances are sorted descending by the sublevel's six sort orders. Any unlisted
            // sublevel uses the finals columns.
            switch (sublevelParam)
            {
                case PlayoffSublevel.OctoFinal:
                    alliancesForSort = allianceRankings
                        .OrderByDescending(x => x.OFSortOrder1)
                        .ThenByDescending(x => x.OFSortOrder2)
                        .ThenByDescending(x => x.OFSortOrder3)
                        .ThenByDescending(x => x.OFSortOrder4)
                        .ThenByDescending(x => x.OFSortOrder5)
                        .ThenByDescending(x => x.OFSortOrder6)
                        .ToList();
                    break;
                case PlayoffSublevel.QuarterFinal:
                    alliancesForSort = allianceRankings
                        .OrderByDescending(x => x.QFSortOrder1)
                        .ThenByDescending(x => x.QFSortOrder2)
                        .ThenByDescending(x => x.QFSortOrder3)
                        .ThenByDescending(x => x.QFSortOrder4)
                        .ThenByDescending(x => x.QFSortOrder5)
                        .ThenByDescending(x => x.QFSortOrder6)
                        .ToList();
                    break;
                case PlayoffSublevel.SemiFinal:
                    alliancesForSort = allianceRankings
                        .OrderByDescending(x => x.SFSortOrder1)
                        .ThenByDescending(x => x.SFSortOrder2)
                        .ThenByDescending(x => x.SFSortOrder3)
                        .ThenByDescending(x => x.SFSortOrder4)
                        .ThenByDescending(x => x.SFSortOrder5)
                        .ThenByDescending(x => x.SFSortOrder6)
                        .ToList();
                    break;
                case PlayoffSublevel.Final:
                default:
                    alliancesForSort = allianceRankings
                        .OrderByDescending(x => x.FinalsSortOrder1)
                        .ThenByDescending(x => x.FinalsSortOrder2)
                        .ThenByDescending(x => x.FinalsSortOrder3)
                        .ThenByDescending(x => x.FinalsSortOrder4)
                        .ThenByDescending(x => x.FinalsSortOrder5)
                        .ThenByDescending(x => x.FinalsSortOrder6)
                        .ToList();
                    break;
            }

            // Tied alliances share a rank, meaning all six sort orders equal those of the previous
            // alliance, and the next distinct alliance skips ahead. Trace with A tied with B and C
            // lower: A gets 0 + 1 = 1, B keeps rank 1 while nextRank becomes 2, and C gets 1 + 2 =
            // 3.
            int currentRank = 0;
            int nextRank = 1;
            Alliance previousAlliance = null;

            foreach (Alliance a in alliancesForSort)
            {
                // db pull has no tracking... sigh
                Alliance allianceInDatabase = allianceRankings.Where(al => al.AllianceNumber == a.AllianceNumber).Single();
                int matchesPlayed = 0;
                int currentRankingNumber = 0;

                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        matchesPlayed = allianceInDatabase.OFMatchesPlayed;
                        currentRankingNumber = allianceInDatabase.OFRanking;

                        if (previousAlliance == null ||
                            previousAlliance.OFSortOrder1 != allianceInDatabase.OFSortOrder1 ||
                            previousAlliance.OFSortOrder2 != allianceInDatabase.OFSortOrder2 ||
                            previousAlliance.OFSortOrder3 != allianceInDatabase.OFSortOrder3 ||
                            previousAlliance.OFSortOrder4 != allianceInDatabase.OFSortOrder4 ||
                            previousAlliance.OFSortOrder5 != allianceInDatabase.OFSortOrder5 ||
                            previousAlliance.OFSortOrder6 != allianceInDatabase.OFSortOrder6)
                        {
                            currentRank += nextRank;
                            nextRank = 1;
                        }
                        else
                        {
                            nextRank++;
                        }

                        break;
                    case PlayoffSublevel.QuarterFinal:
                        matchesPlayed = allianceInDatabase.QFMatchesPlayed;
                        currentRankingNumber = allianceInDatabase.QFRanking;

                        if (previousAlliance == null ||
                            previousAlliance.QFSortOrder1 != allianceInDatabase.QFSortOrder1 ||
                            previousAlliance.QFSortOrder2 != allianceInDatabase.QFSortOrder2 ||
                            previousAlliance.QFSortOrder3 != allianceInDatabase.QFSortOrder3 ||
                            previousAlliance.QFSortOrder4 != allianceInDatabase.QFSortOrder4 ||
                            previousAlliance.QFSortOrder5 != allianceInDatabase.QFSortOrder5 ||
                            previousAlliance.QFSortOrder6 != allianceInDatabase.QFSortOrder6)
                        {
                            currentRank += nextRank;
                            nextRank = 1;
                        }
                        else
                        {
                            nextRank++;
                        }

                        break;
                    case PlayoffSublevel.SemiFinal:
                        matchesPlayed = allianceInDatabase.SFMatchesPlayed;
                        currentRankingNumber = allianceInDatabase.SFRanking;

                        if (previousAlliance == null ||
                            previousAlliance.SFSortOrder1 != allianceInDatabase.SFSortOrder1 ||
                            previousAlliance.SFSortOrder2 != allianceInDatabase.SFSortOrder2 ||
                            previousAlliance.SFSortOrder3 != allianceInDatabase.SFSortOrder3 ||
                            previousAlliance.SFSortOrder4 != allianceInDatabase.SFSortOrder4 ||
                            previousAlliance.SFSortOrder5 != allianceInDatabase.SFSortOrder5 ||
                            previousAlliance.SFSortOrder6 != allianceInDatabase.SFSortOrder6)
                        {
                            currentRank += nextRank;
                            nextRank = 1;
                        }
                        else
                        {
                            nextRank++;
                        }

                        break;
                    case PlayoffSublevel.Final:
                    default:
                        // For finals, matches played is wins plus losses and the stored rank is
                        // taken as 0. currentRank never moves from 0, so no rank is written, the
                        // change stays NoChange and only ModifiedOn changes.
                        matchesPlayed = allianceInDatabase.FinalsWins + allianceInDatabase.FinalsLosses;
                        currentRankingNumber = 0;

                        break;
                }

                RankingChangeType rc = RankingChangeType.NoChange;
                // A new rank number below the stored one counts as Up. The change is shown only
                // after more than one match in the sublevel.
                if (currentRank < currentRankingNumber && matchesPlayed > 1)
                {
                    rc = RankingChangeType.Up;
                }
                else if (currentRank > currentRankingNumber && matchesPlayed > 1)
                {
                    rc = RankingChangeType.Down;
                }

                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        allianceInDatabase.OFRanking = currentRank;
                        allianceInDatabase.OFRankChange = rc;
                        break;
                    case PlayoffSublevel.QuarterFinal:
                        allianceInDatabase.QFRanking = currentRank;
                        allianceInDatabase.QFRankChange = rc;
                        break;
                    case PlayoffSublevel.SemiFinal:
                        allianceInDatabase.SFRanking = currentRank;
                        allianceInDatabase.SFRankChange = rc;
                        break;
                    case PlayoffSublevel.Final:
                        break;
                }

                allianceInDatabase.ModifiedOn = now;
                alliancesToUpdate.Add(allianceInDatabase);
                // The previous alliance is the one the next alliance's sort orders are compared
                // with for ties.
                previousAlliance = allianceInDatabase;
            }            

            // Every alliance is saved, including those with no matches in this sublevel.
            rankingsRepository.UpdateAllianceRankings(alliancesToUpdate.ToArray());
        }

        #endregion

        #region Overtime and Advancement

        /// <summary>
        /// Returns true only when the match is committed by the scorekeeper and has a winner
        /// without forced tie-breaking. A missing match returns false, and its schedule detail is
        /// inserted for that number if it does not exist yet.
        /// </summary>
        private bool checkOTMatchIsDone(Match target, int matchNumber)
        {
            if (target is null)
            {
                // Because of this existence check, repeated recalculations insert each overtime
                // match number only once.
                if (matchRepository.CheckScheduleDetailExists(TournamentLevel.Playoff, matchNumber) == null)
                {
                    matchRepository.InsertOvertimeMatch(matchNumber);
                }

                return false;
            }

            if (target.ScoreKeeperCommitTime != null)
            {
                MatchScore matchScore = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(target.ScoreDetails)
                    .OrderByDescending(sr => sr.Timestamp).First().ScoreDetail;

                // Ties are not forced here. An overtime match that ends level has no winner and
                // returns false, so the next overtime match in the chain is not added.
                AllianceType? winningAlliance = DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(
                    false,
                    matchScore.RedAllianceScore,
                    matchScore.BlueAllianceScore);

                if (winningAlliance is null)
                {
                    // not a playoff win since theres no winner
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the alliance's three teams into the stations of one color in the next sublevel's
        /// series given by advancingTo. When nullify is set, null is written instead. Nothing
        /// happens when the current sublevel is already Final.
        /// </summary>
        private void DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel sublevelParam, int allianceNumber, bool nullify, Tuple<AllianceType, int> advancingTo)
        {
            // if we're at the top already, there's nothing to do.
            if (sublevelParam == PlayoffSublevel.Final) return;

            Guid? teamIdAdvancing1 = null;
            Guid? teamIdAdvancing2 = null;
            Guid? teamIdAdvancing3 = null;
            Guid ralvidorEventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            // Octofinal advances to quarterfinal, quarterfinal to semifinal, and any other
            // sublevel to final.
            PlayoffSublevel sublevelTo = sublevelParam == PlayoffSublevel.OctoFinal ? PlayoffSublevel.QuarterFinal :
                sublevelParam == PlayoffSublevel.QuarterFinal ? PlayoffSublevel.SemiFinal : PlayoffSublevel.Final;

            // The match numbers are those of the target series in the next sublevel, which is
            // where the stations are rewritten.
            List<int> advancingMatchNumbers = RALVIDORStaticValues.WLTGame_PlayoffInfoToMatchNumbers(
                systemRepository.CurrentlyActiveNumberOfAlliances, sublevelTo, advancingTo.Item2);

            if (!nullify)
            {
                // get all the participants from the alliance
                Alliance alliance = matchRepository.GetAlliance(allianceNumber);
                EventParticipant[] participants = matchRepository.GetAllianceParticipants(allianceNumber);

                // The mapping is Round1 to Station1, Captain to Station2 and Round2 to Station3.
                // Each Single() requires exactly one participant of that type on the alliance.
                teamIdAdvancing1 = participants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Round1)
                    .Select(x => x.RALVIDORTeamId).Single();
                teamIdAdvancing2 = participants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Captain)
                    .Select(x => x.RALVIDORTeamId).Single();
                teamIdAdvancing3 = participants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Round2)
                    .Select(x => x.RALVIDORTeamId).Single();
                Guid? originalTeamId = participants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Backup)
                    .Select(x => x.RALVIDORTeamId).SingleOrDefault();

                // When the alliance records a replaced team and has a Backup participant,
                // whichever slot holds the replaced team receives the Backup participant's id. An
                // originalTeamId equal to default(Guid) leaves all three slots unchanged.
                if (alliance.BackupReplacedTeamId != null && originalTeamId != null)
                {
                    if (originalTeamId != default(Guid))
                    {
                        teamIdAdvancing1 = (alliance.BackupReplacedTeamId == teamIdAdvancing1) ? originalTeamId : teamIdAdvancing1;
                        teamIdAdvancing2 = (alliance.BackupReplacedTeamId == teamIdAdvancing2) ? originalTeamId : teamIdAdvancing2;
                        teamIdAdvancing3 = (alliance.BackupReplacedTeamId == teamIdAdvancing3) ? originalTeamId : teamIdAdvancing3;
                    }
                }
            }

            // next, get all the scheduledetails which those participants are assigned to
            ScheduleStation[] ss = matchRepository.GetScheduleStations(advancingMatchNumbers.ToArray());

            // for each station, figure out which station is assigned and update the row.
            foreach (ScheduleStation s in ss)
            {
                // Only stations of the target color change, so the opposing side of each match is
                // left alone. All fetched stations are still saved together.
                if (s.Alliance == advancingTo.Item1)
                {
                    switch (s.Station)
                    {
                        case StationType.Station1:
                            s.RALVIDORTeamId = teamIdAdvancing1;
                            break;
                        case StationType.Station2:
                            s.RALVIDORTeamId = teamIdAdvancing2;
                            break;
                        case StationType.Station3:
                            s.RALVIDORTeamId = teamIdAdvancing3;
                            break;
                    }
                }
            }

            matchRepository.UpdateScheduleStations(ss);
        }

        /// <summary>
        /// The target slot is resolved from the alliance number in the next sublevel, not the
        /// current one, and the call is passed to the full overload.
        /// </summary>
        private void DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel sublevelParam, int allianceNumber, bool nullify)
        {
            // which level to advance to?
            PlayoffSublevel sublevelTo = sublevelParam == PlayoffSublevel.OctoFinal ? PlayoffSublevel.QuarterFinal :
                sublevelParam == PlayoffSublevel.QuarterFinal ? PlayoffSublevel.SemiFinal : PlayoffSublevel.Final;

            // red/blue for alliance act like seed slots (that's why its called seed)
            Tuple<AllianceType, int> seed = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(sublevelTo, allianceNumber);
            DoAdvanceAllianceFromTournamentLevel(sublevelParam, allianceNumber, nullify, seed);
        }
        #endregion
    }
}
