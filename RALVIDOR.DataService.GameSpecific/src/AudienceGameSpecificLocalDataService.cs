/*
 * Builds the audience-display data for one match: a per-alliance score breakdown with station
 * cards, and the avatar image for each team in the match. GetGameSpecific checks the system
 * repository for an active event. It then loads the match and the event high score from the
 * audience repository, deserializes the newest score record, and fills one red and one blue entry.
 * GetAvatars takes the team list from the audience repository's base data and looks up each team's
 * stored avatar through the system repository. The two methods share only the injected
 * repositories and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel;
using Microsoft.AspNetCore.Http;

namespace RALVIDOR.DataService.GameSpecific
{
    /// <summary>
    /// Serves audience-display queries from the repositories handed to the constructor. It holds no
    /// per-call state, so one instance can answer repeated requests.
    /// </summary>
    public class AudienceGameSpecificLocalDataService : IAudienceGameSpecificDataService
    {
        private IAudienceRepository audienceRepository;

        private ISystemBaseRepository systemRepository;

        private Microsoft.Extensions.Logging.ILogger logger;

        public AudienceGameSpecificLocalDataService(IAudienceRepository repositoryParam, ISystemBaseRepository systemRepositoryParam, ILogger<AudienceGameSpecificLocalDataService> loggerParam)
        {
            this.audienceRepository = repositoryParam;
            this.systemRepository = systemRepositoryParam;
            this.logger = loggerParam;
        }

        /// <summary>
        /// Returns null when there is no active event or no match at the resolved level and number.
        /// Otherwise it returns a two-element list with red first and blue second.
        /// </summary>
        public List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            List<AudienceGameSpecific> retval = null;

            AudienceGameSpecific red = new AudienceGameSpecific()
            {
                Alliance = AllianceType.Red
            };

            AudienceGameSpecific blue = new AudienceGameSpecific()
            {
                Alliance = AllianceType.Blue
            };

            // A default event id means no event is active, and the caller gets null rather than an
            // empty list.
            if (systemRepository.CurrentlyActiveRALVIDOREventId == default)
            {
                return retval;
            }

            // When the match number equals the test match number for this field type, the lookup
            // always uses the test level (None), whatever level was passed in. A null field type is
            // treated as Primary for this check.
            TournamentLevel tournamentLevel = matchNumberParam == RALVIDORStaticValues.GetTestMatchNumber(fieldTypeParam ?? FieldTypes.Primary) ? TournamentLevel.None : tourneyLevelParam;

            // The event high score is fetched up front so both alliances' totals can be compared
            // against the same value below.
            int highScoreOfEvent = this.audienceRepository.GetEventHighScore(matchNumberParam);

            DataModel.TablesV1.Match match = this.audienceRepository.GetMatch(tournamentLevel, matchNumberParam);
            if (match != null)
            {
                List<DataModel.TablesV1.MatchStationStatus> statuses = match.StationStatuses.ToList();
                
                    // Every match that is found has its ScoreDetails deserialized into score
                    // records, and the record with the latest Timestamp is used. First throws
                    // InvalidOperationException if the array is empty, even when teleop has not
                    // ended and the scores would be discarded.
                    MatchScore resultScore = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(match.ScoreDetails).OrderByDescending(sr => sr.Timestamp).First().ScoreDetail;

                    // Scores and cards are exposed only once a teleop end time is recorded. Before
                    // that, every field is cleared in the else branch.
                    if (match.TeleopEndTime != null)
                    {
                        // Populate cards
                        red.Station1Card = statuses.Where(x => (x.Station == StationType.Station1)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.Card).SingleOrDefault();
                        // SingleOrDefault yields the default card value when no status exists for
                        // that station and alliance, and throws if there is more than one.
                        red.Station2Card = statuses.Where(x => (x.Station == StationType.Station2)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.Card).SingleOrDefault();
                        red.Station3Card = statuses.Where(x => (x.Station == StationType.Station3)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.Card).SingleOrDefault();
                        // The effective card is read separately from the assigned card, using the
                        // same one-status-per-station-and-alliance rule.
                        red.Station1CardEffective = statuses.Where(x => (x.Station == StationType.Station1)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.CardEffective).SingleOrDefault();
                        red.Station2CardEffective = statuses.Where(x => (x.Station == StationType.Station2)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.CardEffective).SingleOrDefault();
                        red.Station3CardEffective = statuses.Where(x => (x.Station == StationType.Station3)).Where(x => x.Alliance == AllianceType.Red).Select(x => x.CardEffective).SingleOrDefault();
                        red.CargoBonusRankingPointAchieved = resultScore.RedAllianceScore.CargoBonusRankingPointAchieved;
                        red.HangarBonusRankingPointAchieved = resultScore.RedAllianceScore.HangarBonusRankingPointAchieved;
                        red.AutoTaxiPoints = resultScore.RedAllianceScore.AutoTaxiPoints;
                        red.AutoCargoPoints = resultScore.RedAllianceScore.AutoCargoPoints;
                        red.TeleopCargoPoints = resultScore.RedAllianceScore.TeleopCargoPoints;
                        red.EndgamePoints = resultScore.RedAllianceScore.EndgamePoints;
                        red.PenaltyPoints = resultScore.RedAllianceScore.FoulPoints;
                        red.TotalPoints = resultScore.RedAllianceScore.TotalPoints;
                        // High score is only flagged for the Playoff or Qualification level as
                        // passed in. It requires beating the stored high score strictly and at
                        // least tying the opponent. Example: high 80, red 85, blue 70 gives true;
                        // high 85, red 85 gives false.
                        red.HighScore = (tourneyLevelParam == TournamentLevel.Playoff || tourneyLevelParam == TournamentLevel.Qualification) && resultScore.RedAllianceScore.TotalPoints > highScoreOfEvent && resultScore.RedAllianceScore.TotalPoints >= resultScore.BlueAllianceScore.TotalPoints;
                        // A win needs a strictly higher total, so a tie leaves both alliances with
                        // Won false until the playoff tiebreak below.
                        red.Won = resultScore.RedAllianceScore.TotalPoints > resultScore.BlueAllianceScore.TotalPoints;

                        // Populate cards
                        blue.Station1Card = statuses.Where(x => (x.Station == StationType.Station1)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.Card).SingleOrDefault();
                        blue.Station2Card = statuses.Where(x => (x.Station == StationType.Station2)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.Card).SingleOrDefault();
                        blue.Station3Card = statuses.Where(x => (x.Station == StationType.Station3)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.Card).SingleOrDefault();
                        blue.Station1CardEffective = statuses.Where(x => (x.Station == StationType.Station1)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.CardEffective).SingleOrDefault();
                        blue.Station2CardEffective = statuses.Where(x => (x.Station == StationType.Station2)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.CardEffective).SingleOrDefault();
                        blue.Station3CardEffective = statuses.Where(x => (x.Station == StationType.Station3)).Where(x => x.Alliance == AllianceType.Blue).Select(x => x.CardEffective).SingleOrDefault();
                        blue.CargoBonusRankingPointAchieved = resultScore.BlueAllianceScore.CargoBonusRankingPointAchieved;
                        blue.HangarBonusRankingPointAchieved = resultScore.BlueAllianceScore.HangarBonusRankingPointAchieved;
                        blue.AutoTaxiPoints = resultScore.BlueAllianceScore.AutoTaxiPoints;
                        blue.AutoCargoPoints = resultScore.BlueAllianceScore.AutoCargoPoints;
                        blue.TeleopCargoPoints = resultScore.BlueAllianceScore.TeleopCargoPoints;
                        blue.EndgamePoints = resultScore.BlueAllianceScore.EndgamePoints;
                        blue.PenaltyPoints = resultScore.BlueAllianceScore.FoulPoints;
                        blue.TotalPoints = resultScore.BlueAllianceScore.TotalPoints;
                        // Because of the >= comparison, a tie above the event high score flags
                        // HighScore on both alliances. For example, with a high of 80 and red and
                        // blue both at 90, each is true.
                        blue.HighScore = (tourneyLevelParam == TournamentLevel.Playoff || tourneyLevelParam == TournamentLevel.Qualification) && resultScore.BlueAllianceScore.TotalPoints > highScoreOfEvent && resultScore.BlueAllianceScore.TotalPoints >= resultScore.RedAllianceScore.TotalPoints;
                        blue.Won = resultScore.BlueAllianceScore.TotalPoints > resultScore.RedAllianceScore.TotalPoints;

                        //additional tie breaker if there is no winner
                        if (tournamentLevel == TournamentLevel.Playoff && red.Won == false && blue.Won == false)
                        {
                            bool isOvertime = false;

                            // Matches from the first final match up to, but not including,
                            // the first overtime-range match use the overtime tiebreak rules; the
                            // final start is inclusive and the overtime start is exclusive.
                            Tuple<int, int> exhibitionMatches = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(systemRepository.CurrentlyActiveNumberOfAlliances, PlayoffSublevel.Final);
                            // Both ranges depend on the currently active alliance count, so the
                            // boundary between normal and overtime tiebreak rules moves with the
                            // bracket size.
                            Tuple<int, int> overTimeMatches = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(systemRepository.CurrentlyActiveNumberOfAlliances);
                            if (matchNumberParam >= exhibitionMatches.Item1 && matchNumberParam < overTimeMatches.Item1)
                            {
                                isOvertime = true;
                            }

                            // A null winner, or any value other than Red or Blue, leaves both Won
                            // flags false, so the tie stands on the display.
                            AllianceType? winner = DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(isOvertime, resultScore.RedAllianceScore, resultScore.BlueAllianceScore);

                            if (winner == AllianceType.Red)
                            {
                                red.Won = true;
                            }
                            else if (winner == AllianceType.Blue)
                            {
                                blue.Won = true;
                            }
                        }
                    }
                    else
                    {
                        // Nulling every score and card field makes the display show an unscored
                        // match. The returned list still holds both alliances, and Won is set to
                        // false rather than null.
                        red.Station1Card = null;
                        red.Station2Card = null;
                        red.Station3Card = null;
                        red.Station1CardEffective = null;
                        red.Station2CardEffective = null;
                        red.Station3CardEffective = null;
                        red.CargoBonusRankingPointAchieved = null;
                        red.HangarBonusRankingPointAchieved = null;
                        red.AutoTaxiPoints = null;
                        red.AutoCargoPoints = null;
                        red.TeleopCargoPoints = null;
                        red.EndgamePoints = null;
                        red.PenaltyPoints = null;
                        red.TotalPoints = null;
                        red.HighScore = null;
                        red.Won = false;
                        blue.Station1Card = null;
                        blue.Station2Card = null;
                        blue.Station3Card = null;
                        blue.Station1CardEffective = null;
                        blue.Station2CardEffective = null;
                        blue.Station3CardEffective = null;
                        blue.CargoBonusRankingPointAchieved = null;
                        blue.HangarBonusRankingPointAchieved = null;
                        blue.AutoTaxiPoints = null;
                        blue.AutoCargoPoints = null;
                        blue.TeleopCargoPoints = null;
                        blue.EndgamePoints = null;
                        blue.PenaltyPoints = null;
                        blue.TotalPoints = null;
                        blue.HighScore = null;
                        blue.Won = false;
                    }

                    // The list is only created when a match was found, so a missing match returns
                    // null rather than an empty list.
                    retval = new List<AudienceGameSpecific>();
                    retval.Add(red);
                    retval.Add(blue);
                
            }

            return retval;
        }

        /// <summary>
        /// Never returns null. If the base data lists no teams, the result is an empty list.
        /// </summary>
        public List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            List<AudienceTeamAvatars> retval = new List<AudienceTeamAvatars>();

            AudienceBaseData baseData = this.audienceRepository.GetBase(fieldTypeParam, tourneyLevelParam, matchNumberParam);
            // Regular teams take precedence. The playoff team list is read only when RegularTeams
            // is null, and if both are null no entries are added.
            if (baseData.RegularTeams != null)
            {
                foreach (var team in baseData.RegularTeams)
                {
                    retval.Add(new AudienceTeamAvatars()
                    {
                        TeamNumber = team.TeamNumber,
                        Station = team.Station,
                        Alliance = team.Alliance
                    });
                }
            }
            else if (baseData.PlayoffTeams != null)
            {
                foreach (var team in baseData.PlayoffTeams)
                {
                    retval.Add(new AudienceTeamAvatars()
                    {
                        TeamNumber = team.TeamNumber,
                        Station = team.Station,
                        Alliance = team.Alliance
                    });
                }
            }

            // Each entry is updated in place, so the avatars land in the list that is returned.
            foreach (var team in retval)
            {
                var teamInfo = systemRepository.GetTeamFromNumber(team.TeamNumber);
                // A team with no stored game-specific bytes keeps a null Avatar.
                byte[] gameSpecific = teamInfo.GameSpecifics;
                if (gameSpecific != null)
                {
                    var gameData = SerializationHelper.FromByteArray<TeamAvatar>(gameSpecific);

                    // Picks the approved review with the highest attempt number. For example, if
                    // attempts 1 and 3 are approved and attempt 2 is not, attempt 3's image is
                    // used. If attempt 3 is not approved, attempt 1's image is used.
                    var approvedImage = gameData.Reviews.OrderByDescending(x => x.AttemptNumber).Where(x => x.ReviewState == AvatarReviewType.Approved).FirstOrDefault();
                    // With no approved review, FirstOrDefault gives null and the avatar is set to
                    // null.
                    team.Avatar = approvedImage?.Image;
                }
            }

            return retval;
        }
    }
}
