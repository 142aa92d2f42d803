/*
 * Turns raw skills results into scaled component scores across a group of teams, and checks one
 * team's raw inputs. For a group, ChallengeScoreForTeams drops zero scores and sorts the rest. It
 * takes quartiles from QuartilesFromGroupRawScores and widens them by one interquartile range in
 * ChallengeScoreBoundsForGroup. Each score is clamped into those bounds and mapped linearly onto a
 * band from ChallengeScoreRangeForGroup. ChallengeFirstLastBoundedScores picks which clamped end
 * maps to the band top, by whether the challenge is time-based. The single-team overload wraps one
 * score into that group run.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    public static class SkillsScoreCalculator
    {
        /// <summary>
        /// Band top: every scaled nonzero score lies between the band's lower end and this value.
        /// </summary>
        static int COMPUTED_SCORE_MAX = 150;
        static int COMPUTED_SCORE_MIN = 50;
        /// <summary>
        /// Multiplier on the interquartile range when widening the quartiles into clamp bounds.
        /// </summary>
        static int BOUNDS_SCALE_FACTOR = 1;
        /// <summary>
        /// Fractions of the sample size used to locate the first and third quartiles.
        /// </summary>
        static double P_VALUE_QUARTILE_1 = 0.25;
        static double P_VALUE_QUARTILE_3 = 0.75;

        /// <summary>
        /// Exact count of positive raw values InputValidForChallenge requires per component. For
        /// AutoNav the count includes the values padded in.
        /// </summary>
        public static int REQUIRED_RAW_FOR_GALACTIC = 2;
        public static int REQUIRED_RAW_FOR_AUTONAV = 3;
        public static int REQUIRED_RAW_FOR_HYPERDRIVE = 4;
        public static int REQUIRED_RAW_FOR_INTERSTELLAR = 1;
        public static int REQUIRED_RAW_FOR_POWERPORT = 1;

        /// <summary>
        /// Returns (low end, high end). For 3 nonzero teams the low end is 150 - 40 = 110, giving
        /// (110, 150). One team gives (150, 150), and from 6 teams on 150 - 100 = 50 reaches the
        /// floor, giving (50, 150).
        /// </summary>
        public static Tuple<int, int> ChallengeScoreRangeForGroup(int teamsInChallengeComponent)
        {
            var upperBound = SkillsScoreCalculator.COMPUTED_SCORE_MAX - 20 * (teamsInChallengeComponent - 1); //Lower end of the band drops 20 points per additional team, down to the minimum.
            return new Tuple<int, int>(upperBound < SkillsScoreCalculator.COMPUTED_SCORE_MIN ? SkillsScoreCalculator.COMPUTED_SCORE_MIN : upperBound, SkillsScoreCalculator.COMPUTED_SCORE_MAX);
        }

        /// <summary>
        /// Example: Q1 10 and Q3 20 give an IQR of 10 and bounds (0, 30), each rounded to two
        /// decimals. Equal quartiles give bounds equal to them.
        /// </summary>
        public static Tuple<double, double> ChallengeScoreBoundsForGroup(double componentQuartile1, double componentQuartile3)
        {
            //Lower bounds = Q1 - scale factor * IQR
            double LowerBound = Math.Round(componentQuartile1 - SkillsScoreCalculator.BOUNDS_SCALE_FACTOR * (componentQuartile3 - componentQuartile1), 2);
            //Upper bounds = Q3 + scale factor * IQR
            double UpperBound = Math.Round(componentQuartile3 + SkillsScoreCalculator.BOUNDS_SCALE_FACTOR * (componentQuartile3 - componentQuartile1), 2);

            return new Tuple<double, double>(LowerBound, UpperBound);
        }

        /// <summary>
        /// Expects the values sorted ascending and returns (Q1, Q3). An empty list makes Single
        /// throw, so callers must pass at least one value.
        /// </summary>
        public static Tuple<double, double> QuartilesFromGroupRawScores(List<double> rawScoresSorted)
        {
            double QuartileOne;
            double QuartileThree;

            //P-Value 1 = k, where k = np / 100
            //https://corporatefinanceinstitute.com/resources/knowledge/other/quartiles/
            //The P-value is the n (sample size) divided  by 100.00 or the percentile how to compute quartiles  quickly:
            var QuartileOne_P_Value = rawScoresSorted.Count * SkillsScoreCalculator.P_VALUE_QUARTILE_1;

            //Indices:
            var QuartileOne_IndexLow = (int)QuartileOne_P_Value;
            var QuartileOne_IndexHigh = (int)QuartileOne_P_Value + 1;


            var QuartileThree_P_Value = rawScoresSorted.Count * SkillsScoreCalculator.P_VALUE_QUARTILE_3;
            var QuartileThree_IndexLow = (int)QuartileThree_P_Value;
            var QuartileThree_IndexHigh = (int)QuartileThree_P_Value + 1;

            //If round (remainder = 0): average the two @ index @ and @ index + 1
            if (rawScoresSorted.Count % 4 == 0)
            {
                // Skip(position - 1).Take(1).Single() reads the value at that 1-based position.
                QuartileOne = (rawScoresSorted.Skip(QuartileOne_IndexLow - 1).Take(1).Single() + rawScoresSorted.Skip(QuartileOne_IndexHigh - 1).Take(1).Single()) / 2;
                QuartileThree = (rawScoresSorted.Skip(QuartileThree_IndexLow - 1).Take(1).Single() + rawScoresSorted.Skip(QuartileThree_IndexHigh - 1).Take(1).Single()) / 2;
            }
            //If Not round up:
            else  //always use upper index
            {
                // Otherwise the position is np rounded up. E.g. [1..5] gives positions 2 and 4, so
                // Q1 = 2 and Q3 = 4.
                QuartileOne = rawScoresSorted.Skip((int)Math.Ceiling(rawScoresSorted.Count * SkillsScoreCalculator.P_VALUE_QUARTILE_1) - 1).Take(1).Single();
                QuartileThree = rawScoresSorted.Skip((int)Math.Ceiling(rawScoresSorted.Count * SkillsScoreCalculator.P_VALUE_QUARTILE_3) - 1).Take(1).Single();
            }

            return new Tuple<double, double>(QuartileOne, QuartileThree);
        }

        /// <summary>
        /// Caps at the upper bound first, then lifts to the lower bound, so if lower ever exceeded
        /// upper the lower bound would win. With bounds (0, 30), 35 becomes 30 and -5 becomes 0.
        /// </summary>
        public static double ChallengeTeamRawScoreToBoundedScore(double teamRawScore, double RawScore_LowerBound, double RawScore_UpperBound)
        {
            var boundedScore = teamRawScore < RawScore_UpperBound ? teamRawScore : RawScore_UpperBound;
            boundedScore = boundedScore > RawScore_LowerBound ? boundedScore : RawScore_LowerBound;

            return boundedScore;
        }

        /// <summary>
        /// Clamps the smallest and largest entries of the ascending list. It returns (value mapped
        /// to the band top, value mapped to the band bottom). An empty list makes First throw.
        /// </summary>
        public static Tuple<double, double> ChallengeFirstLastBoundedScores(bool challengeIsTimeBased, double rawLowBound, double rawUpperBound, List<double> rawScoresSorted)
        {
            double First_NotBounded = rawScoresSorted.First();
            double Last_NotBounded = rawScoresSorted.Last();

            double First_Bounded = SkillsScoreCalculator.ChallengeTeamRawScoreToBoundedScore(First_NotBounded, rawLowBound, rawUpperBound);
            double Last_Bounded = SkillsScoreCalculator.ChallengeTeamRawScoreToBoundedScore(Last_NotBounded, rawLowBound, rawUpperBound);

            double First_RawToUse;
            double Last_RawToUse;
            // Not time-based: the larger clamped value is Item1, so higher raw scores rank higher.
            // Time-based: the smaller clamped value is Item1, so lower raw values rank higher.
            if (!challengeIsTimeBased)
            {
                First_RawToUse = Last_Bounded;
                Last_RawToUse = First_Bounded;
            }
            else
            {
                First_RawToUse = First_Bounded;
                Last_RawToUse = Last_Bounded;
            }

            return new Tuple<double, double>(First_RawToUse, Last_RawToUse);
        }

        /// <summary>
        /// Returns one (id, score) pair per input pair. Zero raw scores pass through as 0, and
        /// nonzero ones are scaled into the band. The output lists all zero entries first, then
        /// nonzero ones in input order.
        /// </summary>
        public static List<Tuple<Guid, double>> ChallengeScoreForTeams(bool challengeIsTimeBased, List<Tuple<Guid, double>> teamsRawScores)
        {
            // A null input gives a new empty list. An empty or all-zero input is returned as the
            // same list instance, unscaled.
            if (teamsRawScores == null || teamsRawScores.Count == 0 || teamsRawScores.All(x => x.Item2 == 0.0))
            {
                return teamsRawScores ?? new List<Tuple<Guid, double>>();
            }

            //Set to return later
            var ReturnItems = new List<Tuple<Guid, double>>();

            //Pull apart raw scores into not zeros and zeros.
            var TeamsRawScoresFiltered = teamsRawScores.Where(x => x.Item2 != 0.0).ToList();
            // Zero entries are left out of the team count, quartiles and band, so they never shift
            // other teams' scores. Negative raw values are not zero and are scaled like any other.
            ReturnItems.AddRange(teamsRawScores.Where(x => x.Item2 == 0.0)); //Automatically Add raw scores which are zero to the output.

            //Order for the bounds calculations.
            var TeamsRawScoresFiltered_Ordered = TeamsRawScoresFiltered.Select(x => x.Item2).OrderBy(x => x).ToList();

            //Get bounds for scalling raw scores / for our number bands
            var ScoreRanges_BandHigh_BandLow = SkillsScoreCalculator.ChallengeScoreRangeForGroup(TeamsRawScoresFiltered.Count);

            //Get raw bounds for our quaratiles
            var TeamsRawScoresFiltered_RawBounds = QuartilesFromGroupRawScores(TeamsRawScoresFiltered_Ordered);
            // Clamp bounds are the quartiles of the nonzero scores widened by one IQR, so only
            // values beyond them are pulled in.
            var TeamsRawScoresFiltered_Bounds = ChallengeScoreBoundsForGroup(TeamsRawScoresFiltered_RawBounds.Item1, TeamsRawScoresFiltered_RawBounds.Item2);

            //Get raw bound scores for our first and last entries as we scale
            var FirstLast_NotBounded = ChallengeFirstLastBoundedScores(challengeIsTimeBased, TeamsRawScoresFiltered_Bounds.Item1, TeamsRawScoresFiltered_Bounds.Item2, TeamsRawScoresFiltered_Ordered);

            //= |(individual team raw score(bounded) - last bounded score) / (first bounded score - last bounded score)| * (top of band - bottom of band) + bottom of band
            foreach (var score in TeamsRawScoresFiltered)
            {
                //If the first and last bounded scores are the same, every team gets the max points.
                if (FirstLast_NotBounded.Item1.Equals(FirstLast_NotBounded.Item2))
                {
                    // Reached when all nonzero scores are exactly equal, or when both ends clamp
                    // to the same value. Every team then gets 150 whatever the team count.
                    var scoreMax = (double)ScoreRanges_BandHigh_BandLow.Item2;
                    ReturnItems.Add(new Tuple<Guid, double>(score.Item1, scoreMax));
                }
                else
                {
                    // Worked example, not time-based, raws [10, 20, 30]. The band is (110, 150),
                    // the quartiles are 10 and 30, and the bounds are (-10, 50). Item1 is 30 and
                    // Item2 is 10. Team 20 gets |(20 - 10) / (30 - 10)| * 40 + 110 = 130, team 30
                    // gets 150 and team 10 gets 110. If time-based, team 10 gets 150.
                    var scoreToAddValue = (Math.Abs((SkillsScoreCalculator.ChallengeTeamRawScoreToBoundedScore(score.Item2, TeamsRawScoresFiltered_Bounds.Item1, TeamsRawScoresFiltered_Bounds.Item2) - FirstLast_NotBounded.Item2) 
                        / (FirstLast_NotBounded.Item1 - FirstLast_NotBounded.Item2)) * (ScoreRanges_BandHigh_BandLow.Item2 - ScoreRanges_BandHigh_BandLow.Item1) + ScoreRanges_BandHigh_BandLow.Item1);
                    // Only this branch rounds to two decimals. The band-top branch and the zero
                    // entries are added as they are.
                    ReturnItems.Add(new Tuple<Guid, double>(score.Item1, Math.Round(scoreToAddValue, 2)));
                }
            }

            return ReturnItems;
        }

        /// <summary>
        /// Scores one team against others by tagging each raw with a fresh Guid, running the group
        /// overload and reading back the target's score. A null list, or a team raw of zero or
        /// less, gives 0. An empty list scores the team alone, which gives 150 because its first
        /// and last clamped values match.
        /// </summary>
        public static double ChallengeScoreForTeams(bool challengeIsTimeBased, double teamRawScore, List<double> teamsRawScoresOtherTeams)
        {
            if (teamsRawScoresOtherTeams == null || teamRawScore <= 0.0d)
            {
                return 0.0d;
            }

            var raws = new List<Tuple<Guid, double>>();
            foreach (var raw in teamsRawScoresOtherTeams)
            {
                raws.Add(new Tuple<Guid, double>(Guid.NewGuid(), raw));
            }

            var targetGuid = Guid.NewGuid();
            raws.Add(new Tuple<Guid, double>(targetGuid, teamRawScore));

            var calcedScores = SkillsScoreCalculator.ChallengeScoreForTeams(challengeIsTimeBased, raws);

            return calcedScores.Single(x => x.Item1 == targetGuid).Item2;
        }

        //Converted from the Skills calculator Raw Score Colonne: F
        public static bool InputValidForChallenge(ChallengesSkillsTypes challenge, List<double> singleTeamRawScores)
        {
            // Checks one team's raw values against the rule for the given component. Null input,
            // or input with no positive value, is invalid, and so is any component outside the
            // switch.
            if (singleTeamRawScores == null)
            {
                return false;
            }

            // Zeros and negatives are dropped, so every count below is of positive values only.
            // ToList makes a new list, so the AutoNav padding never reaches the caller's list.
            var singleTeamRawScores_NotZero = singleTeamRawScores.Where(x => x > 0.0d).ToList();
            if (singleTeamRawScores_NotZero.Count == 0)
            {
                return false;
            }

            var isValid = false;
            switch (challenge)
            {
                case ChallengesSkillsTypes.GalacticSearch:
                    // Exactly two positive values: [155.2, 162.0] is valid, [155.2] is not.
                    isValid = singleTeamRawScores_NotZero.Count == REQUIRED_RAW_FOR_GALACTIC;
                    break;
                case ChallengesSkillsTypes.AutoNav:
                    // One or two positive values are padded with 60s up to three, so one to three
                    // values pass the count test, and four or more fail it. The check then needs
                    // at least one value below 60. E.g. [45.5] becomes [45.5, 60, 60] and is
                    // valid, while [75] becomes [75, 60, 60] and is not.
                    if (singleTeamRawScores_NotZero.Count == 1)
                    {
                        //Ex: 2 runs / it doesnt push a thrid? Add 60's
                        singleTeamRawScores_NotZero.Add(60.0d);
                        singleTeamRawScores_NotZero.Add(60.0d);
                    }
                    else if (singleTeamRawScores_NotZero.Count == 2)
                    {
                        //Ex: 2 runs / it doesnt push a thrid? Add 60's
                        singleTeamRawScores_NotZero.Add(60.0d);
                    }
                    
                    isValid = singleTeamRawScores_NotZero.Count == REQUIRED_RAW_FOR_AUTONAV && singleTeamRawScores_NotZero.Count(x => x < 60.0d) > 0;
                    break;
                case ChallengesSkillsTypes.Hyperdrive:
                    // Exactly four positive values.
                    isValid = singleTeamRawScores_NotZero.Count == REQUIRED_RAW_FOR_HYPERDRIVE;
                    break;
                case ChallengesSkillsTypes.InterstellarAccuracy:
                    // Exactly one positive whole number no greater than 45; x % 1 != 0 flags a
                    // fractional part. So 30 passes while 30.5 and 46 fail.
                    isValid = singleTeamRawScores_NotZero.Count(x => x % 1 != 0) == 0 && singleTeamRawScores_NotZero.Count(x => x > 45.0d) == 0 && singleTeamRawScores_NotZero.Count == REQUIRED_RAW_FOR_INTERSTELLAR;
                    break;
                case ChallengesSkillsTypes.PowerPort:
                    // Exactly one positive whole number, with no upper limit.
                    isValid = singleTeamRawScores_NotZero.Count(x => x % 1 != 0) == 0 && singleTeamRawScores_NotZero.Count == REQUIRED_RAW_FOR_POWERPORT;
                    break;
                default:
                    break;
            }

            return isValid;
        }

        public static double TeamRawScoreFromRawComponents(List<double> rawComponents)
        {
            // Rounds each component to one decimal before adding. E.g. 10.04 and 20.06 give 10.0 +
            // 20.1 = 30.1. The sum is not rounded again, so floating-point addition can leave
            // extra decimals. An empty list gives 0.
            double rawTotal = 0.0d;
            foreach (var raw in rawComponents)
            {
                rawTotal += Math.Round(raw, 1);
            }

            return rawTotal;
        }
    }

}
