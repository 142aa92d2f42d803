/*
 * Answers fixed questions about playoff brackets as pure lookups. It gives how many matches a
 * bracket size schedules, which alliance plays red or blue in a match, and what a match is called
 * on screen. It also gives which sublevel and tiebreak window a match number falls in, and which
 * match numbers belong to a series or a sublevel. Every member is static and holds no state, so
 * calls may come in any order. The tables line up: in the sixteen-alliance bracket, match 1 puts
 * alliance 1 on red and 16 on blue, both in octofinal series 1, whose matches are 1, 9 and 17.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Base
{
    /// <summary>
    /// The class has no fields, so every member is either a constant or a lookup that reads only
    /// its arguments, apart from one environment-variable check. Match numbers throughout are
    /// 1-based positions within the playoff schedule of the chosen bracket size. A number that a
    /// table does not list yields a neutral value such as 0, an empty list, "Unknown" or a default
    /// tuple. Only the alliance-number lookup throws, and only for a bracket size it does not
    /// handle.
    /// </summary>
    public static class RALVIDORStaticValues
    {
        /// <summary>
        /// The getter runs on each read but always yields the same constant, 9985. Nothing here
        /// derives it from other values, so changing it means editing this getter.
        /// </summary>
        public static int EstimatedStartingDemoTeamNumber
        {
            get
            {
                return 9985;
            }
        }
        /// <summary>
        /// Derives a number by subtracting the field type's underlying integer from 1000. Distinct
        /// field type values therefore map to distinct numbers at or just below 1000, counting down
        /// as the enum value grows.
        /// </summary>
        public static int GetTestMatchNumber(FieldTypes param)
        {
            // Example: a field type whose underlying value is 2 gives 1000 - 2 = 998, and a value
            // of 0 gives 1000. An underlying value above 1000 would give zero or a negative
            // result, and nothing here range-checks the cast.
            return 1000 - (int)param;
        }
        /// <summary>
        /// Based upon the input parameter, determines how many playoff matches will be run.<para />
        /// 16 Alliance: 45<para />
        /// 8 Alliance: 21<para />
        /// 6 Alliance: 18<para />
        /// 4 Alliance: 9<para />
        /// 2 Alliance: 3
        /// </summary>
        /// <param name="numberOfAlliances">A type of the scheduled playoff option.</param>
        /// <returns></returns>
        public static int NumberOfPlayoffMatches(PlayoffSizeTypes numberOfAlliances)
        {
            // Each case returns its count straight from the switch. For sixteen, eight, four and
            // two alliances, the count is the last match before the overtime range from
            // WLTGame_GetInclusiveMatchRangeForOvertimeMatches. For example, eight alliances
            // return 21 and overtime starts at 22. For six alliances it is the last match, 18, of
            // the final range from WLTGame_GetInclusiveMatchRangeForSublevel.
            switch (numberOfAlliances)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    return 45;
                case PlayoffSizeTypes.TwoAlliance:
                    return 3;
                case PlayoffSizeTypes.FourAlliance:
                    return 9;
                case PlayoffSizeTypes.SixAlliance:
                    return 18;
                case PlayoffSizeTypes.EightAlliance:
                // The eight-alliance case shares the default label. Any value not listed above,
                // including one cast from an unexpected integer, is therefore treated as an
                // eight-alliance bracket and reports 21 instead of failing.
                default:
                    return 21;
            }
        }

        /// <summary>
        /// Returns the selected alliance's alliance number associated with the given match number.<para />
        /// NOTE: This function only works with standardized brackets!
        /// </summary>
        /// <param name="matchNumber"></param>
        /// <param name="alliance"></param>
        /// <param name="playoffTypeParam"></param>
        /// <exception cref="Exception">Thrown when the type of playoff is invalid (not right).</exception>
        /// <returns>Alliance number of the desired color, at the given match.</returns>
        public static int WLTGame_PlayoffFirstRoundMatchNumberAndPlayoffTypeToAllianceNumber(PlayoffSizeTypes playoffTypeParam, int matchNumber, AllianceType alliance)
        {
            // Stays 0 whenever the colour is neither Blue nor Red, or the match number is not
            // listed for the bracket. A 0 result therefore means no alliance could be named. The
            // six-alliance branch returns from inside its switch instead of setting this variable.
            int retVal = 0;

            // The bracket size picks the table; inside it, the colour and then the match number
            // select the alliance. Every match of a series seats the same pair, so each inner
            // switch groups all of a series' match numbers under one label. Adding a match number
            // to a series means adding it to both the blue and the red switch.
            switch (playoffTypeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    // Sixteen alliances: matches 1 to 8 open the eight octofinal series, and each
                    // series comes back 8 and 16 numbers later. Matches n, n+8 and n+16 therefore
                    // seat the same pair. The blue and red numbers always sum to 17; for example,
                    // matches 3, 11 and 19 all put 4 on red and 13 on blue. Match numbers above
                    // 24, the later rounds, return 0.
                    switch (alliance)
                    {
                        case AllianceType.Blue:
                            switch (matchNumber)
                            {
                                case 1:
                                case 9:
                                case 17:
                                    // Match 17 is labelled "Octofinal Tiebreaker 1" in the
                                    // description table, so the tiebreak of series 1 keeps the
                                    // same blue alliance, 16, as matches 1 and 9.
                                    retVal = 16;
                                    break;
                                case 2:
                                case 10:
                                case 18:
                                    retVal = 9;
                                    break;
                                case 3:
                                case 11:
                                case 19:
                                    retVal = 13;
                                    break;
                                case 4:
                                case 12:
                                case 20:
                                    retVal = 12;
                                    break;
                                case 5:
                                case 13:
                                case 21:
                                    retVal = 15;
                                    break;
                                case 6:
                                case 14:
                                case 22:
                                    retVal = 10;
                                    break;
                                case 7:
                                case 15:
                                case 23:
                                    retVal = 14;
                                    break;
                                case 8:
                                case 16:
                                case 24:
                                    retVal = 11;
                                    break;
                            }
                            break;
                        // Red gets the lower number of each pair, the complement to 17 of the blue
                        // value above. For example, match 5 gives red 2 against blue 15, and match
                        // 8 gives red 6 against blue 11.
                        case AllianceType.Red:
                            switch (matchNumber)
                            {
                                case 1:
                                case 9:
                                case 17:
                                    retVal = 1;
                                    break;
                                case 2:
                                case 10:
                                case 18:
                                    retVal = 8;
                                    break;
                                case 3:
                                case 11:
                                case 19:
                                    retVal = 4;
                                    break;
                                case 4:
                                case 12:
                                case 20:
                                    retVal = 5;
                                    break;
                                case 5:
                                case 13:
                                case 21:
                                    retVal = 2;
                                    break;
                                case 6:
                                case 14:
                                case 22:
                                    retVal = 7;
                                    break;
                                case 7:
                                case 15:
                                case 23:
                                    retVal = 3;
                                    break;
                                case 8:
                                case 16:
                                case 24:
                                    retVal = 6;
                                    break;
                            }
                            break;
                    }
                    break;
                // Eight alliances have four quarterfinal series in matches 1 to 4, repeating at +4
                // and +8. Series s therefore occupies s, s+4 and s+8, the same lists
                // WLTGame_PlayoffInfoToMatchNumbers returns. Each pair sums to 9: matches 2, 6 and
                // 10 all seat 4 on red against 5 on blue.
                case PlayoffSizeTypes.EightAlliance:
                    switch (alliance)
                    {
                        case AllianceType.Blue:
                            switch (matchNumber)
                            {
                                case 1:
                                case 5:
                                case 9:
                                    retVal = 8;
                                    break;
                                case 2:
                                case 6:
                                case 10:
                                    retVal = 5;
                                    break;
                                case 3:
                                case 7:
                                case 11:
                                    retVal = 7;
                                    break;
                                case 4:
                                case 8:
                                case 12:
                                    retVal = 6;
                                    break;
                            }
                            break;
                        // Red gets alliances 1, 4, 2 and 3 for series 1 to 4. This is the same
                        // order in which the quarterfinal rows of
                        // WLTGame_GetColorSeriesForAllianceInSublevel give series 1 to 4 to the
                        // red alliances 1, 4, 2 and 3.
                        case AllianceType.Red:
                            switch (matchNumber)
                            {
                                case 1:
                                case 5:
                                case 9:
                                    retVal = 1;
                                    break;
                                case 2:
                                case 6:
                                case 10:
                                    retVal = 4;
                                    break;
                                case 3:
                                case 7:
                                case 11:
                                    retVal = 2;
                                    break;
                                case 4:
                                case 8:
                                case 12:
                                    retVal = 3;
                                    break;
                            }
                            break;
                    }
                    break;
                // Four alliances have two semifinal series that alternate. Odd matches 1, 3 and 5
                // seat 1 on red against 4 on blue, and even matches 2, 4 and 6 seat 2 against 3;
                // each pair sums to 5. Match 7 onward, the final band, returns 0.
                case PlayoffSizeTypes.FourAlliance:
                    switch (alliance)
                    {
                        case AllianceType.Blue:
                            switch (matchNumber)
                            {
                                case 1:
                                case 3:
                                case 5:
                                    retVal = 4;
                                    break;
                                case 2:
                                case 4:
                                case 6:
                                    retVal = 3;
                                    break;
                            }
                            break;
                        case AllianceType.Red:
                            switch (matchNumber)
                            {
                                case 1:
                                case 3:
                                case 5:
                                    retVal = 1;
                                    break;
                                case 2:
                                case 4:
                                case 6:
                                    retVal = 2;
                                    break;
                            }
                            break;
                    }
                    break;
                // Two alliances: the same pair plays every listed match, 1 on red and 2 on blue
                // for matches 1 to 5. Any other match number returns 0.
                case PlayoffSizeTypes.TwoAlliance:
                    switch (alliance)
                    {
                        case AllianceType.Blue:
                            switch (matchNumber)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    retVal = 2;
                                    break;
                            }
                            break;
                        case AllianceType.Red:
                            switch (matchNumber)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    retVal = 1;
                                    break;
                            }
                            break;
                    }
                    break;
                // Six alliances: matches 1 to 15 form a full pairing table. Across both colours,
                // each alliance plays five matches, and each of the 15 possible pairs of six
                // alliances meets exactly once. For example, match 1 is 1 red against 2 blue, and
                // match 10 is 5 red against 1 blue. These cases return at once; matches 16 to 18,
                // the final band, fall out of the switch and end at 0.
                case PlayoffSizeTypes.SixAlliance:
                    switch (alliance)
                    {
                        case AllianceType.Blue:
                            switch (matchNumber)
                            {
                                case 10:
                                case 13:
                                    return 1;
                                case 1:
                                case 12:
                                case 14:
                                    return 2;
                                case 9:
                                case 11:
                                    return 3;
                                case 2:
                                case 4:
                                case 15:
                                    return 4;
                                case 6:
                                case 8:
                                    return 5;
                                case 3:
                                case 5:
                                case 7:
                                    return 6;
                            }
                            // Reached only when the match number is not in the blue list, so
                            // execution continues to the final return with retVal still 0.
                            break;
                        case AllianceType.Red:
                            switch (matchNumber)
                            {
                                case 1:
                                case 4:
                                case 7:
                                    return 1;
                                case 5:
                                case 9:
                                    return 2;
                                case 2:
                                case 6:
                                case 13:
                                    return 3;
                                case 8:
                                case 12:
                                    return 4;
                                case 3:
                                case 10:
                                case 14:
                                    return 5;
                                case 11:
                                case 15:
                                    return 6;
                            }
                            break;
                    }
                    break;
                // Only bracket sizes outside the five handled above reach this line. An unknown
                // colour or match number for a handled size returns 0 instead of throwing.
                default:
                    throw new Exception("Invalid parameters, could not determine alliance info.");
            }

            // The four sizes that store a value, and six-alliance calls whose match number or
            // colour is not listed, end here. For those six-alliance calls the result is 0.
            return retVal;
        }

        /// <summary>
        /// Converts the provided paramteters and converts this to a plain language displayable string
        /// </summary>
        /// <param name="matchNumber">The match number to description</param>
        /// <param name="tourneyLevel">The tournament level to covert to.</param>
        /// <param name="numberOfAlliances">The number of alliances competing</param>
        /// <returns>Returns the description as a plain language string.</returns>
        public static string WLTGame_MatchNumberAndLevelToDescription(int matchNumber, TournamentLevel tourneyLevel, PlayoffSizeTypes? numberOfAlliances, TournamentType tourneyType)
        {
            // Every branch below assigns a string, and "Unknown" covers the combinations that are
            // not listed, so the method returns no null for any input.
            string retVal = null;
            // The tournament level is tested first. The bracket size and tournament type therefore
            // matter only for levels other than None, Practice and Qualification.
            if (tourneyLevel == TournamentLevel.None)
            {
                retVal = "Match Test";
            }
            else if (tourneyLevel == TournamentLevel.Practice ||
                tourneyLevel == TournamentLevel.Qualification)
            {
                // Uses the enum member's name as text, so Qualification with match 12 yields
                // "Qualification 12". Renaming the enum member changes the text shown.
                retVal = tourneyLevel.ToString() + " " + matchNumber.ToString();
            }
            else if (!numberOfAlliances.HasValue)
            {
                retVal = "Unknown";
            }
            else
            {
                // The null case was handled above, so this switch only sees a concrete bracket
                // size. The case labels are in an unusual order, with six alliances placed after
                // default. C# matches case labels by value, not by position, so SixAlliance still
                // reaches its own branch.
                switch (numberOfAlliances)
                {
                    // Sixteen alliances label 1 to 16 as octofinals and 17 to 24 as octofinal
                    // tiebreakers. Quarterfinals run 25 to 32 with tiebreakers to 36, and
                    // semifinals run 37 to 40 with tiebreakers to 42. Finals are 43 to 45 and
                    // overtime is 46 to 48. These are the same band boundaries that
                    // WLTGame_GetInclusiveMatchRangeForSublevel returns for this size.
                    case PlayoffSizeTypes.SixteenAlliance:
                        switch (matchNumber)
                        {
                            case 1:
                                retVal = "Octofinal 1";
                                break;
                            case 2:
                                retVal = "Octofinal 2";
                                break;
                            case 3:
                                retVal = "Octofinal 3";
                                break;
                            case 4:
                                retVal = "Octofinal 4";
                                break;
                            case 5:
                                retVal = "Octofinal 5";
                                break;
                            case 6:
                                retVal = "Octofinal 6";
                                break;
                            case 7:
                                retVal = "Octofinal 7";
                                break;
                            case 8:
                                retVal = "Octofinal 8";
                                break;
                            case 9:
                                retVal = "Octofinal 9";
                                break;
                            case 10:
                                retVal = "Octofinal 10";
                                break;
                            case 11:
                                retVal = "Octofinal 11";
                                break;
                            case 12:
                                retVal = "Octofinal 12";
                                break;
                            case 13:
                                retVal = "Octofinal 13";
                                break;
                            case 14:
                                retVal = "Octofinal 14";
                                break;
                            case 15:
                                retVal = "Octofinal 15";
                                break;
                            case 16:
                                retVal = "Octofinal 16";
                                break;
                            case 17:
                                retVal = "Octofinal Tiebreaker 1";
                                break;
                            case 18:
                                retVal = "Octofinal Tiebreaker 2";
                                break;
                            case 19:
                                retVal = "Octofinal Tiebreaker 3";
                                break;
                            case 20:
                                retVal = "Octofinal Tiebreaker 4";
                                break;
                            case 21:
                                retVal = "Octofinal Tiebreaker 5";
                                break;
                            case 22:
                                retVal = "Octofinal Tiebreaker 6";
                                break;
                            case 23:
                                retVal = "Octofinal Tiebreaker 7";
                                break;
                            case 24:
                                retVal = "Octofinal Tiebreaker 8";
                                break;
                            case 25:
                                retVal = "Quarterfinal 1";
                                break;
                            case 26:
                                retVal = "Quarterfinal 2";
                                break;
                            case 27:
                                retVal = "Quarterfinal 3";
                                break;
                            case 28:
                                retVal = "Quarterfinal 4";
                                break;
                            case 29:
                                retVal = "Quarterfinal 5";
                                break;
                            case 30:
                                retVal = "Quarterfinal 6";
                                break;
                            case 31:
                                retVal = "Quarterfinal 7";
                                break;
                            case 32:
                                retVal = "Quarterfinal 8";
                                break;
                            case 33:
                                retVal = "Quarterfinal Tiebreaker 1";
                                break;
                            case 34:
                                retVal = "Quarterfinal Tiebreaker 2";
                                break;
                            case 35:
                                retVal = "Quarterfinal Tiebreaker 3";
                                break;
                            case 36:
                                retVal = "Quarterfinal Tiebreaker 4";
                                break;
                            case 37:
                                retVal = "Semifinal 1";
                                break;
                            case 38:
                                retVal = "Semifinal 2";
                                break;
                            case 39:
                                retVal = "Semifinal 3";
                                break;
                            case 40:
                                retVal = "Semifinal 4";
                                break;
                            case 41:
                                retVal = "Semifinal Tiebreaker 1";
                                break;
                            case 42:
                                retVal = "Semifinal Tiebreaker 2";
                                break;
                            case 43:
                                retVal = "Final 1";
                                break;
                            case 44:
                                retVal = "Final 2";
                                break;
                            case 45:
                                retVal = "Final 3";
                                break;
                            case 46:
                                retVal = "Overtime 1";
                                break;
                            case 47:
                                retVal = "Overtime 2";
                                break;
                            case 48:
                                retVal = "Overtime 3";
                                break;
                            default:
                                retVal = "Unknown";
                                break;
                        }
                        break;
                    // Four alliances: semifinals are 1 to 4 with tiebreakers 5 and 6, finals are 7
                    // to 9, and overtime is 10 to 12. That overtime band matches the range
                    // WLTGame_GetInclusiveMatchRangeForOvertimeMatches reports for this size.
                    case PlayoffSizeTypes.FourAlliance:
                        switch (matchNumber)
                        {
                            case 1:
                                retVal = "Semifinal 1";
                                break;
                            case 2:
                                retVal = "Semifinal 2";
                                break;
                            case 3:
                                retVal = "Semifinal 3";
                                break;
                            case 4:
                                retVal = "Semifinal 4";
                                break;
                            case 5:
                                retVal = "Semifinal Tiebreaker 1";
                                break;
                            case 6:
                                retVal = "Semifinal Tiebreaker 2";
                                break;
                            case 7:
                                retVal = "Final 1";
                                break;
                            case 8:
                                retVal = "Final 2";
                                break;
                            case 9:
                                retVal = "Final 3";
                                break;
                            case 10:
                                retVal = "Overtime 1";
                                break;
                            case 11:
                                retVal = "Overtime 2";
                                break;
                            case 12:
                                retVal = "Overtime 3";
                                break;
                            default:
                                retVal = "Unknown";
                                break;
                        }
                        break;
                    // Two alliances label matches 1 to 5 as finals; 6 and above, and 0 or negative
                    // numbers, become "Unknown".
                    case PlayoffSizeTypes.TwoAlliance:
                        switch (matchNumber)
                        {
                            case 1:
                                retVal = "Final 1";
                                break;
                            case 2:
                                retVal = "Final 2";
                                break;
                            case 3:
                                retVal = "Final 3";
                                break;
                            case 4:
                                retVal = "Final 4";
                                break;
                            case 5:
                                retVal = "Final 5";
                                break;
                            default:
                                retVal = "Unknown";
                                break;
                        }
                        break;
                    // Eight alliances, and any size value not listed, use this table.
                    // Quarterfinals are 1 to 8 with tiebreakers 9 to 12, semifinals are 13 to 16
                    // with tiebreakers 17 and 18, finals are 19 to 21 and overtime is 22 to 24.
                    // For example, match 10 reads "Quarterfinal Tiebreaker 2" and match 23 reads
                    // "Overtime 2".
                    case PlayoffSizeTypes.EightAlliance:
                    default:
                        switch (matchNumber)
                        {
                            case 1:
                                retVal = "Quarterfinal 1";
                                break;
                            case 2:
                                retVal = "Quarterfinal 2";
                                break;
                            case 3:
                                retVal = "Quarterfinal 3";
                                break;
                            case 4:
                                retVal = "Quarterfinal 4";
                                break;
                            case 5:
                                retVal = "Quarterfinal 5";
                                break;
                            case 6:
                                retVal = "Quarterfinal 6";
                                break;
                            case 7:
                                retVal = "Quarterfinal 7";
                                break;
                            case 8:
                                retVal = "Quarterfinal 8";
                                break;
                            case 9:
                                retVal = "Quarterfinal Tiebreaker 1";
                                break;
                            case 10:
                                retVal = "Quarterfinal Tiebreaker 2";
                                break;
                            case 11:
                                retVal = "Quarterfinal Tiebreaker 3";
                                break;
                            case 12:
                                retVal = "Quarterfinal Tiebreaker 4";
                                break;
                            case 13:
                                retVal = "Semifinal 1";
                                break;
                            case 14:
                                retVal = "Semifinal 2";
                                break;
                            case 15:
                                retVal = "Semifinal 3";
                                break;
                            case 16:
                                retVal = "Semifinal 4";
                                break;
                            case 17:
                                retVal = "Semifinal Tiebreaker 1";
                                break;
                            case 18:
                                retVal = "Semifinal Tiebreaker 2";
                                break;
                            case 19:
                                retVal = "Final 1";
                                break;
                            case 20:
                                retVal = "Final 2";
                                break;
                            case 21:
                                retVal = "Final 3";
                                break;
                            case 22:
                                retVal = "Overtime 1";
                                break;
                            case 23:
                                retVal = "Overtime 2";
                                break;
                            case 24:
                                retVal = "Overtime 3";
                                break;
                            default:
                                retVal = "Unknown";
                                break;
                        }
                        break;
                    // Six alliances take their wording from the tournament type as well as the
                    // match number. The same match 16 reads "Einstein Final 1" at a championship
                    // and "Final 1" anywhere else. Both tables stop at 18, so 19 and above read
                    // "Unknown".
                    case PlayoffSizeTypes.SixAlliance:
                        switch (tourneyType)
                        {
                            // Championship gives all 15 opening matches the Einstein prefix with
                            // their number, two finals, and match 18 as a single final tiebreaker.
                            case TournamentType.Championship:
                                switch (matchNumber)
                                {

                                    case 1:
                                        retVal = "Einstein 1";
                                        break;
                                    case 2:
                                        retVal = "Einstein 2";
                                        break;
                                    case 3:
                                        retVal = "Einstein 3";
                                        break;
                                    case 4:
                                        retVal = "Einstein 4";
                                        break;
                                    case 5:
                                        retVal = "Einstein 5";
                                        break;
                                    case 6:
                                        retVal = "Einstein 6";
                                        break;
                                    case 7:
                                        retVal = "Einstein 7";
                                        break;
                                    case 8:
                                        retVal = "Einstein 8";
                                        break;
                                    case 9:
                                        retVal = "Einstein 9";
                                        break;
                                    case 10:
                                        retVal = "Einstein 10";
                                        break;
                                    case 11:
                                        retVal = "Einstein 11";
                                        break;
                                    case 12:
                                        retVal = "Einstein 12";
                                        break;
                                    case 13:
                                        retVal = "Einstein 13";
                                        break;
                                    case 14:
                                        retVal = "Einstein 14";
                                        break;
                                    case 15:
                                        retVal = "Einstein 15";
                                        break;
                                    case 16:
                                        retVal = "Einstein Final 1";
                                        break;
                                    case 17:
                                        retVal = "Einstein Final 2";
                                        break;
                                    case 18:
                                        retVal = "Einstein Final Tiebreaker";
                                        break;
                                    default:
                                        retVal = "Unknown";
                                        break;
                                }
                                break;
                            // Every other tournament type, including any value not listed, names
                            // matches 1 to 15 as round-robin matches. These fit the six-alliance
                            // pairing table, in which each pair of alliances meets exactly once in
                            // those 15 matches.
                            default:
                                switch (matchNumber)
                                {
                                    case 1:
                                        retVal = "Round Robin 1";
                                        break;
                                    case 2:
                                        retVal = "Round Robin 2";
                                        break;
                                    case 3:
                                        retVal = "Round Robin 3";
                                        break;
                                    case 4:
                                        retVal = "Round Robin 4";
                                        break;
                                    case 5:
                                        retVal = "Round Robin 5";
                                        break;
                                    case 6:
                                        retVal = "Round Robin 6";
                                        break;
                                    case 7:
                                        retVal = "Round Robin 7";
                                        break;
                                    case 8:
                                        retVal = "Round Robin 8";
                                        break;
                                    case 9:
                                        retVal = "Round Robin 9";
                                        break;
                                    case 10:
                                        retVal = "Round Robin 10";
                                        break;
                                    case 11:
                                        retVal = "Round Robin 11";
                                        break;
                                    case 12:
                                        retVal = "Round Robin 12";
                                        break;
                                    case 13:
                                        retVal = "Round Robin 13";
                                        break;
                                    case 14:
                                        retVal = "Round Robin 14";
                                        break;
                                    case 15:
                                        retVal = "Round Robin 15";
                                        break;
                                    case 16:
                                        retVal = "Final 1";
                                        break;
                                    case 17:
                                        retVal = "Final 2";
                                        break;
                                    case 18:
                                        retVal = "Final Tiebreaker";
                                        break;
                                    default:
                                        retVal = "Unknown";
                                        break;
                                }
                                break;
                        }
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Appends the play number after a colon to the label built by
        /// WLTGame_MatchNumberAndLevelToDescription. A replayed match keeps its base description
        /// and differs only in the suffix. The play number is not checked, so 0 or a negative value
        /// is printed as given.
        /// </summary>
        public static string WLTGame_MatchNumberPlayNumberAndLevelToDescription(int matchNumber, int playNumber, TournamentLevel tourneyLevel, PlayoffSizeTypes? numberOfAlliances, TournamentType tournType)
        {
            // Example: a playoff-level match 13 of an eight-alliance bracket, play 2, gives
            // "Semifinal 1:2"; a None-level match with play 1 gives "Match Test:1".
            return string.Format("{0}:{1}", WLTGame_MatchNumberAndLevelToDescription(matchNumber, tourneyLevel, numberOfAlliances, tournType), playNumber);
        }

        /// <summary>
        /// Converts the match number, and the type of playoffs to sublevel, and clarity of weather a tiebreak might be needed, and the maximum number of tiebreak matches to wait for.
        /// </summary>
        /// <param name="playoffSizeParam">The type of playoffs the server is currently using.</param>
        /// <param name="matchNumber">The match number to filter for.</param>
        /// <returns>
        /// A tuple with the following types: 
        /// PlayoffSublevel - The sublevel (OctoFinal, Quarterfinal, Semifinal, or Final)<para />
        /// int - The number of matches this sublevel is made up of<para />
        /// bool - Whether this match is part of a series that will have tiebreaks<para />
        /// int - The first match number of the tiebreak round<para />
        /// int - The last match number of the tiebreak round<para />
        /// bool - Whether this sublevel will have tiebreak rounds<para />
        /// </returns>
        public static Tuple<PlayoffSublevel, int, bool, int, int, bool> WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(PlayoffSizeTypes playoffSizeParam, int matchNumber)
        {
            // These starting values are what an unhandled bracket size returns: OctoFinal, zero
            // matches, no repeat, a 0 to 0 tiebreak window and tiebreakers reported as possible.
            PlayoffSublevel sublevelValue = PlayoffSublevel.OctoFinal;
            int numberOfMatchesInCurrentLevel = 0;
            int startOfTiebreaksMatchNumber = 0;
            int endOfTiebreaksMatchNumber = 0;
            // Set to true only for tiebreak matches and for the last final match and those after
            // it. Ordinary series matches leave it false.
            bool thisSeriesRepeats = false;
            // True by default. Only the six-alliance opening stage clears it, and that stage sets
            // no tiebreak window.
            bool doesRoundHaveTieBreakers = true;

            // Each size tests match numbers from the highest threshold down, so the first band
            // that fits wins. Reordering an if chain would misclassify later matches. For example,
            // match 45 of sixteen alliances also passes the semifinal test of 37 or more.
            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    // Sixteen alliances, example match 20: it is below 43, 37 and 25, so it lands
                    // in the octofinal band with 16 matches. Because it is 17 or higher, it
                    // becomes a tiebreak: count 0, window 17 to 24, repeats true. Match 44 instead
                    // gives Final with count 2 and no window.
                    if (matchNumber >= 43)
                    {
                        sublevelValue = PlayoffSublevel.Final;
                        numberOfMatchesInCurrentLevel = 2;
                        // From match 45, the final counts a single match and marks it as
                        // repeating, but the tiebreak window stays 0 to 0. For finals the window
                        // fields therefore carry no information.
                        if (matchNumber >= 45)
                        {
                            numberOfMatchesInCurrentLevel = 1;
                            thisSeriesRepeats = true;
                        }
                    }
                    else if (matchNumber >= 37)
                    {
                        sublevelValue = PlayoffSublevel.SemiFinal;
                        numberOfMatchesInCurrentLevel = 4;
                        if (matchNumber >= 41)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 41;
                            endOfTiebreaksMatchNumber = 42;
                            thisSeriesRepeats = true;
                        }
                    }
                    else if (matchNumber >= 25)
                    {
                        sublevelValue = PlayoffSublevel.QuarterFinal;
                        numberOfMatchesInCurrentLevel = 8;
                        if (matchNumber >= 33)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 33;
                            endOfTiebreaksMatchNumber = 36;
                            thisSeriesRepeats = true;
                        }
                    }
                    else
                    {
                        sublevelValue = PlayoffSublevel.OctoFinal;
                        numberOfMatchesInCurrentLevel = 16;
                        if (matchNumber >= 17)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 17;
                            endOfTiebreaksMatchNumber = 24;
                            thisSeriesRepeats = true;
                        }
                    }
                    break;
                // Eight alliances, example match 10: it is not 19 or more and not 13 or more, so
                // it is QuarterFinal with 8 matches. Because it is 9 or more, the count drops to
                // 0, the window becomes 9 to 12 and repeats is true. Match 15 gives SemiFinal with
                // 4 matches and no window.
                case PlayoffSizeTypes.EightAlliance:
                    if (matchNumber >= 19)
                    {
                        sublevelValue = PlayoffSublevel.Final;
                        numberOfMatchesInCurrentLevel = 2;
                        if (matchNumber >= 21)
                        {
                            numberOfMatchesInCurrentLevel = 1;
                            thisSeriesRepeats = true;
                        }
                    }
                    else if (matchNumber >= 13)
                    {
                        sublevelValue = PlayoffSublevel.SemiFinal;
                        numberOfMatchesInCurrentLevel = 4;
                        if (matchNumber >= 17)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 17;
                            endOfTiebreaksMatchNumber = 18;
                            thisSeriesRepeats = true;
                        }
                    }
                    else
                    {
                        sublevelValue = PlayoffSublevel.QuarterFinal;
                        numberOfMatchesInCurrentLevel = 8;
                        if (matchNumber >= 9)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 9;
                            endOfTiebreaksMatchNumber = 12;
                            thisSeriesRepeats = true;
                        }
                    }
                    break;
                // Four alliances have no quarterfinal band. Anything under 7, including 0 or
                // negative numbers, counts as a semifinal, and 5 and 6 are flagged as the 5-to-6
                // tiebreak window.
                case PlayoffSizeTypes.FourAlliance:
                    if (matchNumber >= 7)
                    {
                        sublevelValue = PlayoffSublevel.Final;
                        numberOfMatchesInCurrentLevel = 2;
                        if (matchNumber >= 9)
                        {
                            numberOfMatchesInCurrentLevel = 1;
                            thisSeriesRepeats = true;
                        }
                    }
                    else
                    {
                        sublevelValue = PlayoffSublevel.SemiFinal;
                        numberOfMatchesInCurrentLevel = 4;
                        if (matchNumber >= 5)
                        {
                            numberOfMatchesInCurrentLevel = 0;
                            startOfTiebreaksMatchNumber = 5;
                            endOfTiebreaksMatchNumber = 6;
                            thisSeriesRepeats = true;
                        }
                    }
                    break;
                // Two alliances always report a three-match final with no tiebreak window and
                // repeats false, whatever the match number. Overtime matches 4 to 6 therefore look
                // the same as 1 to 3 in this result.
                case PlayoffSizeTypes.TwoAlliance:
                    sublevelValue = PlayoffSublevel.Final;
                    numberOfMatchesInCurrentLevel = 3;
                    break;
                // Six alliances: 16 and 17 are a two-match final, and 18 is a single repeating
                // match. Anything below 16 is the 15-match opening stage, reported as SemiFinal
                // with tiebreakers switched off.
                case PlayoffSizeTypes.SixAlliance:
                    if (matchNumber >= 16)
                    {
                        sublevelValue = PlayoffSublevel.Final;
                        numberOfMatchesInCurrentLevel = 2;
                        if (matchNumber >= 18)
                        {
                            numberOfMatchesInCurrentLevel = 1;
                            thisSeriesRepeats = true;
                        }
                    }
                    else
                    {
                        sublevelValue = PlayoffSublevel.SemiFinal;
                        doesRoundHaveTieBreakers = false;
                        numberOfMatchesInCurrentLevel = 15;
                    }
                    break;
            }

            // The items are, in order: sublevel, match count, repeats, tiebreak start, tiebreak
            // end, has-tiebreakers. Callers read them by position, and the two int pairs and two
            // bool pairs share types. Swapping constructor arguments would still compile but would
            // silently change what each item means.
            return new Tuple<PlayoffSublevel, int, bool, int, int, bool>(sublevelValue, numberOfMatchesInCurrentLevel, thisSeriesRepeats, startOfTiebreaksMatchNumber, endOfTiebreaksMatchNumber, doesRoundHaveTieBreakers);
        }

        /// <summary>
        /// Given the type of playoffs, and allianceParam, and sublevelParam, returns the series (1-8) for that alliance in that sublevel.
        /// </summary>
        /// <param name="sublevelParam">The sublevel in the playoff bracket.</param>
        /// <param name="allianceParam">The alliance to determine the series and color.</param>
        /// <returns></returns>
        public static Tuple<AllianceType, int> WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel sublevelParam, int allianceParam)
        {
            // Starts as None and 0. The caller gets these for an alliance number outside 1 to 16,
            // or for a sublevel with no table.
            AllianceType alliance8Level = AllianceType.None;
            int series8Level = 0;

            // Each sublevel table maps all sixteen alliance numbers, so a number keeps a defined
            // colour and series at every stage. The result depends only on the sublevel and the
            // alliance number, not on the bracket size.
            switch (sublevelParam)
            {
                // Octofinals put alliance a and 17 - a in the same series on opposite colours,
                // with the lower number on red. For example, 1 and 16 share series 1, and 2 and 15
                // share series 5. Series 1 agrees with the first-round lookup, which seats 1 on
                // red and 16 on blue in match 1.
                case PlayoffSublevel.OctoFinal:
                    switch (allianceParam)
                    {
                        case 1:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 2:
                            alliance8Level = AllianceType.Red;
                            series8Level = 5;
                            break;
                        case 3:
                            alliance8Level = AllianceType.Red;
                            series8Level = 7;
                            break;
                        case 4:
                            alliance8Level = AllianceType.Red;
                            series8Level = 3;
                            break;
                        case 5:
                            alliance8Level = AllianceType.Red;
                            series8Level = 4;
                            break;
                        case 6:
                            alliance8Level = AllianceType.Red;
                            series8Level = 8;
                            break;
                        case 7:
                            alliance8Level = AllianceType.Red;
                            series8Level = 6;
                            break;
                        case 8:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 9:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 10:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 6;
                            break;
                        case 11:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 8;
                            break;
                        case 12:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 4;
                            break;
                        case 13:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 3;
                            break;
                        case 14:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 7;
                            break;
                        case 15:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 5;
                            break;
                        case 16:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                    }
                    break;
                // Quarterfinals put a and 9 - a in one series for alliances 1 to 8: 1 and 8 share
                // series 1, and 4 and 5 share series 2. Alliances 9 to 16 copy the entry of 17 -
                // a, so 9 gets the same entry as 8 and 16 the same as 1. For eight alliances this
                // agrees with the first-round table: match 2 seats 4 on red and 5 on blue, in
                // series 2.
                case PlayoffSublevel.QuarterFinal:
                    switch (allianceParam)
                    {
                        case 1:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 2:
                            alliance8Level = AllianceType.Red;
                            series8Level = 3;
                            break;
                        case 3:
                            alliance8Level = AllianceType.Red;
                            series8Level = 4;
                            break;
                        case 4:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 5:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 6:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 4;
                            break;
                        case 7:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 3;
                            break;
                        case 8:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 9:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 10:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 3;
                            break;
                        case 11:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 4;
                            break;
                        case 12:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 13:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 14:
                            alliance8Level = AllianceType.Red;
                            series8Level = 4;
                            break;
                        case 15:
                            alliance8Level = AllianceType.Red;
                            series8Level = 3;
                            break;
                        case 16:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                    }
                    break;
                // Semifinals repeat a pattern every eight alliances. Alliances 1 to 4 get red 1,
                // red 2, blue 2 and blue 1, so a and 5 - a share a series. Alliances 5 to 8 mirror
                // that order, and 9 to 16 repeat 1 to 8. Four-alliance match 1 seats 1 on red and
                // 4 on blue, the same as series 1 here.
                case PlayoffSublevel.SemiFinal:
                    switch (allianceParam)
                    {
                        case 1:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 2:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 3:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 4:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 5:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 6:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 7:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 8:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 9:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 10:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 11:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 12:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 13:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 14:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 2;
                            break;
                        case 15:
                            alliance8Level = AllianceType.Red;
                            series8Level = 2;
                            break;
                        case 16:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                    }
                    break;
                // The final has a single series, so every entry returns series 1. Colours follow a
                // cycle of four: red, blue, blue, red. This places 1 on red and 2 on blue, as the
                // two-alliance first-round table does.
                case PlayoffSublevel.Final:
                    switch (allianceParam)
                    {
                        case 1:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 2:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 3:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 4:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 5:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 6:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 7:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 8:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 9:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 10:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 11:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 12:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 13:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                        case 14:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 15:
                            alliance8Level = AllianceType.Blue;
                            series8Level = 1;
                            break;
                        case 16:
                            alliance8Level = AllianceType.Red;
                            series8Level = 1;
                            break;
                    }
                    break;
            }

            return new Tuple<AllianceType, int>(alliance8Level, series8Level);
        }

        /// <summary>
        /// Given the type of sublevel, and the playoffSize, get the inclusive range of the match numbers associated with it.
        /// </summary>
        /// <param name="playoffSizeParam">The type of playoffs.</param>
        /// <param name="sublevelParam">The playoff sublevel.</param>
        /// <returns>Returns a tuple of {'start inclusive range', 'end inclusive range'}</returns>
        public static Tuple<int, int> WLTGame_GetInclusiveMatchRangeForSublevel(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
        {
            // Both stay 0 when the size has no such sublevel, such as a quarterfinal in a
            // four-alliance bracket. A 0-to-0 range therefore means the sublevel does not exist
            // for that size.
            int first = 0;
            int last = 0;

            // The ranges are inclusive and, for every listed size, cover the whole schedule
            // without gaps or overlap. For example, sixteen alliances run 1 to 24, 25 to 36, 37 to
            // 42 and 43 to 48, so the final band includes the three overtime matches.
            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.OctoFinal:
                            first = 1;
                            last = 24;
                            break;
                        case PlayoffSublevel.QuarterFinal:
                            first = 25;
                            last = 36;
                            break;
                        case PlayoffSublevel.SemiFinal:
                            first = 37;
                            last = 42;
                            break;
                        case PlayoffSublevel.Final:
                            first = 43;
                            last = 48;
                            break;
                    }
                    break;
                case PlayoffSizeTypes.EightAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.QuarterFinal:
                            first = 1;
                            last = 12;
                            break;
                        case PlayoffSublevel.SemiFinal:
                            first = 13;
                            last = 18;
                            break;
                        case PlayoffSublevel.Final:
                            first = 19;
                            last = 24;
                            break;
                    }
                    break;
                case PlayoffSizeTypes.FourAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                            first = 1;
                            last = 6;
                            break;
                        case PlayoffSublevel.Final:
                            first = 7;
                            last = 12;
                            break;
                    }
                    break;
                // Six alliances report the 15-match opening stage as SemiFinal, the sublevel
                // WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches assigns
                // below match 16. Their final, 16 to 18, has no overtime band inside it.
                case PlayoffSizeTypes.SixAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                            first = 1;
                            last = 15;
                            break;
                        case PlayoffSublevel.Final:
                            first = 16;
                            last = 18;
                            break;
                    }
                    break;
                // Two alliances have only a final, matches 1 to 6, which contains overtime matches
                // 4 to 6; any other sublevel gives 0 to 0.
                case PlayoffSizeTypes.TwoAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.Final:
                            first = 1;
                            last = 6;
                            break;
                    }
                    break;
            }

            return new Tuple<int, int>(first, last);
        }

        /// <summary>
        /// Returns an inclusive match number values of the overtime rounds.
        /// </summary>
        /// <param name="playoffSizeParam">The playoff size type of current match play.</param>
        /// <returns>Returns a tuple of {'start inclusive number', 'end inclusive number'}</returns>
        public static Tuple<int, int> WLTGame_GetInclusiveMatchRangeForOvertimeMatches(PlayoffSizeTypes playoffSizeParam)
        {
            // For the four sizes listed below, overtime is three matches ending at the last number
            // of that size's final band from WLTGame_GetInclusiveMatchRangeForSublevel. For
            // example, eight alliances have a final of 19 to 24 and overtime of 22 to 24.
            int first = 0;
            int last = 0;

            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    first = 46;
                    last = 48;
                    break;
                case PlayoffSizeTypes.EightAlliance:
                    first = 22;
                    last = 24;
                    break;
                case PlayoffSizeTypes.FourAlliance:
                    first = 10;
                    last = 12;
                    break;
                case PlayoffSizeTypes.TwoAlliance:
                    first = 4;
                    last = 6;
                    break;
                // Six alliances and any other size get 0 to 0, meaning no overtime matches. A
                // caller testing first <= n <= last finds no match, because match numbers start at
                // 1.
                default:
                    first = 0;
                    last = 0;
                    break;
            }

            return new Tuple<int, int>(first, last);
        }

        /// <summary>
        /// Lists every match number a series can use in a sublevel, tiebreak and overtime slots
        /// included, in ascending order. Opening-round series step by the number of series in that
        /// round. For example, eight-alliance quarterfinal series 3 is 3, 7 and 11, four apart
        /// because that round has four series.
        /// </summary>
        public static List<int> WLTGame_PlayoffInfoToMatchNumbers(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam, int series)
        {
            // Starts empty and is replaced only when a case matches. An unknown size, sublevel or
            // series number therefore yields an empty list, never null.
            List<int> retVal = new List<int>();

            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.OctoFinal:
                            // Octofinal series s uses s, s+8 and s+16. A series number outside 1
                            // to 8 matches nothing and leaves the list empty.
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 1, 9, 17 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 2, 10, 18 };
                                    break;
                                case 3:
                                    retVal = new List<int>() { 3, 11, 19 };
                                    break;
                                case 4:
                                    retVal = new List<int>() { 4, 12, 20 };
                                    break;
                                case 5:
                                    retVal = new List<int>() { 5, 13, 21 };
                                    break;
                                case 6:
                                    retVal = new List<int>() { 6, 14, 22 };
                                    break;
                                case 7:
                                    retVal = new List<int>() { 7, 15, 23 };
                                    break;
                                case 8:
                                    retVal = new List<int>() { 8, 16, 24 };
                                    break;
                            }
                            break;
                        // Sixteen-alliance quarterfinals start at 25 and step by 4, and semifinals
                        // start at 37 and step by 2. The third entry of each series falls in the
                        // tiebreak band of the description table, for example 33 for quarterfinal
                        // series 1.
                        case PlayoffSublevel.QuarterFinal:
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 25, 29, 33 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 26, 30, 34 };
                                    break;
                                case 3:
                                    retVal = new List<int>() { 27, 31, 35 };
                                    break;
                                case 4:
                                    retVal = new List<int>() { 28, 32, 36 };
                                    break;
                            }
                            break;
                        case PlayoffSublevel.SemiFinal:
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 37, 39, 41 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 38, 40, 42 };
                                    break;
                            }
                            break;
                        case PlayoffSublevel.Final:
                            // The final ignores the series argument and returns all six match
                            // numbers, overtime included.
                            retVal = new List<int>() { 43, 44, 45, 46, 47, 48 };
                            break;
                    }
                    break;
                case PlayoffSizeTypes.EightAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.QuarterFinal:
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 1, 5, 9 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 2, 6, 10 };
                                    break;
                                case 3:
                                    retVal = new List<int>() { 3, 7, 11 };
                                    break;
                                case 4:
                                    retVal = new List<int>() { 4, 8, 12 };
                                    break;
                            }
                            break;
                        case PlayoffSublevel.SemiFinal:
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 13, 15, 17 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 14, 16, 18 };
                                    break;
                            }
                            break;
                        case PlayoffSublevel.Final:
                            retVal = new List<int>() { 19, 20, 21, 22, 23, 24 };
                            break;
                    }
                    break;
                case PlayoffSizeTypes.FourAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                            switch (series)
                            {
                                case 1:
                                    retVal = new List<int>() { 1, 3, 5 };
                                    break;
                                case 2:
                                    retVal = new List<int>() { 2, 4, 6 };
                                    break;
                            }
                            break;
                        case PlayoffSublevel.Final:
                            retVal = new List<int>() { 7, 8, 9, 10, 11, 12 };
                            break;
                    }
                    break;
                // Six alliances list only their final. The 15 opening matches are not split into
                // series, so asking for SemiFinal returns an empty list.
                case PlayoffSizeTypes.SixAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.Final:
                            retVal = new List<int>() { 16, 17, 18 };
                            break;
                    }
                    break;
                case PlayoffSizeTypes.TwoAlliance:
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.Final:
                            retVal = new List<int>() { 1, 2, 3, 4, 5, 6 };
                            break;
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Reports whether the process runs under Service Fabric by checking for the
        /// Fabric_ApplicationName environment variable, which that runtime sets for the services it
        /// hosts. Only whether the variable is present matters; its content is ignored.
        /// </summary>
        public static bool IsServiceFabric()
        {
            // Read fresh on every call with no caching, so the next call sees any change to the
            // process environment.
            string appName = Environment.GetEnvironmentVariable("Fabric_ApplicationName");
            if (appName == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Builds a new list on each call, so a caller that changes it does not affect later
        /// callers. Each entry pairs a service name with a flag: three are true and two are false,
        /// and the order is kept as written.
        /// </summary>
        public static List<Tuple<string, bool>> RALVIDORServiceNames()
        {
            List<Tuple<string, bool>> retVal = new List<Tuple<string, bool>>() {
                new Tuple<string, bool>("RALVIDOR.WindowsServices.SignalR", true),
                new Tuple<string, bool>("RALVIDOR.WindowsServices.Base", true),
                new Tuple<string, bool>("RALVIDOR.FieldServer.Web", true),
                new Tuple<string, bool>("RALVIDOR.WindowsServices.Extended", false),
                new Tuple<string, bool>("RALVIDOR.WindowsServices.Extended64", false),//32/64 bit software mush have this differentiation
            };

            return retVal;
        }
    }
}
