/*
 * Computes district ranking points for one team at one event, and re-ranks an event's teams from
 * stored per-team rows. Qualification rank is mapped onto a bell-shaped curve with an inverse
 * error function. Alliance role, playoff results and public awards each turn into a point count.
 * Most point methods pass their raw count through PointsAccountForTournamentType, which triples it
 * at district championship types, while age, high-score and back-to-back results are returned
 * unscaled. The two Update methods recompute alliance points or ranks and return only the teams
 * whose stored values would change, leaving the caller to persist them. No mutable state is shared
 * between calls beyond the static point constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Infrastructure.Services
{
    /// <summary>
    /// Stateless helpers; every method reads only its arguments and the static point values below.
    /// </summary>
    public static class DistrictRankingsPointsCalculator
    {
        /// <summary>
        /// Scores one public award whose culture type is Chairmans, before any championship
        /// multiplier.
        /// </summary>
        static int POINTS_AWARD_CHAIRMAN = 10;
        static int POINTS_AWARD_EI_RAS = 8;
        static int POINTS_AWARD_JUDGED = 5;
        /// <summary>
        /// Points for each counted playoff match in PlayoffAdvancementPoints.
        /// </summary>
        static int POINTS_PLAYOFF_PER_WIN = 5;
        static int POINTS_AGE_ROOKIE = 10;
        static int POINTS_AGE_SECOND = 5;
        /// <summary>
        /// Caps counted quarterfinal and semifinal matches at two per round, and is also the number
        /// of finals wins needed before finals wins score.
        /// </summary>
        static int PLAYOFF_THRESHOLD_WINS = 2;
        /// <summary>
        /// Applied by PointsAccountForTournamentType to the three district championship tournament
        /// types.
        /// </summary>
        static int POINTS_DCMP_MULTIPLIER = 3;
        /// <summary>
        /// AutomaticAdjustmentPoints never returns more than this value.
        /// </summary>
        static int POINTS_BACK_TO_BACK_EVENT = 2;

        /// <summary>
        /// Calculate the total points earned for a qualification rank
        /// </summary>
        /// <param name="tournamentType"></param>
        /// <param name="qualificationRank"></param>
        /// <param name="teamsAtEvent"></param>
        /// <returns></returns>
        public static int QualPerformancePoints(TournamentType tournamentType, int qualificationRank, int teamsAtEvent)
        {
            // Keeping Q above 1 keeps the erf argument strictly inside (-1, 1): for rank 1 it is
            // exactly 1/Q ≈ 0.935, so inverseErrorFunction never reaches its capped return of 10.
            double Q = 1.07; // Offset

            // With teamsAtEvent of zero or less, no rank can pass this check, so the call always
            // throws.
            if (qualificationRank > teamsAtEvent || qualificationRank < 1)
                throw new Exception("Calculation Not Possible");

            // The argument runs from 1/Q at rank 1 down to about -1/Q at the last rank, and
            // dividing by erfinv(1/Q) makes rank 1 score exactly 10 + 12 = 22. A middle rank
            // scores 12: with 40 teams, rank 21 gives 40 - 42 + 2 = 0, erfinv(0) = 0, so nRaw =
            // 12.
            double nRaw = ((inverseErrorFunction((((double)teamsAtEvent) - 2d * ((double)qualificationRank) + 2d) / (Q * ((double)teamsAtEvent)))) * (10.0 / (inverseErrorFunction(1.0 / Q))) + 12);

            // Any fractional result rounds upward, so 21.2 becomes 22; the integer is then scaled
            // for championship events.
            int n = Convert.ToInt32(Math.Ceiling(nRaw)); // Round up

            return PointsAccountForTournamentType(tournamentType, n);
        }

        /// <summary>
        /// Definite integral of normal function
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        static double errorFunction(double x)
        {
            // Returns an approximation of erf(x), using a continued fraction for x above 1.5 and a
            // power series otherwise; inverseErrorFunction calls it inside its Newton loop.
            double fReturn;
            double fTurningPoint = 0; // Just a little optimization to eliminate extra ops
            int iIndex;
            if (1.5 < x)
            {
                // Setting the turning point to 2 makes the closing expression reduce to 1 −
                // 2·fReturn·e^(−x²)/√(2π), the tail form of erf.
                fTurningPoint = 2.0 - fTurningPoint; // turning point pre-imaging
                // Convert.ToInt32 rounds to nearest, so larger x takes fewer terms: x = 2 gives 3
                // + 16 = 19, x = 1.6 gives 3 + 20 = 23.
                iIndex = 3 + Convert.ToInt32(32.0 / x); // How many iterations we'll have to do, up to 18 or so at lowest
                fReturn = 0.0;
                // Evaluates the continued fraction from its deepest term back to the first, so
                // fReturn starts at 0.
                while (iIndex != 0)
                {
                    fReturn = 1.0 / (fReturn * ((double)iIndex) + x * Math.Sqrt(2));
                    iIndex = iIndex - 1;
                }
                fReturn = fReturn * fTurningPoint * (3.0 - fTurningPoint * fTurningPoint) * Math.Exp(-x * x) / Math.Sqrt(2.0 * Math.PI) + ((fTurningPoint - 1) * ((3 * fTurningPoint * fTurningPoint) + fTurningPoint - 8)) / 6.0;
            }
            else
            {
                // The term count grows with x: x = 1 uses 3 + 9 = 12 terms, x = 0 uses 3.
                iIndex = 3 + Convert.ToInt32(9.0 * x);
                fReturn = 1.0;
                // Builds the Maclaurin series of erf in nested (Horner) form from the highest term
                // down, each step multiplying by the ratio between consecutive terms.
                while (iIndex != 0)
                {
                    fReturn = 1.0 + fReturn * x * x * (0.5 - ((double)iIndex)) / ((double)iIndex) / (0.5 + ((double)iIndex));
                    iIndex = iIndex - 1;
                }
                // With the turning point still 0, this is 2x/√π times the series sum.
                fReturn = fTurningPoint + fReturn * x * (2.0 - 4.0 * fTurningPoint) / Math.Sqrt(Math.PI);
            }
            return fReturn;
        }

        /// <summary>
        /// Inverse error function
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        static double inverseErrorFunction(double y)
        {
            // Solves erf(x) = y for x by Newton's method, starting from an approximate guess
            // chosen by the size of y.
            double x = 0;
            double ddx;
            bool negative = false;
            // Because erf is odd, a negative y is solved as |y| by the Newton loop alone, starting
            // from x = 0, and the root is negated at the end.
            if (y < 0)
            {
                y = Math.Abs(y);
                negative = true;
            }
            else if (y == 0.0)
            {
                return 0;
            }
            else if (y >= 1.0)
            {
                // erfinv grows without bound as y approaches 1, so inputs of 1 or more return the
                // fixed value 10 and skip iteration.
                return 10;
            }
            else if (y < 0.596)
            {
                // The first two terms of the erfinv Maclaurin series, close enough for y below
                // 0.596 to start Newton near the root.
                x = Math.Sqrt(Math.PI) / 2.0 * y * (1.0 + Math.PI / 12.0 * y * y); // Close first guesstimate
            }
            else
            {
                // For y nearer 1, a guess built from the logarithm of the tail 1 − y gives a
                // closer start than the series.
                x = Math.Sqrt(-Math.Log((1.0 - y) * Math.Sqrt(Math.PI))); // Closer second guesstimate
            }

            do // accurate Newton refining
            {
                // The Newton step divides the erf residual by the derivative of erf, 2e^(−x²)/√π.
                ddx = (y - errorFunction(x)) / (2.0 * Math.Exp(-x * x) / Math.Sqrt(Math.PI)); // Get the difference from the actual integral, then diff'l by the the function to get the delta to the correct X
                x = x + ddx; // Now we get closer, converging to the right X to get an integral we want.
            }
            while (Math.Abs(ddx) > 1.0E-8);

            if (negative)
                x = -x;

            return x;
        }

        /// <summary>
        /// Calculate the total points earned for alliance selection
        /// </summary>
        /// <param name="tournamentType"></param>
        /// <param name="sizeType"></param>
        /// <param name="allianceNumber"></param>
        /// <param name="allianceRole"></param>
        /// <returns></returns>
        public static int AllianceSelectionPoints(TournamentType tournamentType, PlayoffSizeTypes sizeType, int allianceNumber, AllianceParticipantType allianceRole)
        {
            // Returns 0 for any role or playoff size not handled below, scaled like every other
            // result.
            int points = 0;

            // Only a non-positive alliance number throws; numbers above the alliance count are not
            // checked here.
            if (allianceNumber < 1)
                throw new Exception("Scoring not possible");

            // Points depend on the playoff size; only eight- and four-alliance brackets award
            // anything.
            switch (sizeType)
            {
                case PlayoffSizeTypes.EightAlliance:
                    // pickPosition stays 0 for roles other than captain and the two pick rounds,
                    // which leaves points at 0.
                    int pickPosition = 0;
                    switch (allianceRole)
                    {
                        case AllianceParticipantType.Captain:
                            pickPosition = allianceNumber;
                            break;
                        case AllianceParticipantType.Round1:
                            // With S = (int)sizeType, captains take positions 1..S and first picks
                            // follow in the same order at S + alliance number.
                            pickPosition = allianceNumber + (int)sizeType;
                            break;
                        case AllianceParticipantType.Round2:
                            // Second picks run in reverse, so alliance 1 picks last: position 3S −
                            // alliance + 1.
                            pickPosition = 3 * (int)sizeType - allianceNumber + 1;
                            break;
                        default:
                            points = 0;
                            break;
                    }

                    // Positions below 9 score 17 − position (position 3 gives 14); later positions
                    // score 25 − position (position 12 gives 13).
                    if (pickPosition != 0)
                    {
                        if (pickPosition < 9)
                            points = 17 - pickPosition;
                        else
                            points = 25 - pickPosition;
                    }

                    break;
                case PlayoffSizeTypes.FourAlliance:
                    switch (allianceRole)
                    {
                        case AllianceParticipantType.Captain:
                        case AllianceParticipantType.Round1:
                            // Captains and first picks share one table; alliance numbers above 4
                            // match no case and keep 0 points.
                            switch (allianceNumber)
                            {
                                case 1:
                                    points = 16;
                                    break;
                                case 2:
                                    points = 14;
                                    break;
                                case 3:
                                    points = 12;
                                    break;
                                case 4:
                                    points = 10;
                                    break;
                            }
                            break;
                        case AllianceParticipantType.Round2:
                            // Second picks score in reverse alliance order, so alliance 4 earns
                            // the most.
                            switch (allianceNumber)
                            {
                                case 1:
                                    points = 2;
                                    break;
                                case 2:
                                    points = 4;
                                    break;
                                case 3:
                                    points = 6;
                                    break;
                                case 4:
                                    points = 8;
                                    break;
                            }
                            break;
                        default:
                            points = 0;
                            break;
                    }
                    break;
                case PlayoffSizeTypes.SixAlliance:
                case PlayoffSizeTypes.SixteenAlliance:
                case PlayoffSizeTypes.TwoAlliance:
                    points = 0;
                    break;

            }
            return PointsAccountForTournamentType(tournamentType, points);
        }

        /// <summary>
        /// Calculate the total points earned for playoff matches
        /// </summary>
        /// <param name="tournamentType"></param>
        /// <param name="allianceParticipatedMatches"></param>
        /// <returns></returns>
        public static int PlayoffAdvancementPoints(TournamentType tournamentType, List<DistrictRankingMatchModel> allianceParticipatedMatches)
        {
            int points = 0;

            // Only playoff matches with a start time count, so scheduled-but-unstarted matches are
            // ignored throughout.
            var playoffMatches = allianceParticipatedMatches.Where(x => x.Level == TournamentLevel.Playoff).Where(x => x.StartTime != null).ToList();
            var finalsScheduled = playoffMatches.Where(x => x.PlayoffSublevel == PlayoffSublevel.Final).ToList();
            var semifinalsScheduled = playoffMatches.Where(x => x.PlayoffSublevel == PlayoffSublevel.SemiFinal).ToList();
            var quarterfinalsScheduled = playoffMatches.Where(x => x.PlayoffSublevel == PlayoffSublevel.QuarterFinal).ToList();
            bool semifinalsPlayed = semifinalsScheduled.Any();
            bool finalsPlayed = finalsScheduled.Any();
            // Despite its name, this is true only when at least two finals matches were won.
            bool advancedFromQuarterfinals = finalsScheduled.Count(x => x.WonMatch == true) >= PLAYOFF_THRESHOLD_WINS;

            // Reaching the semifinals pays for quarterfinal matches that count and were not lost
            // (wins or ties), at most two.
            if (semifinalsPlayed)
            {
                int semifinalsMatchesThatCountForRankingPoints = quarterfinalsScheduled.Count(x => x.MatchCountsForDistrictRankings == true && x.LostMatch == false);
                if (semifinalsMatchesThatCountForRankingPoints > PLAYOFF_THRESHOLD_WINS)
                    semifinalsMatchesThatCountForRankingPoints = PLAYOFF_THRESHOLD_WINS;

                points = points + semifinalsMatchesThatCountForRankingPoints * POINTS_PLAYOFF_PER_WIN;
            }

            // Reaching the finals likewise pays for up to two non-lost semifinal matches.
            if (finalsPlayed)
            {
                int finalsMatchesThatCountForRankingPoints = semifinalsScheduled.Where(x => x.MatchCountsForDistrictRankings == true && x.LostMatch == false).Count();
                if (finalsMatchesThatCountForRankingPoints > PLAYOFF_THRESHOLD_WINS)
                    finalsMatchesThatCountForRankingPoints = PLAYOFF_THRESHOLD_WINS;

                points = points + finalsMatchesThatCountForRankingPoints * POINTS_PLAYOFF_PER_WIN;
            }

            // Finals wins that count are paid without a cap. A team that goes 2–0, 2–1, 2–0
            // through quarterfinals, semifinals and finals earns 10 + 10 + 10 = 30 before scaling.
            if (advancedFromQuarterfinals)
            {
                int finalMatchWinsThatCountForRankingPoints = finalsScheduled.Where(x => x.MatchCountsForDistrictRankings == true && x.WonMatch == true).Count();

                points = points + finalMatchWinsThatCountForRankingPoints * POINTS_PLAYOFF_PER_WIN;
            }

            return PointsAccountForTournamentType(tournamentType, points);
        }

        /// <summary>
        /// Calculate the total points earned for awards
        /// </summary>
        /// <param name="tournamentType"></param>
        /// <param name="awardsWon"></param>
        /// <returns></returns>
        public static int AwardsPoints(TournamentType tournamentType, List<DistrictRankingAwardAssignmentModel> awardsWon)
        {
            // An empty list yields 0; each award in the list is scored separately, so repeats add
            // up.
            int points = 0;

            foreach (DistrictRankingAwardAssignmentModel award in awardsWon)
            {
                // Awards that are not public earn nothing.
                if (award.IsPublic)
                {
                    // Culture type is checked first, so a Chairmans, Engineering Inspiration or
                    // Rookie All Star award is never scored again by its award type.
                    if (award.CultureType == AwardCultureType.Chairmans)
                    {
                        points = points + POINTS_AWARD_CHAIRMAN;
                    }
                    else if (award.CultureType == AwardCultureType.EngineeringInspiration || award.CultureType == AwardCultureType.RookieAllStar)
                    { 
                        points = points + POINTS_AWARD_EI_RAS; 
                    }
                    else
                    {
                        // Among the remaining awards, only the three judged award types score;
                        // every other type adds nothing.
                        switch (award.AwardType)
                        {
                            case AwardType.ForTeam_Judged_AllTeams:
                            case AwardType.ForTeam_Judged_Safety:
                            case AwardType.ForTeam_Judged_RookieOnly:
                                points = points + POINTS_AWARD_JUDGED;
                                break;
                            default:
                                points = points;
                                break;
                        }
                    }
                }
            }

            return PointsAccountForTournamentType(tournamentType, points);
        }

        /// <summary>
        /// Calculate the high scores earned in the event
        /// </summary>
        /// <param name="highScore1"></param>
        /// <param name="highScore2"></param>
        /// <param name="highScore3"></param>
        /// <param name="teamQualPlayoffMatches"></param>
        public static void MatchHighScores(out int highScore1, out int highScore2, out int highScore3, List<DistrictRankingMatchModel> teamQualPlayoffMatches)
        {
            // Reassigning the parameter only changes the local reference, so the caller's list
            // stays as it was. Only matches that count for district rankings are ranked, highest
            // score first.
            teamQualPlayoffMatches = teamQualPlayoffMatches.Where(x => x.MatchCountsForDistrictRankings == true).OrderByDescending(x => x.TeamMatchScore).ToList();

            // Any slot without a match is 0, so scores of 95 and 80 give 95, 80, 0. These scores
            // are tiebreakers and are never scaled.
            highScore1 = teamQualPlayoffMatches.Count >= 1 ? teamQualPlayoffMatches.First().TeamMatchScore : 0;
            highScore2 = teamQualPlayoffMatches.Count >= 2 ? teamQualPlayoffMatches.Skip(1).First().TeamMatchScore : 0;
            highScore3 = teamQualPlayoffMatches.Count >= 3 ? teamQualPlayoffMatches.Skip(2).First().TeamMatchScore : 0;
        }

        /// <summary>
        /// Based on age next season, teams get different points
        /// </summary>
        /// <param name="scoringSeason"></param>
        /// <param name="rookieYear"></param>
        /// <returns></returns>
        public static int TeamAgePoints(int scoringSeason, int rookieYear)
        {
            int points = 0;

            // A team scores 10 in its rookie season, 5 in the following one and 0 otherwise; the
            // result is not multiplied for championships.
            if (scoringSeason == rookieYear)
            {
                points = POINTS_AGE_ROOKIE;
            }
            else if (scoringSeason == rookieYear + 1)
            {
                points = POINTS_AGE_SECOND;
            }
            else
            {
                points = 0;
            }

            #region Non-Conventional Standard Exceptions
            // 2021 - follow COVID-19 exception
            if (scoringSeason == 2021 && rookieYear == 2019)
            {
                points = POINTS_AGE_SECOND;
            }
            if (scoringSeason == 2021 && rookieYear == 2020)
            {
                points = POINTS_AGE_ROOKIE;
            }

            // 2022: 2021 teams are ROOKIES, 2020 SECOND
            if (scoringSeason == 2022 && rookieYear == 2020)
            {
                points = POINTS_AGE_SECOND;
            }
            if (scoringSeason == 2022 && rookieYear == 2021)
            {
                points = POINTS_AGE_ROOKIE;
            }
            #endregion

            return points;
        }

        /// <summary>
        /// Based on events, teams get Automatic Adjustment points - generally Back To Back Events
        /// </summary>
        /// <param name="scoringSeason"></param>
        /// <param name="scoredEventEndDates"></param>
        /// <returns></returns>
        public static int AutomaticAdjustmentPoints(int scoringSeason, List<DateTime> scoredEventEndDates)
        {
            // Back-to-back bonus: 2 points when the two earliest scored events end on consecutive
            // calendar days.
            int points = 0;

            // Only the 2022 season gets adjustments
            if (scoringSeason != 2022)
                return 0;

            // Sorting means only the two earliest end dates are compared; any further events are
            // ignored.
            scoredEventEndDates = scoredEventEndDates.OrderBy(x => x).ToList();
            if (scoredEventEndDates.Count >= 2)
            {
                var firstDate = scoredEventEndDates.First();
                firstDate = firstDate.AddDays(1);
                // Using .Date drops the time of day, so an event ending late on one day and
                // another ending on the next day still match.
                var firstDatePlusOne = firstDate.Date;

                var secondDate = scoredEventEndDates.Skip(1).First();
                if (firstDatePlusOne == secondDate.Date)
                {
                    points += POINTS_BACK_TO_BACK_EVENT;
                }
            }

            // Clamps the result to POINTS_BACK_TO_BACK_EVENT; fewer than two dates gives 0.
            return points > POINTS_BACK_TO_BACK_EVENT ? POINTS_BACK_TO_BACK_EVENT : points;
        }

        /// <summary>
        /// Tournament Type multipliers are applied appropriately
        /// </summary>
        /// <param name="tournamentType"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        private static int PointsAccountForTournamentType(TournamentType tournamentType, int points)
        {
            // Only the three district championship types are scaled; for example, 12 qualification
            // points become 36. Every other type, including regular district events, passes
            // through unchanged.
            if (tournamentType == TournamentType.DistrictChampionship ||
                tournamentType == TournamentType.DistrictChampionshipWithLevels ||
                tournamentType == TournamentType.DistrictChampionshipDivision)
            {
                return points * POINTS_DCMP_MULTIPLIER;
            }
            else
            {
                return points;
            }
        }

        /// <summary>
        /// Tells the caller if the calculator is to be enforced
        /// </summary>
        /// <param name="season"></param>
        /// <returns></returns>
        public static bool CalculatorActiveForSeason(int season)
        {
            // Seasons 2021 and later return true.
            return (season >= 2021);
        }

		/// <summary>
		/// From participating events, update the updated alliance selection district rankings of appropriate participants
		/// </summary>
		/// <param name="alliances"></param>
		/// <param name="tt"></param>
		/// <param name="pzt"></param>
		/// <param name="participants"></param>
		/// <param name="allEventDistRanks"></param>
		/// <returns></returns>
		public static List<Tuple<Guid, int>> UpdateAllianceSelectionDistrictRankings(Alliance[] alliances, TournamentType tt, PlayoffSizeTypes pzt, 
            List<EventParticipant> participants, List<DistrictRankingEvent> allEventDistRanks)
        {
			// Returns (team id, new alliance points) pairs only for teams whose stored value
			// differs or is missing, plus teams whose points must drop to 0.
			List<Tuple<Guid, int>> alliancePointAdjustments = new List<Tuple<Guid, int>>();

            // Teams currently holding alliance points; any of them not found in an alliance below
            // are reset.
            var hasAlliancePointsTeams = allEventDistRanks.Where(x => x.EventAlliancePoints > 0).Select(x => x.RALVIDORTeamId).ToArray();
            List<Guid> participatedTeams = new List<Guid>();

            foreach (var alliance in alliances)
            {
                // Participants are matched to alliances by alliance number; those with a null role
                // are skipped and are not recorded as participating.
                var allianceParticipants = participants.Where(x => x.AllianceNumber == alliance.AllianceNumber).ToArray();

                foreach (var participant in allianceParticipants)
                {
                    if (participant.AllianceParticipantType != null)
                    {
                        // The team is recorded as participating even when its points are
                        // unchanged, so the reset pass below will not zero it.
                        participatedTeams.Add(participant.RALVIDORTeamId);
						// SingleOrDefault throws if the team has more than one ranking row for the
						// event.
						var distRank = allEventDistRanks.SingleOrDefault(x => x.RALVIDORTeamId == participant.RALVIDORTeamId);
						int val = AllianceSelectionPoints(tt, pzt, alliance.AllianceNumber, participant.AllianceParticipantType.Value);
						if (distRank == null || val != distRank.EventAlliancePoints)
						{
							alliancePointAdjustments.Add(new Tuple<Guid, int>(participant.RALVIDORTeamId, val));
						}
					}
                }
            }

            // A team that had alliance points but is no longer on any alliance gets a (team, 0)
            // pair.
            foreach (var participatingTeam in hasAlliancePointsTeams.Except(participatedTeams))
            {
                alliancePointAdjustments.Add(new Tuple<Guid, int>(participatingTeam, 0));
            }

            return alliancePointAdjustments;
        }

		/// <summary>
		/// After an event, update the team district rank and accumulated points
		/// </summary>
		/// <param name="allEventDistRanksOrig"></param>
		/// <returns></returns>
		public static List<Tuple<Guid, int, int>> UpdateDistrictRanks(List<DistrictRankingEvent> allEventDistRanksOrig)
        {
			List<Tuple<Guid, int, int>> updatedDistrictRanks = new List<Tuple<Guid, int, int>>();

			// Works on copies so the ranks and totals in the original rows stay available for the
			// change check below.
			List<DistrictRankingEvent> allEventDistRanks = allEventDistRanksOrig.ConvertAll(rank => new DistrictRankingEvent
			{
                RALVIDORTeamId = rank.RALVIDORTeamId,
                RALVIDOREventId = rank.RALVIDOREventId,
                EventDistrictRank = rank.EventDistrictRank,
                EventTotalPoints = rank.EventTotalPoints,
                EventAwardPoints = rank.EventAwardPoints,
                EventPlayoffPoints = rank.EventPlayoffPoints,
                EventAlliancePoints = rank.EventAlliancePoints,
                EventQualPoints = rank.EventQualPoints,
                TeamMatchHighScore1 = rank.TeamMatchHighScore1,
                TeamMatchHighScore2 = rank.TeamMatchHighScore2,
                TeamMatchHighScore3 = rank.TeamMatchHighScore3
			});

			int rank = 1;

            foreach (var tdr in allEventDistRanks)
            {
                // The total is the sum of the four point categories; high scores affect only
                // ordering.
                tdr.EventTotalPoints = tdr.EventQualPoints + tdr.EventAlliancePoints + tdr.EventPlayoffPoints + tdr.EventAwardPoints;
            }

            // Ties on total are broken by playoff, alliance and qualification points, then by the
            // three high scores. LINQ ordering is stable, so teams equal on every key keep their
            // input order and still get distinct ranks.
            var tdrSorted = allEventDistRanks.OrderByDescending(x => x.EventTotalPoints).ThenByDescending(x => x.EventPlayoffPoints).
                                ThenByDescending(x => x.EventAlliancePoints).ThenByDescending(x => x.EventQualPoints).
                                ThenByDescending(x => x.TeamMatchHighScore1).ThenByDescending(x => x.TeamMatchHighScore2).
                                ThenByDescending(x => x.TeamMatchHighScore3);
            foreach (var tdrSortedInstance in tdrSorted)
            {
                // Ranks are assigned 1, 2, 3… in sorted order, with no shared ranks.
                tdrSortedInstance.EventDistrictRank = rank;

				var tdrPre = allEventDistRanksOrig.SingleOrDefault(x => x.RALVIDORTeamId == tdrSortedInstance.RALVIDORTeamId);
				if (tdrPre != null)
				{
					// A team is reported when either its rank or its recomputed total differs from
					// the original row; a stale stored total alone triggers an update.
					if (tdrSortedInstance.EventDistrictRank != tdrPre.EventDistrictRank || tdrSortedInstance.EventTotalPoints != tdrPre.EventTotalPoints)
					{
						updatedDistrictRanks.Add(new Tuple<Guid, int, int>(tdrSortedInstance.RALVIDORTeamId, tdrSortedInstance.EventDistrictRank, tdrSortedInstance.EventTotalPoints));
					}
				}

				rank++;
            }

            return updatedDistrictRanks;
        }

        /// <summary>
        /// The model only counts a few tournament types as eligible for district ranking points
        /// This determines if a particular tourney type qualifies
        /// </summary>
        /// <param name="tt"></param>
        /// <returns></returns>
        public static bool isDistrictRankingEligibleEvent(TournamentType tt)
        {
            // The three district championship types listed here are the same ones that
            // PointsAccountForTournamentType triples.
            return (tt == TournamentType.DistrictEvent
                    || tt == TournamentType.DistrictChampionship
                    || tt == TournamentType.DistrictChampionshipDivision
                    || tt == TournamentType.DistrictChampionshipWithLevels);
        }
    }
}
