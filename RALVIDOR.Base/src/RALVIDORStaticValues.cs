/*
 * Holds fixed playoff-bracket lookup tables and a few global helpers as static members of one
 * static class with no instance state. For brackets of two, four, six, eight or sixteen alliances,
 * the methods convert between match numbers, rounds, series, alliance seeds and field colors, and
 * they produce display labels. All the tables share one match numbering. Each round fills a
 * contiguous block of numbers, the series in a round take turns match by match, and in rounds
 * before the final the third match of every series falls in the round's tiebreak block. The
 * methods never call each other, so they stay consistent only because their hand-written tables
 * agree.
 */
using System.Collections.Generic;
using System;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System.Windows.Forms;

namespace RALVIDOR.Base 
{
    /// <summary>
    /// Global static values and convenience functions for common use cases
    /// </summary>
    public static class RALVIDORStaticValues
    {
        /// <summary>
        /// Turns a field-type enum value into a match number by counting down from 1000, so
        /// distinct enum values give distinct results.
        /// </summary>
        public static int GetTestMatchNumber(FieldTypes param)
        {
            // For a field type whose underlying value is 2 this gives 998; because the enum value
            // is subtracted, values of 1000 or more would give 0 or a negative number.
            return 1000 - (int)param;
        }

        /// <summary>
        /// Maintain this really well
        /// </summary>
        public static int CurrentSeason => 2018;

        /// <summary>
        /// Not sure what modifier always fires at the start of a match, but this key will be used with that ours
        /// Make blank to turn it off
        /// </summary>
        public static Keys HQModifierKey
        { get { return Keys.Control; } }

        /// <summary>
        /// Returns how many playoff matches a bracket size schedules before overtime. Each count
        /// equals the match number that the description method labels "Final 3" ("Einstein Final
        /// Tiebreaker" for six alliances), so the three overtime numbers in the final ranges are
        /// left out. For sixteen alliances, 45 is 24 octofinal + 12 quarterfinal + 6 semifinal + 3
        /// final matches; eight gives 12 + 6 + 3 = 21.
        /// </summary>
        public static int NumberOfPlayoffMatches(PlayoffSizeTypes numberOfAlliances)
        {
            // Any size not matched by name, including an integer cast to the enum that names no
            // member, falls to the discard arm and is counted like an eight-alliance bracket.
            return numberOfAlliances switch
            {
                PlayoffSizeTypes.TwoAlliance   => 3 ,  //Final: 3v3 best two out of three
                PlayoffSizeTypes.FourAlliance  => 9 ,  //Semifinal: 3v3 best two out of three, Final: 3v3 best two out of three
                PlayoffSizeTypes.SixAlliance   => 18,  //Semifinal: 3v3 best two out of three, Final: 5v5 best two out of three
                PlayoffSizeTypes.EightAlliance => 21,  //Quarterfinal: 2v2 series, Semifinal: 3v3 best two out of three, Final: 3v3 best two out of three
                PlayoffSizeTypes.SixteenAlliance => 45, //Octofinal: 2v2x2 best three out of five, then Quarterfinal: 2v2x3 best two out of three, Semifinal: 3v3x2 best two out of three, Final 3v3x3 best two out of three
                _ => 21,
            };
        }

        /// <summary>
        /// Returns the seed number of the alliance that plays on the given color in a first-round
        /// playoff match. The result comes from hard-coded pairings, not arithmetic: the two, four,
        /// eight and sixteen alliance brackets assign seeds by series, while the six-alliance
        /// bracket uses a round-robin table. An unknown match number, or a color other than Blue or
        /// Red, gives 0, and a playoff size not listed throws. Example: EightAlliance, match 6, Red
        /// reaches the case for 2, 6 and 10 and returns 5.
        /// </summary>
        public static int WLTGame_PlayoffFirstRoundMatchNumberAndPlayoffTypeToAllianceNumber(PlayoffSizeTypes playoffTypeParam, int matchNumber, AllianceType alliance)
        {
            // Stays 0 when no case matches, so 0 is the result for out-of-range match numbers or
            // other colors; every seed in the tables is 1 or more.
            int partner = 0;

            // Picks the bracket first and then the color, because the same match number means
            // different pairings in different bracket sizes.
            switch (playoffTypeParam)
            {
                // Sixteen alliances: match numbers m, m + 8 and m + 16 (m from 1 to 8) are the
                // three matches of octofinal series m, so each case groups them. These groups
                // equal the OctoFinal lists that WLTGame_PlayoffInfoToMatchNumbers returns for
                // series 1 to 8.
                case PlayoffSizeTypes.SixteenAlliance:
                    if (alliance == AllianceType.Blue)
                    {
                        // Blue seeds in series order are 1, 8, 4, 5, 2, 7, 3, 6, all from the
                        // upper half of the seeds.
                        switch (matchNumber)
                        {
                            // Example: match 17 is the third match of series 1, so it gives seed
                            // 1, the same as matches 1 and 9.
                            case 1:
                            case 9:
                            case 17:
                                partner = 1;
                                break;
                            case 2:
                            case 10:
                            case 18:
                                partner = 8;
                                break;
                            case 3:
                            case 11:
                            case 19:
                                partner = 4;
                                break;
                            case 4:
                            case 12:
                            case 20:
                                partner = 5;
                                break;
                            case 5:
                            case 13:
                            case 21:
                                partner = 2;
                                break;
                            case 6:
                            case 14:
                            case 22:
                                partner = 7;
                                break;
                            case 7:
                            case 15:
                            case 23:
                                partner = 3;
                                break;
                            case 8:
                            case 16:
                            case 24:
                                partner = 6;
                                break;
                        }
                    }
                    else if (alliance == AllianceType.Red)
                    {
                        // Each Red seed here is 17 minus the Blue seed of the same match; for
                        // example, match 2 has Blue 8 against Red 9.
                        // WLTGame_GetColorSeriesForAllianceInSublevel with OctoFinal gives these
                        // seeds the same colors and series.
                        switch (matchNumber)
                        {
                            case 1:
                            case 9:
                            case 17:
                                partner = 16;
                                break;
                            case 2:
                            case 10:
                            case 18:
                                partner = 9;
                                break;
                            case 3:
                            case 11:
                            case 19:
                                partner = 13;
                                break;
                            case 4:
                            case 12:
                            case 20:
                                partner = 12;
                                break;
                            case 5:
                            case 13:
                            case 21:
                                partner = 15;
                                break;
                            case 6:
                            case 14:
                            case 22:
                                partner = 10;
                                break;
                            case 7:
                            case 15:
                            case 23:
                                partner = 14;
                                break;
                            case 8:
                            case 16:
                            case 24:
                                partner = 11;
                                break;
                        }
                    }
                    // Leaves the outer switch so the result reaches the shared return; a match
                    // number above 24, or a color such as None, leaves partner at 0.
                    break;
                // Eight alliances: matches m, m + 4 and m + 8 form quarterfinal series m, the same
                // grouping as the QuarterFinal lists from WLTGame_PlayoffInfoToMatchNumbers.
                case PlayoffSizeTypes.EightAlliance:
                    if (alliance == AllianceType.Blue)
                    {
                        // Blue seeds by series are 1, 4, 2, 3.
                        switch (matchNumber)
                        {
                            case 1:
                            case 5:
                            case 9:
                                partner = 1;
                                break;
                            case 2:
                            case 6:
                            case 10:
                                partner = 4;
                                break;
                            case 3:
                            case 7:
                            case 11:
                                partner = 2;
                                break;
                            case 4:
                            case 8:
                            case 12:
                                partner = 3;
                                break;
                        }
                    }
                    else if (alliance == AllianceType.Red)
                    {
                        // The Red seed is 9 minus the Blue seed: series 1 is 1 against 8, series 2
                        // is 4 against 5, series 3 is 2 against 7, and series 4 is 3 against 6.
                        switch (matchNumber)
                        {
                            case 1:
                            case 5:
                            case 9:
                                partner = 8;
                                break;
                            case 2:
                            case 6:
                            case 10:
                                partner = 5;
                                break;
                            case 3:
                            case 7:
                            case 11:
                                partner = 7;
                                break;
                            case 4:
                            case 8:
                            case 12:
                                partner = 6;
                                break;
                        }
                    }
                    break;
                // Four alliances: odd matches 1, 3 and 5 are semifinal series 1, and even matches
                // 2, 4 and 6 are series 2, the same grouping as the SemiFinal lists elsewhere in
                // this class.
                case PlayoffSizeTypes.FourAlliance:
                    if (alliance == AllianceType.Blue)
                    {
                        // Seed 1 plays series 1 and seed 2 plays series 2, both on Blue.
                        switch (matchNumber)
                        {
                            case 1:
                            case 3:
                            case 5:
                                partner = 1;
                                break;
                            case 2:
                            case 4:
                            case 6:
                                partner = 2;
                                break;
                        }
                    }
                    else if (alliance == AllianceType.Red)
                    {
                        // Red is 5 minus the Blue seed, giving 1 against 4 and 2 against 3.
                        switch (matchNumber)
                        {
                            case 1:
                            case 3:
                            case 5:
                                partner = 4;
                                break;
                            case 2:
                            case 4:
                            case 6:
                                partner = 3;
                                break;
                        }
                    }
                    break;
                // Two alliances play a single final series, so matches 1 through 5 all put seed 1
                // on Blue. Match 6, which the range methods include in the final, has no case and
                // gives 0.
                case PlayoffSizeTypes.TwoAlliance:
                    if (alliance == AllianceType.Blue)
                    {
                        switch (matchNumber)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                partner = 1;
                                break;
                        }
                    }
                    else if (alliance == AllianceType.Red)
                    {
                        // Seed 2 is on Red for every match from 1 to 5.
                        switch (matchNumber)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                partner = 2;
                                break;
                        }
                    }
                    break;
                // Six alliances use a round robin instead of series. Matches 1 to 15 cover each of
                // the 15 pairs of seeds exactly once, so each seed plays five matches; for
                // example, match 1 is 1 against 2 and match 15 is 6 against 4. The cases here
                // return at once instead of setting partner.
                case PlayoffSizeTypes.SixAlliance:
                    if (alliance == AllianceType.Blue)
                    {
                        // Colors are not fixed per seed here: seed 1 is Blue in matches 1, 4 and 7
                        // and Red in matches 10 and 13.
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
                    }
                    else if (alliance == AllianceType.Red)
                    {
                        // Red side of the same 15 matches; for any match from 1 to 15 the Red seed
                        // differs from the Blue one, e.g. match 9 gives Blue 2 and Red 3.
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
                    }
                    // Reached only when the six-alliance switches find no case, such as match 16
                    // or above, so the method then returns 0.
                    break;
                default:
                    // Any playoff size outside the five listed, such as an integer cast to the
                    // enum, ends here with a general Exception instead of a 0 result, so callers
                    // that pass unchecked sizes must be ready to catch it.
                    throw new Exception("Invalid parameters, could not determine alliance info."); ;
            }            

            // Shared exit for every size except six; the value is the seed chosen above, or 0.
            return partner;
        }

        /// <summary>
        /// Builds a readable label for a match. Outside the playoffs the label is the tournament
        /// level's enum name, a space and the number. In the playoffs the label comes from a fixed
        /// table chosen by bracket size, and any number outside that table gives "Unknown". When no
        /// size is passed, or the size is EightAlliance or unlisted, the eight-alliance table after
        /// the size switch is used. Example: Playoffs, SixteenAlliance, 34 gives "Tiebreaker 2".
        /// </summary>
        public static string WLTGame_MatchNumberAndLevelToDescription(int matchNumber, TournamentLevel tourneyLevel, PlayoffSizeTypes? numberOfAlliances = null)
        {
            string description = "";

            // Any level other than Playoffs takes this branch and ignores numberOfAlliances; the
            // text comes from the enum's ToString, so renaming an enum member changes the label.
            if (tourneyLevel != TournamentLevel.Playoffs)
            {
                description = tourneyLevel.ToString() + " " + matchNumber.ToString();
            }
            else
            {
                // A null size skips the size switch and goes straight to the eight-alliance table
                // below.
                if (numberOfAlliances.HasValue)
                {
                    // Sizes with their own table return from inside their case; only the default
                    // arm breaks out to the shared table.
                    switch (numberOfAlliances.Value)
                    {
                        case PlayoffSizeTypes.TwoAlliance    :
                        {
                            // Two-alliance final: matches 1 to 5 are labelled Final 1 to Final 5,
                            // with no separate tiebreak or overtime names; 0, 6 and above give
                            // "Unknown".
                            switch (matchNumber)
                            {
                                case 1:
                                    description = "Final 1";
                                    break;
                                case 2:
                                    description = "Final 2";
                                    break;
                                case 3:
                                    description = "Final 3";
                                    break;
                                case 4:
                                    description = "Final 4";
                                    break;
                                case 5:
                                    description = "Final 5";
                                    break;
                                default:
                                    description = "Unknown";
                                    break;
                            }  
                            // Returns here so the eight-alliance table below cannot overwrite the
                            // label.
                            return description;
                        }
                        case PlayoffSizeTypes.FourAlliance   :
                        {
                            // Four-alliance layout: 1–4 semifinals, 5–6 semifinal tiebreakers, 7–9
                            // finals, 10–12 overtime. These blocks match the SemiFinal range 1–6
                            // and the Final range 7–12 from
                            // WLTGame_GetInclusiveMatchRangeForSublevel.
                            switch (matchNumber)
                            {
                                case 1:
                                    description = "Semifinal 1";
                                    break;
                                case 2:
                                    description = "Semifinal 2";
                                    break;
                                case 3:
                                    description = "Semifinal 3";
                                    break;
                                case 4:
                                    description = "Semifinal 4";
                                    break;
                                case 5:
                                    // Matches 5 and 6 are the third matches of semifinal series 1
                                    // and 2 (lists 1, 3, 5 and 2, 4, 6), which is why they get
                                    // tiebreaker names.
                                    description = "Tiebreaker 1";
                                    break;
                                case 6:
                                    description = "Tiebreaker 2";
                                    break;
                                case 7:
                                    description = "Final 1";
                                    break;
                                case 8:
                                    description = "Final 2";
                                    break;
                                case 9:
                                    description = "Final 3";
                                    break;
                                case 10:
                                    description = "Overtime 1";
                                    break;
                                case 11:
                                    description = "Overtime 2";
                                    break;
                                case 12:
                                    description = "Overtime 3";
                                    break;
                                default:
                                    description = "Unknown";
                                    break;
                            }
                            return description;
                        }                        
                        case PlayoffSizeTypes.SixAlliance    :
                        {
                            // Six-alliance layout: the 15 round-robin matches are Einstein 1 to
                            // 15, followed by two final matches and one final tiebreaker. This
                            // matches the ranges 1–15 and 16–18 used elsewhere in this class.
                            switch (matchNumber)
                            {
                                case 1:
                                    description = "Einstein 1";
                                    break;
                                case 2:
                                    description = "Einstein 2";
                                    break;
                                case 3:
                                    description = "Einstein 3";
                                    break;
                                case 4:
                                    description = "Einstein 4";
                                    break;
                                case 5:
                                    description = "Einstein 5";
                                    break;
                                case 6:
                                    description = "Einstein 6";
                                    break;
                                case 7:
                                    description = "Einstein 7";
                                    break;
                                case 8:
                                    description = "Einstein 8";
                                    break;
                                case 9:
                                    description = "Einstein 9";
                                    break;
                                case 10:
                                    description = "Einstein 10";
                                    break;
                                case 11:
                                    description = "Einstein 11";
                                    break;
                                case 12:
                                    description = "Einstein 12";
                                    break;
                                case 13:
                                    description = "Einstein 13";
                                    break;
                                case 14:
                                    description = "Einstein 14";
                                    break;
                                case 15:
                                    description = "Einstein 15";
                                    break;
                                case 16:
                                    description = "Einstein Final 1";
                                    break;
                                case 17:
                                    description = "Einstein Final 2";
                                    break;
                                case 18:
                                    description = "Einstein Final Tiebreaker";
                                    break;
                                default:
                                    description = "Unknown";
                                    break;
                            }
                            return description;
                        }
                        case PlayoffSizeTypes.SixteenAlliance   :
                        {
                            // Sixteen-alliance layout in blocks: 1–16 octofinals, 17–24 octofinal
                            // tiebreakers, 25–32 quarterfinals, 33–36 quarterfinal tiebreakers,
                            // 37–40 semifinals, 41–42 semifinal tiebreakers, 43–45 finals and
                            // 46–48 overtime.
                            switch (matchNumber)
                            {
                                case 1:
                                    description = "Octofinal 1";
                                    break;
                                case 2:
                                    description = "Octofinal 2";
                                    break;
                                case 3:
                                    description = "Octofinal 3";
                                    break;
                                case 4:
                                    description = "Octofinal 4";
                                    break;
                                case 5:
                                    description = "Octofinal 5";
                                    break;
                                case 6:
                                    description = "Octofinal 6";
                                    break;
                                case 7:
                                    description = "Octofinal 7";
                                    break;
                                case 8:
                                    description = "Octofinal 8";
                                    break;
                                case 9:
                                    description = "Octofinal 9";
                                    break;
                                case 10:
                                    description = "Octofinal 10";
                                    break;
                                case 11:
                                    description = "Octofinal 11";
                                    break;
                                case 12:
                                    description = "Octofinal 12";
                                    break;
                                case 13:
                                    description = "Octofinal 13";
                                    break;
                                case 14:
                                    description = "Octofinal 14";
                                    break;
                                case 15:
                                    description = "Octofinal 15";
                                    break;
                                case 16:
                                    description = "Octofinal 16";
                                    break;
                                case 17:
                                    // Tiebreaker numbering restarts in each round, so "Tiebreaker
                                    // 1" is produced for matches 17, 33 and 41; a label cannot be
                                    // turned back into a match number without knowing the round.
                                    description = "Tiebreaker 1";
                                    break;
                                case 18:
                                    description = "Tiebreaker 2";
                                    break;
                                case 19:
                                    description = "Tiebreaker 3";
                                    break;
                                case 20:
                                    description = "Tiebreaker 4";
                                    break;
                                case 21:
                                    description = "Tiebreaker 5";
                                    break;
                                case 22:
                                    description = "Tiebreaker 6";
                                    break;
                                case 23:
                                    description = "Tiebreaker 7";
                                    break;
                                case 24:
                                    description = "Tiebreaker 8";
                                    break;
                                case 25:
                                    // Quarterfinal label numbers restart at 1 for match 25, so the
                                    // label number is the match number minus 24; match 29, the
                                    // second match of quarterfinal series 1, reads "Quarterfinal
                                    // 5".
                                    description = "Quarterfinal 1";
                                    break;
                                case 26:
                                    description = "Quarterfinal 2";
                                    break;
                                case 27:
                                    description = "Quarterfinal 3";
                                    break;
                                case 28:
                                    description = "Quarterfinal 4";
                                    break;
                                case 29:
                                    description = "Quarterfinal 5";
                                    break;
                                case 30:
                                    description = "Quarterfinal 6";
                                    break;
                                case 31:
                                    description = "Quarterfinal 7";
                                    break;
                                case 32:
                                    description = "Quarterfinal 8";
                                    break;
                                case 33:
                                    description = "Tiebreaker 1";
                                    break;
                                case 34:
                                    description = "Tiebreaker 2";
                                    break;
                                case 35:
                                    description = "Tiebreaker 3";
                                    break;
                                case 36:
                                    description = "Tiebreaker 4";
                                    break;
                                case 37:
                                    description = "Semifinal 1";
                                    break;
                                case 38:
                                    description = "Semifinal 2";
                                    break;
                                case 39:
                                    description = "Semifinal 3";
                                    break;
                                case 40:
                                    description = "Semifinal 4";
                                    break;
                                case 41:
                                    description = "Tiebreaker 1";
                                    break;
                                case 42:
                                    description = "Tiebreaker 2";
                                    break;
                                case 43:
                                    description = "Final 1";
                                    break;
                                case 44:
                                    description = "Final 2";
                                    break;
                                case 45:
                                    description = "Final 3";
                                    break;
                                case 46:
                                    // Matches 46 to 48 are the range that
                                    // WLTGame_GetInclusiveMatchRangeForOvertimeMatches returns for
                                    // this size.
                                    description = "Overtime 1";
                                    break;
                                case 47:
                                    description = "Overtime 2";
                                    break;
                                case 48:
                                    description = "Overtime 3";
                                    break;
                                default:
                                    description = "Unknown";
                                    break;
                            }
                            return description;
                        }
                        // EightAlliance and any unlisted size break out here and use the shared
                        // table below.
                        default:
                            //we will use the >8 function
                            break;
                    }
                }

                // Eight-alliance layout, also used when no size applies: 1–8 quarterfinals, 9–12
                // quarterfinal tiebreakers, 13–16 semifinals, 17–18 semifinal tiebreakers, 19–21
                // finals and 22–24 overtime, matching the EightAlliance ranges from the range
                // methods.
                switch (matchNumber)
                {
                    case 1:
                        description = "Quarterfinal 1";
                        break;
                    case 2:
                        description = "Quarterfinal 2";
                        break;
                    case 3:
                        description = "Quarterfinal 3";
                        break;
                    case 4:
                        description = "Quarterfinal 4";
                        break;
                    case 5:
                        description = "Quarterfinal 5";
                        break;
                    case 6:
                        description = "Quarterfinal 6";
                        break;
                    case 7:
                        description = "Quarterfinal 7";
                        break;
                    case 8:
                        description = "Quarterfinal 8";
                        break;
                    case 9:
                        // Matches 9 to 12 are the third matches of quarterfinal series 1 to 4
                        // (lists 1, 5, 9 through 4, 8, 12).
                        description = "Tiebreaker 1";
                        break;
                    case 10:
                        description = "Tiebreaker 2";
                        break;
                    case 11:
                        description = "Tiebreaker 3";
                        break;
                    case 12:
                        description = "Tiebreaker 4";
                        break;
                    case 13:
                        description = "Semifinal 1";
                        break;
                    case 14:
                        description = "Semifinal 2";
                        break;
                    case 15:
                        description = "Semifinal 3";
                        break;
                    case 16:
                        description = "Semifinal 4";
                        break;
                    case 17:
                        description = "Tiebreaker 1";
                        break;
                    case 18:
                        description = "Tiebreaker 2";
                        break;
                    case 19:
                        // Final 3 is match 21, the same number NumberOfPlayoffMatches gives for
                        // eight alliances; the overtime labels follow it.
                        description = "Final 1";
                        break;
                    case 20:
                        description = "Final 2";
                        break;
                    case 21:
                        description = "Final 3";
                        break;
                    case 22:
                        description = "Overtime 1";
                        break;
                    case 23:
                        description = "Overtime 2";
                        break;
                    case 24:
                        description = "Overtime 3";
                        break;
                    default:
                        // Zero, negative numbers and numbers past 24 land here.
                        description = "Unknown";
                        break;
                }               
            }

            // Reached from the non-playoff branch and from the shared table; the sized tables have
            // already returned.
            return description;
        }

        /// <summary>
        /// Places a playoff match number within its bracket and returns a tuple: Item1 the round,
        /// Item2 the count held in nudgeDown, Item3 whether the match is flagged as overtime, and
        /// Item4 and Item5 the first and last numbers of the round's tiebreak block. Only lower
        /// bounds are tested, from the highest round down, so numbers past the last range land in
        /// the final, and zero or negative numbers land in the first round. Example:
        /// SixteenAlliance 35 is at least 25 and at least 33, so it gives QuarterFinal, overtime,
        /// block 33–36 and nudgeDown 0.
        /// </summary>
        public static Tuple<PlayoffSublevel, int, bool, int, int> WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(PlayoffSizeTypes playoffSizeParam, int matchNumber)
        {
            // These starting values are the whole result for a playoff size with no case below:
            // OctoFinal, 0, false, 0, 0.
            PlayoffSublevel sublevelBasedOnMatchNumber = PlayoffSublevel.OctoFinal;
            // In rounds before the final this equals the number of regular matches in the round,
            // e.g. 16, 8 and 4 for the sixteen-alliance octofinal, quarterfinal and semifinal. In
            // finals it is 2 before the match labelled Final 3 and 1 from then on. It stays 0
            // whenever a tiebreak block is set.
            int nudgeDown = 0;
            // firstReplay and secondReplay stay 0 unless the match lies in a tiebreak block; they
            // then hold that block's first and last match numbers, which are the third matches of
            // the round's series.
            int firstReplay = 0;
            int secondReplay = 0;
            // Set to true for matches in a tiebreak block and, in finals, from the match labelled
            // Final 3 onward.
            bool isOvertime = false;


            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                {
                    // Sixteen alliances: the thresholds 43, 37 and 25 are the first matches of the
                    // final, semifinal and quarterfinal ranges from
                    // WLTGame_GetInclusiveMatchRangeForSublevel.
                    if (matchNumber >= 43)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.Final;

                        // Match 45, labelled "Final 3", and every number above it are flagged
                        // overtime with nudgeDown 1, while matches 43 and 44 get nudgeDown 2. No
                        // tiebreak block is set in finals.
                        if (matchNumber >= 45)
                        {
                            isOvertime = true;
                            nudgeDown = 1;
                        }
                        else
                        {
                            nudgeDown = 2;
                        }
                    }
                    else if (matchNumber >= 37)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.SemiFinal;

                        // Matches 41 and 42 are the semifinal tiebreakers, the third matches of
                        // the series lists 37, 39, 41 and 38, 40, 42.
                        if (matchNumber >= 41)
                        {
                            isOvertime = true;
                            firstReplay = 41;
                            secondReplay = 42;
                        }
                        else
                        {
                            // Regular semifinals 37 to 40.
                            nudgeDown = 4;
                        }
                    }
                    else if (matchNumber >= 25)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.QuarterFinal;

                        // Matches 33–36 are the third matches of the four quarterfinal series.
                        if (matchNumber >= 33)
                        {
                            isOvertime = true;
                            firstReplay = 33;
                            secondReplay = 36;
                        }
                        else
                        {
                            // Regular quarterfinals 25 to 32.
                            nudgeDown = 8;
                        }
                    }
                    else
                    {
                        // Everything below 25 is octofinal, including 0 and negative numbers,
                        // which get nudgeDown 16.
                        sublevelBasedOnMatchNumber = PlayoffSublevel.OctoFinal;

                        if (matchNumber >= 17)
                        {
                            // Matches 17–24 are the third matches of the eight octofinal series (s
                            // + 16 for series s).
                            isOvertime = true;
                            firstReplay = 17;
                            secondReplay = 24;
                        }
                        else
                        {
                            nudgeDown = 16;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.EightAlliance:
                {
                    // Eight alliances follow the same shape shifted down: final from 19, semifinal
                    // 13–18 with tiebreaks 17–18, and quarterfinal below 13 with tiebreaks 9–12.
                    if (matchNumber >= 19)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.Final;

                        // Match 21, labelled "Final 3" in the eight-alliance description table,
                        // starts the overtime flag.
                        if (matchNumber >= 21)
                        {
                            isOvertime = true;
                            nudgeDown = 1;
                        }
                        else
                        {
                            nudgeDown = 2;
                        }
                    }
                    else if (matchNumber >= 13)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.SemiFinal;

                        if (matchNumber >= 17)
                        {
                            isOvertime = true;
                            firstReplay = 17;
                            secondReplay = 18;
                        }
                        else
                        {
                            nudgeDown = 4;
                        }
                    }
                    else
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.QuarterFinal;

                        if (matchNumber >= 9)
                        {
                            isOvertime = true;
                            firstReplay = 9;
                            secondReplay = 12;
                        }
                        else
                        {
                            nudgeDown = 8;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.FourAlliance:
                {
                    // Four alliances: final from 7, with overtime flagged from 9; anything below
                    // 7, including 0, is semifinal, with matches 5 and 6 as its tiebreak block.
                    if (matchNumber >= 7)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.Final;

                        if (matchNumber >= 9)
                        {
                            isOvertime = true;
                            nudgeDown = 1;
                        }
                        else
                        {
                            nudgeDown = 2;
                        }
                    }
                    else 
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.SemiFinal;

                        if (matchNumber >= 5)
                        {
                            isOvertime = true;
                            firstReplay = 5;
                            secondReplay = 6;
                        }
                        else
                        {
                            nudgeDown = 4;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.TwoAlliance:
                {
                    // Two alliances have one round, so every match number gives Final with
                    // nudgeDown 3 and no overtime, whatever matchNumber is.
                    sublevelBasedOnMatchNumber = PlayoffSublevel.Final;
                    nudgeDown = 3;

                    break;
                }
                case PlayoffSizeTypes.SixAlliance:
                {
                    // Six alliances: 16 and above is final, with overtime flagged from 18;
                    // everything below is the round robin.
                    if (matchNumber >= 16)
                    {
                        sublevelBasedOnMatchNumber = PlayoffSublevel.Final;

                        if (matchNumber >= 18)
                        {
                            isOvertime = true;
                            nudgeDown = 1;
                        }
                        else
                        {
                            nudgeDown = 2;
                        }
                    }
                    else
                    {
                        // The round robin has no tiebreak block, so isOvertime stays false and
                        // both replay values stay 0.
                        sublevelBasedOnMatchNumber = PlayoffSublevel.SemiFinal;
                        nudgeDown = 15; //only 15 matches in sixAlliance semifinal, (first 16 minus the overtimes)
                    }
                    break;
                }
            }

            // Callers read Item1 to Item5 by position, and Items 2, 4 and 5 are all int, so
            // swapping those constructor arguments would still compile but change what callers
            // receive.
            return new Tuple<PlayoffSublevel, int, bool, int, int>(sublevelBasedOnMatchNumber, nudgeDown, isOvertime, firstReplay, secondReplay);
        }

        /// <summary>
        /// Gives the color an alliance plays and the series it belongs to in a given round, for
        /// seeds 1 to 16. Seeds that could meet in earlier rounds share one slot, so whichever seed
        /// advances lands in a fixed place. For QuarterFinal, seeds n and 17 − n share a slot; for
        /// example, 4 and 13 both give Blue, series 2. Seeds outside 1–16, or a round not listed,
        /// give None and 0.
        /// </summary>
        public static Tuple<AllianceType, int> WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel sublevelParam, int allianceParam)
        {
            // None with series 0 is the result when no case below matches.
            AllianceType color = AllianceType.None;
            int series = 0;

            switch (sublevelParam)
            {
                // OctoFinal puts seeds 1–8 on Blue and 9–16 on Red, with series numbers that match
                // the first-round table; for example, seeds 5 and 12 are both in series 4, the
                // pair that meets in matches 4, 12 and 20.
                case PlayoffSublevel.OctoFinal:
                {
                    switch (allianceParam)
                    {
                        case 1:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 2:
                        {
                            color = AllianceType.Blue;
                            series = 5;
                            break;
                        }
                        case 3:
                        {
                            color = AllianceType.Blue;
                            series = 7;
                            break;
                        }
                        case 4:
                        {
                            color = AllianceType.Blue;
                            series = 3;
                            break;
                        }
                        case 5:
                        {
                            color = AllianceType.Blue;
                            series = 4;
                            break;
                        }
                        case 6:
                        {
                            color = AllianceType.Blue;
                            series = 8;
                            break;
                        }
                        case 7:
                        {
                            color = AllianceType.Blue;
                            series = 6;
                            break;
                        }
                        case 8:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        // Seed 16 shares series 1 with seed 1, and seed 9 shares series 2 with
                        // seed 8.
                        case 9:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 10:
                        {
                            color = AllianceType.Red;
                            series = 6;
                            break;
                        }
                        case 11:
                        {
                            color = AllianceType.Red;
                            series = 8;
                            break;
                        }
                        case 12:
                        {
                            color = AllianceType.Red;
                            series = 4;
                            break;
                        }
                        case 13:
                        {
                            color = AllianceType.Red;
                            series = 3;
                            break;
                        }
                        case 14:
                        {
                            color = AllianceType.Red;
                            series = 7;
                            break;
                        }
                        case 15:
                        {
                            color = AllianceType.Red;
                            series = 5;
                            break;
                        }
                        case 16:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSublevel.QuarterFinal:
                {
                    // QuarterFinal slots: Blue series 1 to 4 take the pairs 1/16, 4/13, 2/15 and
                    // 3/14, and Red series 1 to 4 take 8/9, 5/12, 7/10 and 6/11. With only eight
                    // alliances, seeds 1–8 get the same colors and series as in the eight-alliance
                    // first-round table; for example, seed 7 is Red series 3, as in matches 3, 7
                    // and 11.
                    switch (allianceParam)
                    {
                        case 1:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 2:
                        {
                            color = AllianceType.Blue;
                            series = 3;
                            break;
                        }
                        case 3:
                        {
                            color = AllianceType.Blue;
                            series = 4;
                            break;
                        }
                        case 4:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 5:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 6:
                        {
                            color = AllianceType.Red;
                            series = 4;
                            break;
                        }
                        case 7:
                        {
                            color = AllianceType.Red;
                            series = 3;
                            break;
                        }
                        case 8:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        // Seeds 9 to 16 mirror seeds 8 down to 1: seed 9 takes seed 8's slot and
                        // seed 16 takes seed 1's.
                        case 9:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 10:
                        {
                            color = AllianceType.Red;
                            series = 3;
                            break;
                        }
                        case 11:
                        {
                            color = AllianceType.Red;
                            series = 4;
                            break;
                        }
                        case 12:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 13:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 14:
                        {
                            color = AllianceType.Blue;
                            series = 4;
                            break;
                        }
                        case 15:
                        {
                            color = AllianceType.Blue;
                            series = 3;
                            break;
                        }
                        case 16:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSublevel.SemiFinal:
                {
                    // SemiFinal slots: Blue series 1 for 1, 8, 9, 16; Blue series 2 for 2, 7, 10,
                    // 15; Red series 1 for 4, 5, 12, 13; Red series 2 for 3, 6, 11, 14. Each group
                    // holds the four seeds that feed one semifinal slot through the earlier
                    // rounds. Seeds 1–4 alone reproduce the four-alliance pairings 1 against 4 and
                    // 2 against 3.
                    switch (allianceParam)
                    {
                        case 1:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 2:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 3:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 4:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 5:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 6:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 7:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 8:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 9:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 10:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 11:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 12:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 13:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 14:
                        {
                            color = AllianceType.Red;
                            series = 2;
                            break;
                        }
                        case 15:
                        {
                            color = AllianceType.Blue;
                            series = 2;
                            break;
                        }
                        case 16:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSublevel.Final:
                {
                    // The final has one series, so series is 1 for every seed from 1 to 16. Seeds
                    // from semifinal series 1 (1, 4, 5, 8, 9, 12, 13, 16) are Blue and those from
                    // series 2 are Red; seeds 1 and 2 match the two-alliance final, with 1 on
                    // Blue.
                    switch (allianceParam)
                    {
                        case 1:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 2:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 3:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 4:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 5:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 6:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 7:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 8:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 9:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 10:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 11:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 12:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 13:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                        case 14:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 15:
                        {
                            color = AllianceType.Red;
                            series = 1;
                            break;
                        }
                        case 16:
                        {
                            color = AllianceType.Blue;
                            series = 1;
                            break;
                        }
                    }
                    break;
                }
            }

            // Item1 is the color and Item2 the series; the series number lines up with the series
            // argument of WLTGame_PlayoffInfoToMatchNumbers for the same round.
            return new Tuple<AllianceType, int>(color, series);
        }

        /// <summary>
        /// Gives the first and last match numbers, both inclusive, of a round for a playoff size.
        /// Rounds follow one another without gaps, and each elimination round spans three matches
        /// per series; for example, the sixteen-alliance quarterfinals are 4 series × 3 = 12
        /// matches, 25 to 36. Finals span six numbers (three regular, three overtime), except the
        /// six-alliance final, which spans three. A round the size lacks, or an unlisted size,
        /// gives (0, 0).
        /// </summary>
        public static Tuple<int, int> WLTGame_GetInclusiveMatchRangeForSublevel(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
        {
            int minRange = 0;
            int maxRange = 0;

            switch (playoffSizeParam)
            {
                // Octofinal 1–24, quarterfinal 25–36, semifinal 37–42 and final 43–48, the same
                // blocks as the sixteen-alliance description table.
                case PlayoffSizeTypes.SixteenAlliance:
                {
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.OctoFinal:
                        {
                            minRange = 1;
                            maxRange = 24;
                            break;
                        }
                        case PlayoffSublevel.QuarterFinal:
                        {
                            minRange = 25;
                            maxRange = 36;
                            break;
                        }
                        case PlayoffSublevel.SemiFinal:
                        {
                            minRange = 37;
                            maxRange = 42;
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            minRange = 43;
                            maxRange = 48;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.EightAlliance:
                {
                    // Eight alliances have no octofinal, so OctoFinal gives (0, 0).
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.QuarterFinal:
                        {
                            minRange = 1;
                            maxRange = 12;
                            break;
                        }
                        case PlayoffSublevel.SemiFinal:
                        {
                            minRange = 13;
                            maxRange = 18;
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            minRange = 19;
                            maxRange = 24;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.FourAlliance:
                {
                    // Four alliances have only semifinal 1–6 and final 7–12.
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                        {
                            minRange = 1;
                            maxRange = 6;
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            minRange = 7;
                            maxRange = 12;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.SixAlliance:
                {
                    // The six-alliance round robin is reported as SemiFinal 1–15, which is 15
                    // matches rather than a multiple of three.
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                        {
                            minRange = 1;
                            maxRange = 15;
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            minRange = 16;
                            maxRange = 18;
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.TwoAlliance:
                {
                    // Only Final applies; its range 1–6 ends with the overtime range 4–6 from the
                    // next method.
                    if (sublevelParam == PlayoffSublevel.Final)
                    {
                        minRange = 1;
                        maxRange = 6;
                    }
                    break;
                }
            }

            // Item1 is the first match and Item2 the last; both are inclusive.
            return new Tuple<int, int>(minRange, maxRange);
        }

        /// <summary>
        /// Gives the inclusive overtime block for a playoff size. For each size listed it is the
        /// last three numbers of that size's Final range, e.g. 22–24 within the eight-alliance
        /// final 19–24.
        /// </summary>
        public static Tuple<int, int> WLTGame_GetInclusiveMatchRangeForOvertimeMatches(PlayoffSizeTypes playoffSizeParam)
        {
            int minRange = 0;
            int maxRange = 0;

            // SixAlliance has no case, so it and any unlisted size give (0, 0).
            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                {
                    minRange = 46;
                    maxRange = 48;
                    break;
                }
                case PlayoffSizeTypes.EightAlliance:
                {
                    minRange = 22;
                    maxRange = 24;
                    break;
                }
                case PlayoffSizeTypes.FourAlliance:
                {
                    minRange = 10;
                    maxRange = 12;
                    break;
                }
                case PlayoffSizeTypes.TwoAlliance:
                {
                    minRange = 4;
                    maxRange = 6;
                    break;
                }
            }

            return new Tuple<int, int>(minRange, maxRange);
        }

        /// <summary>
        /// Lists the match numbers of one series in one round, in playing order. Series take turns
        /// within a round: for a round with n series starting at match b, series s plays b + s − 1,
        /// then n later, then n later again. For example, eight-alliance semifinal series 2 is 14,
        /// 16, 18. Finals return the whole final block whatever series is passed, and any unknown
        /// combination returns an empty list.
        /// </summary>
        public static List<int> WLTGame_PlayoffInfoToMatchNumbers(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam, int series)
        {
            // Each call builds and returns a new list, so the caller may change it; an empty
            // result means no matches.
            List<int> matches = new List<int>();
            

            switch (playoffSizeParam)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                {
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.OctoFinal:
                        {
                            // Octofinal series s is s, s + 8 and s + 16, and the third falls in
                            // the tiebreak block 17–24.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 1, 9 ,17 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 2, 10, 18 };
                                    break;
                                }
                                case 3:
                                {
                                    matches = new List<int>{ 3, 11, 19 };
                                    break;
                                }
                                case 4:
                                {
                                    matches = new List<int>{ 4, 12, 20 };
                                    break;
                                }
                                case 5:
                                {
                                    matches = new List<int>{ 5, 13, 21 };
                                    break;
                                }
                                case 6:
                                {
                                    matches = new List<int>{ 6, 14, 22 };
                                    break;
                                }
                                case 7:
                                {
                                    matches = new List<int>{ 7, 15, 23 };
                                    break;
                                }
                                case 8:
                                {
                                    matches = new List<int>{ 8, 16, 24 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.QuarterFinal:
                        {
                            // Quarterfinal series s is 24 + s, 28 + s and 32 + s.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 25, 29, 33 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 26, 30, 34 };
                                    break;
                                }
                                case 3:
                                {
                                    matches = new List<int>{ 27, 31, 35 };
                                    break;
                                }
                                case 4:
                                {
                                    matches = new List<int>{ 28, 32, 36 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.SemiFinal:
                        {
                            // Semifinal series s is 36 + s, 38 + s and 40 + s.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 37, 39, 41 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 38, 40, 42 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            // The final is a single series, so series is not checked.
                            matches = new List<int>{ 43, 44, 45, 46, 47, 48 };
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.EightAlliance:
                {
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.QuarterFinal:
                        {
                            // Eight-alliance quarterfinal series s is s, s + 4 and s + 8, the same
                            // groups as the first-round table.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 1, 5, 9 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 2, 6, 10 };
                                    break;
                                }
                                case 3:
                                {
                                    matches = new List<int>{ 3, 7, 11 };
                                    break;
                                }
                                case 4:
                                {
                                    matches = new List<int>{ 4, 8, 12 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.SemiFinal:
                        {
                            // Semifinal series s is 12 + s, 14 + s and 16 + s.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 13, 15, 17 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 14, 16, 18 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            matches = new List<int>{ 19, 20, 21, 22, 23, 24 };
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.FourAlliance:
                {
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.SemiFinal:
                        {
                            // Four-alliance semifinal series s is s, s + 2 and s + 4.
                            switch (series)
                            {
                                case 1:
                                {
                                    matches = new List<int>{ 1, 3, 5 };
                                    break;
                                }
                                case 2:
                                {
                                    matches = new List<int>{ 2, 4, 6 };
                                    break;
                                }
                            }
                            break;
                        }
                        case PlayoffSublevel.Final:
                        {
                            matches = new List<int>{ 7, 8, 9, 10, 11, 12 };
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.SixAlliance:
                {
                    // Only the six-alliance final is listed; SemiFinal, the round robin, is not
                    // grouped into series and returns an empty list.
                    switch (sublevelParam)
                    {
                        case PlayoffSublevel.Final:
                        {
                            matches = new List<int>{ 16, 17, 18 };
                            break;
                        }
                    }
                    break;
                }
                case PlayoffSizeTypes.TwoAlliance:
                {
                    // Two alliances: every final match number from 1 to 6, whatever series is
                    // passed.
                    if (sublevelParam == PlayoffSublevel.Final)
                    {
                        matches = new List<int>{ 1, 2, 3, 4, 5, 6 };
                    }
                    break;
                }
            }

            return matches;
        }

        /// <summary>
        /// Reports whether the process runs under Service Fabric by checking for the
        /// Fabric_ApplicationName environment variable, which the Service Fabric runtime defines
        /// for the processes it hosts.
        /// </summary>
        public static bool IsServiceFabric()
        {
            // Read from the process environment on every call; nothing is cached, so a variable
            // set later in the process changes the answer.
            var instanceId = Environment.GetEnvironmentVariable("Fabric_ApplicationName");

            // Only presence is tested: once the variable is defined, any value gives true.
            return instanceId != null;
        }
    }    
}
