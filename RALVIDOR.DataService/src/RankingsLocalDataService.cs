/*
 * Keeps qualification and playoff rankings and district ranking points for the active event up to
 * date, and moves playoff series winners into the next round's schedule. Qualification ranks come
 * from the repository's sorted team list and are written back with up, down or no-change markers.
 * Playoff ranks are computed from six descending sort keys per alliance, read through a match data
 * service that a factory builds for the primary field on each use. CheckPlayoffAdvancement reads
 * the first match of an alliance's series. When either side has two wins, it fills the next
 * round's schedule stations with the winner's teams and clears start times of matches that no
 * longer need playing; otherwise it clears that slot and stamps start times. The district methods
 * do nothing unless the current tournament type is eligible, and most of them end by recomputing
 * overall district ranks.
 */
using Autofac;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Base;
using RALVIDOR.Contract;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Common.Contract.Models;
using Microsoft.AspNetCore.Http;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Works only against the primary field: FieldType is fixed to Primary, and every match data
    /// service is requested with that type, primaryFieldUri and the current Request.
    /// </summary>
    public class RankingsLocalDataService : EventBaseLocalDataService, IRankingsDataService
    {
        /// <summary>
        /// Built once in the constructor from the settings connection string and reused for every
        /// match data service request.
        /// </summary>
        private Uri primaryFieldUri;
        private IRankingsRepository repository;
        /// <summary>
        /// Invoked again at every use rather than held as a single service, so each call site
        /// passes the Request current at that moment.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequest, IMatchDataService> dataServiceMatch;
        private ISettingsDataService dataServiceSettings;

        public FieldTypes FieldType { get { return FieldTypes.Primary; } }

        /// <summary>
        /// Adapts a factory that takes no HttpRequest by wrapping it in a lambda that discards the
        /// request argument, then chains to the main constructor.
        /// </summary>
        public RankingsLocalDataService(ISystemBaseRepository systemRepositoryParam, IRankingsRepository repositoryParam,
            Func<FieldTypes, Uri, IMatchDataService> dataServiceMatchParam,
            ISettingsDataService dataServuceSettingsParam,
            ILifetimeScope parentScopeParam, ILogger<RankingsLocalDataService> loggerParam)
            : this(systemRepositoryParam, repositoryParam, (t, u, r) => dataServiceMatchParam(t, u), dataServuceSettingsParam, parentScopeParam, loggerParam)
        { }

        public RankingsLocalDataService(ISystemBaseRepository systemRepositoryParam, IRankingsRepository repositoryParam,
            Func<FieldTypes, Uri, HttpRequest, IMatchDataService> dataServiceMatchParam,
            ISettingsDataService dataServuceSettingsParam,
            ILifetimeScope parentScopeParam, ILogger<RankingsLocalDataService> loggerParam)
            : base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            repository = repositoryParam;
            dataServiceMatch = dataServiceMatchParam;
            dataServiceSettings = dataServuceSettingsParam;
            logger.LogInformation("Created RankingsLocalDataService");
            primaryFieldUri = new Uri("http://" + dataServiceSettings.PrimaryFieldConnectionString);
        }

        #region Update Event Rankings


        /// <summary>
        /// Renumbers qualification ranks 1..n in the order the repository returns and marks each
        /// team Up, Down or NoChange against its stored Ranking. All changes are written back in
        /// one batch.
        /// </summary>
        public void UpdateQualificationRanks()
        {
            // One timestamp is taken before the loop so every updated row carries the same
            // ModifiedOn.
            var modifiedOn = DateTime.UtcNow;
            // The list is read twice: comparisons read the stored Ranking from teams, while all
            // writes go to the matching entry in teamsCopy.
            var teams = repository.GetTeamsSortedAndRanked();
            var teamsCopy = repository.GetTeamsSortedAndRanked();
            List<TeamRankingForSort> teamsCopyForDataStore = new List<TeamRankingForSort>();

            // counter is the new 1-based position in the sorted order.
            int counter = 1;
            foreach (var team in teams)
            {
                // Single throws if the second read has no entry, or more than one entry, with this
                // team's id.
                var teamToUpdate = teamsCopy.Where(t => t.RALVIDORTeamId == team.RALVIDORTeamId).Single();

                // Example: a team stored at Ranking 5 that now sorts third (counter 3) with 2
                // matches played is marked Up; a team stored at 2 that now sorts fourth is marked
                // Down.
                if (counter < team.Ranking && team.MatchesPlayed > 1)
                {
                    teamToUpdate.RankChange = RankingChangeType.Up;
                }
                else if (counter > team.Ranking && team.MatchesPlayed > 1)
                {
                    teamToUpdate.RankChange = RankingChangeType.Down;
                }
                else
                {
                    // Also reached when MatchesPlayed is 0 or 1, so no movement is shown until a
                    // team has played at least two matches.
                    teamToUpdate.RankChange = RankingChangeType.NoChange;
                }

                teamToUpdate.Ranking = counter;
                teamToUpdate.ModifiedOn = modifiedOn;
                teamToUpdate.ModifiedBy = "RankingService UpdateQualificationRanks";

                teamsCopyForDataStore.Add(teamToUpdate);

                counter++;
            }

            // With no teams nothing is written.
            if(teamsCopyForDataStore.Any())
            {
                //place them all back in the Teams table
                repository.UpdateTeamRankings(teamsCopyForDataStore.ToArray());
            }
        }

        /// <summary>
        /// Ranks all alliances for one playoff sublevel by that sublevel's six sort keys, records
        /// each alliance's movement, and saves every alliance in one batch.
        /// </summary>
        public void UpdatePlayoffRanks(PlayoffSublevel sublevelParam)
        {
            var modifiedOn = DateTime.UtcNow;

            // Alliances come from the match data service for the primary field, and the save at
            // the end goes through the rankings repository.
            var matchDataService = dataServiceMatch(FieldType, primaryFieldUri, this.Request);
            Alliance[] allAlliances = matchDataService.GetAlliances();
            List<Alliance> alliancesOrdered = new List<Alliance>();
            List<Alliance> alliancesWithUpdatedRankings = new List<Alliance>();
            // Each case sorts on six keys, all descending, so key 1 decides and each later key
            // breaks ties left by the earlier ones.
            switch (sublevelParam)
            {
                case PlayoffSublevel.OctoFinal:
                    alliancesOrdered = allAlliances.OrderByDescending(x => x.OFSortOrder1).ThenByDescending(x => x.OFSortOrder2).ThenByDescending(x => x.OFSortOrder3).ThenByDescending(x => x.OFSortOrder4).ThenByDescending(x => x.OFSortOrder5).ThenByDescending(x => x.OFSortOrder6).ToList();
                    break;
                case PlayoffSublevel.QuarterFinal:
                    alliancesOrdered = allAlliances.OrderByDescending(x => x.QFSortOrder1).ThenByDescending(x => x.QFSortOrder2).ThenByDescending(x => x.QFSortOrder3).ThenByDescending(x => x.QFSortOrder4).ThenByDescending(x => x.QFSortOrder5).ThenByDescending(x => x.QFSortOrder6).ToList();
                    break;
                case PlayoffSublevel.SemiFinal:
                    alliancesOrdered = allAlliances.OrderByDescending(x => x.SFSortOrder1).ThenByDescending(x => x.SFSortOrder2).ThenByDescending(x => x.SFSortOrder3).ThenByDescending(x => x.SFSortOrder4).ThenByDescending(x => x.SFSortOrder5).ThenByDescending(x => x.SFSortOrder6).ToList();
                    break;
                case PlayoffSublevel.Final:
                // The default branch also receives any sublevel value not listed, and sorts it by
                // the finals keys.
                default:
                    alliancesOrdered = allAlliances.OrderByDescending(x => x.FinalsSortOrder1).ThenByDescending(x => x.FinalsSortOrder2).ThenByDescending(x => x.FinalsSortOrder3).ThenByDescending(x => x.FinalsSortOrder4).ThenByDescending(x => x.FinalsSortOrder5).ThenByDescending(x => x.FinalsSortOrder6).ToList();
                    break;
            }

            // This produces competition ranking, where tied alliances share a rank and the next
            // rank skips. Example with sort keys A > B = C > D: A gets 0+1=1; B gets 1+1=2; C ties
            // B, so counter stays 2 and iterator becomes 2; D gets 2+2=4.
            int counter = 0;
            int iterator = 1;
            Alliance previousAlliance = null;
            foreach (var a in alliancesOrdered)
            {
                // The alliance is found again by AllianceNumber; Single throws if two alliances
                // share a number.
                var allianceToUpdate = allAlliances.Where(al => al.AllianceNumber == a.AllianceNumber).Single();

                var matchesPlayedOrTieBreakers = 0;
                var previousRankingToCompare = 0;
                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        matchesPlayedOrTieBreakers = allianceToUpdate.OFMatchesPlayed;
                        // The stored rank is read here, before it is overwritten further down, so
                        // the movement is measured against the previous calculation.
                        previousRankingToCompare = allianceToUpdate.OFRanking;

                        // A new rank starts when there is no previous alliance or any one of the
                        // six keys differs; only an exact match on all six counts as a tie.
                        if (previousAlliance == null || previousAlliance.OFSortOrder1 != allianceToUpdate.OFSortOrder1 || previousAlliance.OFSortOrder2 != allianceToUpdate.OFSortOrder2
                                || previousAlliance.OFSortOrder3 != allianceToUpdate.OFSortOrder3 || previousAlliance.OFSortOrder4 != allianceToUpdate.OFSortOrder4
                                || previousAlliance.OFSortOrder5 != allianceToUpdate.OFSortOrder5 || previousAlliance.OFSortOrder6 != allianceToUpdate.OFSortOrder6)
                        {
                            counter = counter + iterator;
                            iterator = 1;
                        }
                        else
                        {
                            iterator++;
                        }

                        break;
                    case PlayoffSublevel.QuarterFinal:
                        matchesPlayedOrTieBreakers = allianceToUpdate.QFMatchesPlayed;
                        previousRankingToCompare = allianceToUpdate.QFRanking;

                        if (previousAlliance == null || previousAlliance.QFSortOrder1 != allianceToUpdate.QFSortOrder1 || previousAlliance.QFSortOrder2 != allianceToUpdate.QFSortOrder2
                                || previousAlliance.QFSortOrder3 != allianceToUpdate.QFSortOrder3 || previousAlliance.QFSortOrder4 != allianceToUpdate.QFSortOrder4
                                || previousAlliance.QFSortOrder5 != allianceToUpdate.QFSortOrder5 || previousAlliance.QFSortOrder6 != allianceToUpdate.QFSortOrder6)
                        {
                            counter = counter + iterator;
                            iterator = 1;
                        }
                        else
                        {
                            iterator++;
                        }

                        break;
                    case PlayoffSublevel.SemiFinal:
                        matchesPlayedOrTieBreakers = allianceToUpdate.SFMatchesPlayed;
                        previousRankingToCompare = allianceToUpdate.SFRanking;

                        if (previousAlliance == null || previousAlliance.SFSortOrder1 != allianceToUpdate.SFSortOrder1 || previousAlliance.SFSortOrder2 != allianceToUpdate.SFSortOrder2
                                || previousAlliance.SFSortOrder3 != allianceToUpdate.SFSortOrder3 || previousAlliance.SFSortOrder4 != allianceToUpdate.SFSortOrder4
                                || previousAlliance.SFSortOrder5 != allianceToUpdate.SFSortOrder5 || previousAlliance.SFSortOrder6 != allianceToUpdate.SFSortOrder6)
                        {
                            counter = counter + iterator;
                            iterator = 1;
                        }
                        else
                        {
                            iterator++;
                        }

                        break;
                    case PlayoffSublevel.Final:
                    default:
                        // For finals, counter is never advanced and the previous ranking is fixed
                        // at 0, so the comparison below always gives NoChange and no finals
                        // ranking is stored.
                        matchesPlayedOrTieBreakers = allianceToUpdate.FinalsWins + allianceToUpdate.FinalsLosses;
                        previousRankingToCompare = 0;
                        break;
                }

                RankingChangeType rankChange = RankingChangeType.NoChange;
                // As in qualification, movement is reported only once more than one match (or
                // finals result) counts toward the sublevel.
                if (counter < previousRankingToCompare && matchesPlayedOrTieBreakers > 1)
                {
                    rankChange = RankingChangeType.Up;
                }
                else if (counter > previousRankingToCompare && matchesPlayedOrTieBreakers > 1)
                {
                    rankChange = RankingChangeType.Down;
                }

                // Rank and movement are stored only in the fields for the requested sublevel,
                // leaving the other sublevels' rankings untouched.
                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        allianceToUpdate.OFRanking = counter;
                        allianceToUpdate.OFRankChange = rankChange;
                        break;
                    case PlayoffSublevel.QuarterFinal:
                        allianceToUpdate.QFRanking = counter;
                        allianceToUpdate.QFRankChange = rankChange;
                        break;
                    case PlayoffSublevel.SemiFinal:
                        allianceToUpdate.SFRanking = counter;
                        allianceToUpdate.SFRankChange = rankChange;
                        break;
                    case PlayoffSublevel.Final:
                    default:
                        //none
                        break;
                }


                // Finals alliances still get a new ModifiedOn and are included in the save, even
                // though none of their ranking fields change.
                allianceToUpdate.ModifiedOn = modifiedOn;

                alliancesWithUpdatedRankings.Add(allianceToUpdate);

                previousAlliance = allianceToUpdate;
            }

            // Every alliance is sent, including those whose rank did not change.
            repository.UpdateAllianceRankings(alliancesWithUpdatedRankings.ToArray());
        }
        #endregion

        #region Check Advancement

        /// <summary>
        /// Decides what follows a result in the alliance's playoff series and updates the next
        /// round's stations and the match start times to match. It returns true only for finals,
        /// when neither side has two wins and every non-overtime finals match has a committed
        /// result; every other path returns false.
        /// </summary>
        public bool CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumber)
        {
            bool toReturn = false;

            var matchDataService = dataServiceMatch(FieldType, primaryFieldUri, this.Request);

            // Six-alliance events are handled by the separate Einstein routine, and the method
            // then returns false.
            if (systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.SixAlliance)
            {
                //this is an Einstein Invitational event
                CheckPlayoffAdvancement_Einstein();

                return toReturn;
            }
            else if(systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.TwoAlliance)
            {
                return toReturn;
            }

            // Item2 of the result identifies the alliance's series within the sublevel, which is
            // then mapped to that series' match numbers.
            var matchInfo = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(sublevelParam, allianceNumber);
            var possibleMatchNumbers = RALVIDORStaticValues.WLTGame_PlayoffInfoToMatchNumbers(systemRepository.CurrentlyActiveNumberOfAlliances, sublevelParam, matchInfo.Item2);
            // Item1 of this range is the first overtime match number; it is used below to separate
            // regulation finals matches from overtime ones.
            var inclusiveMatchNumbersForOvertime = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(systemRepository.CurrentlyActiveNumberOfAlliances);

            // Only the first match of the series is read to find which alliances play it; an empty
            // list gives match 0.
            int matchNumber = possibleMatchNumbers.Count > 0 ? possibleMatchNumbers.First() : 0;

            // Either alliance number can be null, in which case that side's win count stays 0.
            int? red1 = matchDataService.GetAllianceNumber(matchNumber, AllianceType.Red);
            int? blue = matchDataService.GetAllianceNumber(matchNumber, AllianceType.Blue);
            var redWins = 0;
            var blueWins = 0;
            if (red1 != null)
            {
                var alliance = matchDataService.GetAlliance(red1.Value);
                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        redWins = alliance.OFWins;
                        break;
                    case PlayoffSublevel.QuarterFinal:
                        redWins = alliance.QFWins;
                        break;
                    case PlayoffSublevel.SemiFinal:
                        redWins = alliance.SFWins;
                        break;
                    case PlayoffSublevel.Final:
                    default:
                        redWins = alliance.FinalsWins;
                        break;
                }
            }
            if (blue != null)
            {
                var alliance = matchDataService.GetAlliance(blue.Value);
                switch (sublevelParam)
                {
                    case PlayoffSublevel.OctoFinal:
                        blueWins = alliance.OFWins;
                        break;
                    case PlayoffSublevel.QuarterFinal:
                        blueWins = alliance.QFWins;
                        break;
                    case PlayoffSublevel.SemiFinal:
                        blueWins = alliance.SFWins;
                        break;
                    case PlayoffSublevel.Final:
                    default:
                        blueWins = alliance.FinalsWins;
                        break;
                }
            }

            // Two wins decides the series. If both sides somehow show two or more, red is
            // advanced.
            if (redWins >= 2 || blueWins >= 2)
            {
                if (redWins >= 2)
                {
                    // red1.Value cannot be null here: redWins stays 0 unless red1 had a value.
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, red1.Value, false);
                }
                else
                {
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, blue.Value, false);
                }

                // With the series decided, any remaining match numbers are taken off the schedule
                // by clearing their StartTime.
                foreach (var possibleMatchNumber in possibleMatchNumbers)
                {
                    var playCounts = matchDataService.GetPlayoffMatchPlayCount(possibleMatchNumber);

                    // Matches never played are cleared whenever a schedule detail exists.
                    if (playCounts == 0)
                    {
                        var scheduleDetail = matchDataService.GetPlayoffScheduleDetail(possibleMatchNumber);
                        if(scheduleDetail != null)
                        {
                            scheduleDetail.StartTime = null;
                            scheduleDetail.ModifiedOn = DateTime.UtcNow;
                            scheduleDetail.ModifiedBy = "Match Repo CheckPlayoffAdvancement";

                            matchDataService.UpdateScheduleDetail(scheduleDetail);
                        }
                    }
                    else if (playCounts == 1)
                    {
                        var match = matchDataService.GetMatchByMatchNumber(possibleMatchNumber, TournamentLevel.Playoff);

                        if(match != null && match.ScoreKeeperCommitTime == null)
                        {
                            var scheduleDetail = matchDataService.GetPlayoffScheduleDetail(possibleMatchNumber);

                            scheduleDetail.StartTime = null;
                            scheduleDetail.ModifiedOn = DateTime.UtcNow;
                            scheduleDetail.ModifiedBy = "Match Repo CheckPlayoffAdvancement";

                            matchDataService.UpdateScheduleDetail(scheduleDetail);
                        }
                    }
                }
            }
            else
            {
                // Series still open: the winner's slot in the next round is reset.
                if (red1 != null)
                {
                    // Passing nullify true leaves all three team ids null, so the next round's
                    // stations for this slot are cleared.
                    DoAdvanceAllianceFromTournamentLevel(sublevelParam, red1.Value, true);
                }

                // Only details that currently have no start time are candidates. Those belonging
                // to this series get the current time, and the whole returned set is then saved.
                var scheduleDetails = matchDataService.GetPlayoffScheduleDetailWhereStartTimeIsNull();

                if (scheduleDetails != null)
                {
                    foreach (var possibleMatch in possibleMatchNumbers)
                    {
                        var scheduleDetail = scheduleDetails.SingleOrDefault(x => x.MatchNumber == possibleMatch);

                        if (scheduleDetail != null)
                        {
                            scheduleDetail.StartTime = DateTime.UtcNow;
                            scheduleDetail.ModifiedOn = DateTime.UtcNow;
                            scheduleDetail.ModifiedBy = "Match Repo CheckPlayoffAdvancement";
                        }
                    }

                    matchDataService.UpdateScheduleDetails(scheduleDetails);
                }

                // For finals, the method reports true when the last play of every regulation match
                // is committed without either side reaching two wins.
                if (sublevelParam == PlayoffSublevel.Final)
                {
                    var matchesPossible = matchDataService.GetMatchesInRange(TournamentLevel.Playoff, possibleMatchNumbers.First(), possibleMatchNumbers.Last());

                    // Overtime matches, numbered from the range start onward, are excluded from
                    // the check.
                    var relevantMatchNumbers = possibleMatchNumbers.Where(x => x < inclusiveMatchNumbersForOvertime.Item1);

                    foreach (var mn in relevantMatchNumbers.ToList())
                    {
                        // Of several plays of the same match, only the highest PlayNumber is
                        // checked for a commit time.
                        var checkForMatchResultCommitted = matchesPossible.Where(x => x.ScheduleDetail.MatchNumber == mn).OrderByDescending(x => x.PlayNumber).FirstOrDefault();

                        if (checkForMatchResultCommitted == null || checkForMatchResultCommitted.ScoreKeeperCommitTime == null)
                        {
                            return toReturn;
                        }
                    }

                    toReturn = true;

                    return toReturn;
                }
            }

            // Non-finals series, and decided series, end here with false.
            return toReturn;
        }


        /// <summary>
        /// DO NOT USE FOR NON EINSTEIN EVENTS !!!!!
        /// </summary>
        private void CheckPlayoffAdvancement_Einstein()
        {
            // Fills both finals slots once semifinals are done. The SFRanking 1 alliance goes to
            // red and the SFRanking 2 alliance goes to blue, both in finals series 1. Until then,
            // both slots are cleared.
            Alliance winnerTicket = null;
            Alliance loserTicket = null;

            // Both finals positions point at series 1, with red for the winner's ticket and blue
            // for the runner-up's.
            var finalsMatchNumber1 = 1;
            var finalsMatchNumber2 = 1;
            var possibleMatchNumbersFinals1 = new Tuple<AllianceType, int>(AllianceType.Red, finalsMatchNumber1);
            var possibleMatchNumbersFinals2 = new Tuple<AllianceType, int>(AllianceType.Blue, finalsMatchNumber2);

            Alliance[] allAlliances = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAlliances();
            foreach (Alliance x in allAlliances)
            {
                // If any alliance has not played exactly 5 semifinal matches, both finals slots
                // are cleared and nothing else is done. The value 1 is passed as the alliance
                // number, but with nullify true no alliance is read.
                if(x.SFMatchesPlayed != 5)
                {
                    //not all semifinal matches have been played - don't update FINALS qualification
                    DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, finalsMatchNumber1, true, possibleMatchNumbersFinals1);
                    DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, finalsMatchNumber2, true, possibleMatchNumbersFinals2);

                    return;
                }
            }

            //all semifinal matches have been played
            var countOf1 = allAlliances.Count(x => x.SFRanking == 1);
            var countOf2 = allAlliances.Count(x => x.SFRanking == 2);

            // Outcomes: exactly one first-place alliance gives the winner, plus a runner-up if
            // exactly one alliance is second. Two first-place alliances with no second place are
            // split at random. Two first-place alliances with a second place throw an exception.
            // More than two first-place alliances leave the slots alone. No first-place alliance
            // leaves both tickets null, so nothing is advanced.
            if (countOf1 == 1)
            {
                winnerTicket = allAlliances.Single(x => x.SFRanking == 1);

                if (countOf2 == 1)
                {
                    loserTicket = allAlliances.Single(x => x.SFRanking == 2);
                }
            }
            else if (countOf1 == 2)
            {
                //tiebreaker - randomly choose?  Hopefully never have to get to this point...
                if (countOf2 == 0)
                {
                    var tiedAlliances = allAlliances.Where(x => x.SFRanking == 1).ToArray();

                    var rnd = new Random();
                    // Random.Next(1, 3) returns 1 or 2, because the upper bound is exclusive.
                    var result = rnd.Next(1, 3);

                    if (result == 1)
                    {
                        //the first alliance obviously won the tiebreaker
                        winnerTicket = tiedAlliances[0];
                        loserTicket = tiedAlliances[1];
                    }
                    else
                    {
                        winnerTicket = tiedAlliances[1];
                        loserTicket = tiedAlliances[0];
                    }
                }
                else
                {
                    throw new Exception("Ranking Not Possible!");
                }
            }
            else if (countOf1 > 2)
            {
                //still playing semifinals... don't do anything to the finalist positions
                return;
            }

            // The runner-up is written before the winner. Each call updates only the stations of
            // its own color.
            if (loserTicket != null)
            {
                DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, loserTicket.AllianceNumber, false, possibleMatchNumbersFinals2);
            }

            if (winnerTicket != null)
            {
                DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel.SemiFinal, winnerTicket.AllianceNumber, false, possibleMatchNumbersFinals1);
            }

            return;
        }

        /// <summary>
        /// Writes the three team ids of an alliance, or nulls when nullify is true, into the
        /// stations of one color across the matches of the given series in the next sublevel.
        /// advancingTo gives that color (Item1) and series (Item2).
        /// </summary>
        private void DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel sublevelParam, int allianceNumber, bool nullify, Tuple<AllianceType, int> advancingTo)
        {
            //determine the parent sublevel
            if (sublevelParam == PlayoffSublevel.Final)
            {
                // There is no round after finals, so nothing is written.
                return;
            }

            Guid? red1TeamId = null;
            Guid? red2TeamId = null;
            Guid? red3TeamId = null;

            var postEventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            // Next round mapping: OctoFinal goes to QuarterFinal, QuarterFinal to SemiFinal, and
            // SemiFinal to Final.
            PlayoffSublevel parentSublevel = sublevelParam == PlayoffSublevel.OctoFinal ? PlayoffSublevel.QuarterFinal : PlayoffSublevel.SemiFinal;
            if (sublevelParam == PlayoffSublevel.SemiFinal)
            {
                parentSublevel = PlayoffSublevel.Final;
            }

            // The series number from advancingTo is translated into the match numbers of the next
            // round for the current alliance count.
            var matchNumbersToUse = RALVIDORStaticValues.WLTGame_PlayoffInfoToMatchNumbers(systemRepository.CurrentlyActiveNumberOfAlliances, parentSublevel, advancingTo.Item2);

            // Team ids are filled only when advancing. When nullifying they stay null and clear
            // the stations.
            if (nullify == false)
            {
                var alliance = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAlliance(allianceNumber);
                var allianceParticipants = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllianceParticipants(allianceNumber);

                // Station 1 gets the Round1 pick, station 2 the captain, and station 3 the Round2
                // pick. Each role must appear exactly once or Single throws.
                red1TeamId = allianceParticipants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Round1).Select(x => x.RALVIDORTeamId).Single();
                red2TeamId = allianceParticipants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Captain).Select(x => x.RALVIDORTeamId).Single();
                red3TeamId = allianceParticipants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Round2).Select(x => x.RALVIDORTeamId).Single();

                Guid? red4TeamId = allianceParticipants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Round3).Select(x => x.RALVIDORTeamId).SingleOrDefault();
                Guid? substitute = allianceParticipants.Where(x => x.AllianceParticipantType == AllianceParticipantType.Backup).Select(x => x.RALVIDORTeamId).SingleOrDefault();

                // When the alliance records a replaced team and has a non-empty backup, that
                // backup takes the station of whichever of the three ids matches the replaced
                // team.
                if (alliance.BackupReplacedTeamId != null && substitute != null && substitute.Value != Guid.Empty)
                {
                    red1TeamId = alliance.BackupReplacedTeamId.Value == red1TeamId ? substitute.Value : red1TeamId;
                    red2TeamId = alliance.BackupReplacedTeamId.Value == red2TeamId ? substitute.Value : red2TeamId;
                    red3TeamId = alliance.BackupReplacedTeamId.Value == red3TeamId ? substitute.Value : red3TeamId;
                }
            }

            // All stations of the next-round matches are loaded. Stations of the other color are
            // saved back unchanged.
            ScheduleStation[] allScheduleStations = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetScheduleStations(matchNumbersToUse.ToArray());
            foreach (ScheduleStation x in allScheduleStations)
            {
                // Stations 1 to 3 are handled; any other station value is left as it is.
                if (x.Alliance == advancingTo.Item1)
                {
                    switch (x.Station)
                    {
                        case StationType.Station1:
                            x.RALVIDORTeamId = red1TeamId;
                            break;
                        case StationType.Station2:
                            x.RALVIDORTeamId = red2TeamId;
                            break;
                        case StationType.Station3:
                            x.RALVIDORTeamId = red3TeamId;
                            break;
                    }
                }
            }

            dataServiceMatch(FieldType, primaryFieldUri, this.Request).UpdateScheduleStations(allScheduleStations);
        }

        /// <summary>
        /// Convenience overload that works out which color and series the alliance moves to in the
        /// next sublevel, then delegates to the full overload.
        /// </summary>
        private void DoAdvanceAllianceFromTournamentLevel(PlayoffSublevel sublevelParam, int allianceNumber, bool nullify)
        {
            //determine the parent sublevel
            PlayoffSublevel parentSublevel = sublevelParam == PlayoffSublevel.OctoFinal ? PlayoffSublevel.QuarterFinal : PlayoffSublevel.SemiFinal;
            // Final maps to itself here only to get a position; the full overload returns at once
            // for Final.
            if (sublevelParam == PlayoffSublevel.SemiFinal || sublevelParam == PlayoffSublevel.Final)
            {
                parentSublevel = PlayoffSublevel.Final;
            }

            var advancingToPositions = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(parentSublevel, allianceNumber);

            DoAdvanceAllianceFromTournamentLevel(sublevelParam, allianceNumber, nullify, advancingToPositions);
        }

        #endregion

        #region DATA METHODS
        /// <summary>
        /// Passes straight through to the repository.
        /// </summary>
        public Guid[] GetRALVIDORTeamIdsWithRankingRecord()
        {
            return repository.GetRALVIDORTeamIdsWithRankingRecord();
        }

        /// <summary>
        /// Copies the repository's sorted and ranked teams into a new list of TeamRanking, keeping
        /// their order.
        /// </summary>
        public List<TeamRanking> GetTeamRankings()
        {
            List<TeamRanking> toReturn = new List<TeamRanking>();

            foreach (var r in repository.GetTeamsSortedAndRanked())
            {
                toReturn.Add(r);
            }

            return toReturn;
        }

        public Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking(Guid teamIdParam)
        {
            return repository.GetEventParticipantAndTeamRanking(teamIdParam);
        }

        public void UpdateEventParticipantAndTeamRanking(Tuple<EventParticipant, TeamRanking> tupleParam)
        {
            repository.UpdateEventParticipantAndTeamRanking(tupleParam);
        }
        #endregion

        #region rundowns
        public void UpdateAllianceRankings(Alliance[] allianceRankingsParam)
        {
            repository.UpdateAllianceRankings(allianceRankingsParam);
        }

        /// <summary>
        /// After a qualification or playoff match, updates district points for the teams involved,
        /// then their top match scores, then overall district ranks. Other tournament levels and
        /// ineligible events change nothing.
        /// </summary>
        public void UpdateMatchPlayDistrictRankings(TournamentLevel tournamentLevel, int matchNumber, Guid scheduleDetailParam)
        {
            //only for district maintained events
            if (isDistrictRankingEligibleEvent)
            {
                if (tournamentLevel == TournamentLevel.Qualification || tournamentLevel == TournamentLevel.Playoff)
                {
                    var list = new List<Guid>();

                    if (tournamentLevel == TournamentLevel.Qualification)
                    {
                        // Only team ids actually assigned to stations of this match are kept,
                        // skipping empty stations.
                        list = repository.GetScheduleStationRALVIDORTeamIds(scheduleDetailParam).Where(x => x.HasValue).Select(x => x.Value).ToList();

                        // Qualification points depend on rank among all teams, so every team's
                        // points are recomputed, not only those in this match.
                        UpdateQualificationDistrictRankingData();
                    }
                    else if (tournamentLevel == TournamentLevel.Playoff)
                    {
                        // Playoff teams are collected from both alliances of the match; a side
                        // with no alliance contributes no teams.
                        var blueAlliance = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllianceNumber(matchNumber, AllianceType.Blue);

                        if(blueAlliance != null)
                        {
                            list.AddRange(dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllianceParticipants(blueAlliance.Value).Select(x => x.RALVIDORTeamId));
                        }

                        var redAlliance = dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllianceNumber(matchNumber, AllianceType.Red);

                        if (redAlliance != null)
                        {
                            list.AddRange(dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllianceParticipants(redAlliance.Value).Select(x => x.RALVIDORTeamId));
                        }

                        foreach (var ralvidorTeamId in list)
                        {
                            UpdatePlayoffDistrictRankingData(ralvidorTeamId);
                        }
                    }

                    // Runs for the teams of the match at either level, using the list filled
                    // above.
                    foreach (var ralvidorTeamId in list)
                    {
                        UpdateDistrictHighMatchScores(ralvidorTeamId);
                    }

                    // Recomputed after the point updates, so ranks reflect the new totals.
                    UpdateDistrictRanks();
                }
            }
        }

        /// <summary>
        /// Recomputes alliance-selection points for every team from the current alliances and event
        /// participants, saves only changed values, and then always recomputes district ranks.
        /// </summary>
        public void UpdateAllianceSelectionDistrictRankings()
        {
            //only for district maintained events
            if (isDistrictRankingEligibleEvent)
            {
                // The calculator returns (team id, points) pairs; an empty result means nothing
                // changed.
                var translation = DistrictRankingsPointsCalculator.UpdateAllianceSelectionDistrictRankings(dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAlliances(),
                            systemRepository.CurrentlyActiveTournamentType, systemRepository.CurrentlyActiveNumberOfAlliances,
                            dataServiceMatch(FieldType, primaryFieldUri, this.Request).GetAllTeamsFromEventAsParticipantType(false, true), repository.GetEventDistrictRankings());

                //if changed
                if(translation.Any())
                {
                    repository.UpdateDistrictRankingEventElement(DistrictRankingElementTypes.AlliancePoints, translation);
                }

                UpdateDistrictRanks();
            }
        }

        /// <summary>
        /// Recalculates one team's award points. The points and ranks are saved only when the team
        /// has no district record yet or its points have changed.
        /// </summary>
        public void UpdateAwardAssignmentDistrictRankings(Guid RALVIDORTeamId)
        {
            //only for district maintained events
            if (isDistrictRankingEligibleEvent)
            {
                // SingleOrDefault throws if the team has more than one district record for the
                // event.
                var drEvent = repository.GetEventDistrictRankings(RALVIDORTeamId).SingleOrDefault();
                var awards = repository.GetAwardsAssignmentsForDistrictRanking(RALVIDORTeamId);

                var nextAwardPoints = DistrictRankingsPointsCalculator.AwardsPoints(systemRepository.CurrentlyActiveTournamentType, awards);

                // A missing record is treated as a change, so the points are still written for
                // that team.
                if (drEvent == null || nextAwardPoints != drEvent.EventAwardPoints)
                {
                    repository.UpdateDistrictRankingEventElement(DistrictRankingElementTypes.AwardPoints, new List<Tuple<Guid, int>>() { new Tuple<Guid, int>(RALVIDORTeamId, nextAwardPoints) });

                    UpdateDistrictRanks();
                }
            }
        }

        /// <summary>
        /// Rebuilds every district element for all event teams: qualification points first, then
        /// alliance selection, then playoff points, high scores and awards per team, and finally
        /// ranks.
        /// </summary>
        public void RecalculateAllDistrictRankingsAndData()
        {
            //only for district maintained events
            if (isDistrictRankingEligibleEvent)
            {
                UpdateQualificationDistrictRankingData();
                // This call and the award updates already recompute ranks internally; the final
                // call below makes sure ranks reflect every element.
                UpdateAllianceSelectionDistrictRankings();

                // Participants here come from the rankings repository, while alliance selection
                // reads them through the match data service.
                foreach (var participant in repository.GetAllTeamsFromEventAsParticipantType(false, false))
                {
                    UpdatePlayoffDistrictRankingData(participant.RALVIDORTeamId);
                    UpdateDistrictHighMatchScores(participant.RALVIDORTeamId);
                    UpdateAwardAssignmentDistrictRankings(participant.RALVIDORTeamId);
                }

                UpdateDistrictRanks();
            }
        }


        #region private rankings
        /// <summary>
        /// Computes qualification points for every ranked team from its Ranking and the total team
        /// count, and saves changed values in one batch.
        /// </summary>
        private void UpdateQualificationDistrictRankingData()
        {
            List<Tuple<Guid, int>> translation = new List<Tuple<Guid, int>>();

            var events = repository.GetEventDistrictRankings();
            var teamsSortedAndRanked = GetTeamRankings();
            var tournayType = systemRepository.CurrentlyActiveTournamentType;

            foreach (var tr in teamsSortedAndRanked)
            {
                // A team without a district record is also added, so its points are written even
                // though no previous value exists.
                var drEvent = events.SingleOrDefault(x => x.RALVIDORTeamId == tr.RALVIDORTeamId);

                // Example: with 40 ranked teams, a team at Ranking 3 gets whatever the calculator
                // returns for rank 3 of 40 under the current tournament type.
                var qualRankPoints = DistrictRankingsPointsCalculator.QualPerformancePoints(tournayType, tr.Ranking, teamsSortedAndRanked.Count);

                //changed?
                if (drEvent == null || qualRankPoints != drEvent.EventQualPoints)
                {
                    //must save scoring elements as a pair so property transfers are simpler
                    translation.Add(new Tuple<Guid, int>(tr.RALVIDORTeamId, qualRankPoints));
                }
            }

            //if changes:
            if (translation.Any())
            {
                repository.UpdateDistrictRankingEventElement(DistrictRankingElementTypes.QualPoints, translation);
            }
        }

        /// <summary>
        /// Recomputes playoff points for one team from its alliance matches and saves them only if
        /// they changed. A team with no district record is skipped, unlike in the qualification
        /// update.
        /// </summary>
        private void UpdatePlayoffDistrictRankingData(Guid RALVIDORTeamId)
        {
            var drEvent = repository.GetEventDistrictRankings(RALVIDORTeamId).SingleOrDefault();

            if(drEvent != null)
            {
                var playoffRankPoints = DistrictRankingsPointsCalculator.PlayoffAdvancementPoints(systemRepository.CurrentlyActiveTournamentType, repository.GetAllianceMatchesScheduledAndPlayed(RALVIDORTeamId));

                //changed?
                if (playoffRankPoints != drEvent.EventPlayoffPoints)
                {
                    repository.UpdateDistrictRankingEventElement(DistrictRankingElementTypes.PlayoffPoints, new List<Tuple<Guid, int>>() { new Tuple<Guid, int>(RALVIDORTeamId, playoffRankPoints) });
                }
            }
        }

        /// <summary>
        /// Finds the team's three highest match scores and saves them when any of the three differs
        /// from the stored values. A team with no district record is skipped.
        /// </summary>
        private void UpdateDistrictHighMatchScores(Guid RALVIDORTeamId)
        {
            var drEvent = repository.GetEventDistrictRankings(RALVIDORTeamId).SingleOrDefault();

            if (drEvent != null)
            {
                int ms1, ms2, ms3;
                // The calculator returns the three scores through out parameters in ms1 to ms3.
                DistrictRankingsPointsCalculator.MatchHighScores(out ms1, out ms2, out ms3, repository.GetTeamMatchesScheduledAndPlayed(RALVIDORTeamId, true, true));

                //changed?
                if ((drEvent.TeamMatchHighScore1 != ms1) || (drEvent.TeamMatchHighScore2 != ms2) || (drEvent.TeamMatchHighScore3 != ms3))
                {
                    repository.UpdateDistrictRankingHighMatchScores(RALVIDORTeamId, ms1, ms2, ms3);
                }
            }
        }

        /// <summary>
        /// Lets the calculator rank all teams' district records and returns only the entries whose
        /// total points or rank changed, which are then saved.
        /// </summary>
        private void UpdateDistrictRanks()
        {
            var translation = DistrictRankingsPointsCalculator.UpdateDistrictRanks(repository.GetEventDistrictRankings());

            if (translation.Any())
            {
                repository.UpdateDistrictRankingTotalPointsRank(translation);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Evaluated on every access from the current tournament type, so a change of event type
        /// takes effect without rebuilding the service.
        /// </summary>
        bool isDistrictRankingEligibleEvent { get { return DistrictRankingsPointsCalculator.isDistrictRankingEligibleEvent(systemRepository.CurrentlyActiveTournamentType); } }
    }
}
