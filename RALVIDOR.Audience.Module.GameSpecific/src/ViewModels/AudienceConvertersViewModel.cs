/*
 * Turns a match's tournament level, number and total into localized display text for audience
 * screens. Both public methods are static, and the nested component class only caches its inputs
 * and recomputes the text through GetMatchDisplayString. For playoff matches,
 * GetMatchDisplayString gets a level description from RALVIDORStaticValues and hands it to
 * TranslateTournamentLevel. TranslateTournamentLevel matches the start of that description to a
 * resource format string.
 */
using Prism.Mvvm;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using System.Runtime.Versioning;
using System.Windows.Controls;
using System;
using System.Collections.Concurrent;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class AudienceConvertersViewModel
    {
        /// <summary>
        /// Holds the inputs for one match label. It does not derive from BindableBase, so changing
        /// a property raises no change notification.
        /// </summary>
        public class MatchDisplayComponents
        {
            public MatchDisplayComponents(TournamentLevel level, int? match, int maxmatches, PlayoffSizeTypes numalliances, TournamentType tournType)
            {
                Level = level;
                // A missing match number becomes 0, so DisplayString can still be built. For
                // Practice or Qualification that gives a label such as match 0.
                if(match.HasValue)
                {
                    this.Match = match.Value;
                }
                else
                {
                    this.Match = 0;
                }
                MaxMatches = maxmatches;
                NumAlliances = numalliances;
                TournamentType = tournType;
            }
            public TournamentLevel Level { get; set; }
            public int Match { get; set; }
            public int MaxMatches { get; set; }
            public PlayoffSizeTypes NumAlliances { get; set; }
            public TournamentType TournamentType { get; set; }

            /// <summary>
            /// Recomputed on every read from the current property values, so setting any property
            /// changes the next result.
            /// </summary>
            public string DisplayString
            {
                get 
                {
                    return GetMatchDisplayString(Level, Match, MaxMatches, NumAlliances, TournamentType);
                }            
            }
        }

        public static string GetMatchDisplayString(TournamentLevel tourneylevel, int CurrentMatchNumber, int TotalNumMatches, PlayoffSizeTypes NumAlliances, TournamentType tourneyType)
        {
            string matchString = "";
            string setString = "";

            // Any number above 990 counts as a test match whatever the level, so this check runs
            // before the level switch.
            if (CurrentMatchNumber > 990)
            {
                return RALVIDOR.Contract.Properties.Resources.TEST_MATCH;
            }
            // A total of 0 leaves the "of N" suffix empty. For example, Qualification 12 of 80
            // yields QUALIFICATION_X_OF_Y filled with 12, then OF filled with 80.
            if (TotalNumMatches != 0)
                setString = string.Format(RALVIDOR.Contract.Properties.Resources.OF, TotalNumMatches);

            switch (tourneylevel)
            {
                case TournamentLevel.Practice:
                    matchString = string.Format(RALVIDOR.Contract.Properties.Resources.PRACTICE_X_OF_Y, CurrentMatchNumber) + setString;
                    break;

                case TournamentLevel.Qualification:
                    matchString = string.Format(RALVIDOR.Contract.Properties.Resources.QUALIFICATION_X_OF_Y, CurrentMatchNumber) + setString;
                    break;

                case TournamentLevel.None:
                    matchString = string.Format(RALVIDOR.Contract.Properties.Resources.TEST_MATCH);
                    break;

                // The description string from the static helper decides the wording. Item1 of the
                // playoff info tuple becomes the prefix that TranslateTournamentLevel reads for
                // tiebreakers.
                case TournamentLevel.Playoff:
                    string PlayoffLevel = RALVIDORStaticValues.WLTGame_MatchNumberAndLevelToDescription(CurrentMatchNumber, tourneylevel, NumAlliances, tourneyType);
                    var PlayoffInfo = RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(NumAlliances, CurrentMatchNumber);
                    matchString = TranslateTournamentLevel(PlayoffLevel, PlayoffInfo.Item1.ToString(), setString);
                    break;

                default:
                    // Any level not listed above returns this fixed text instead of a resource
                    // string.
                    return "SUPER SECRET MATCH";
            }

            return matchString;
        }

        /// <summary>
        /// Each branch compares only the leading characters, culture-sensitively and
        /// case-sensitively. The number shown is the first digit run in levelString, or an empty
        /// string if it has none.
        /// </summary>
        public static string TranslateTournamentLevel(string levelString, string prefix, string suffix)
        {
            string displayString = "";

            // For a tiebreak, the prefix's first three letters pick the quarterfinal or semifinal
            // wording; any other prefix is simply joined before the description. Later branches
            // test "Qua", "Oct", "Sem", "Fin" and then "Overtime". For example, "Semifinal 2"
            // gives SEMIFINAL_X_OF_Y filled with "2" plus the suffix, while final, overtime and
            // tiebreak labels drop the suffix.
            if (levelString.IndexOf("Tiebreak", 0) >= 0)
            {
                if (String.Compare(prefix, 0, "Qua", 0, 3) == 0)
                    displayString = string.Format(RALVIDOR.Contract.Properties.Resources.QUARTERFINAL_TIEBREAKER_X, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value);
                else if (String.Compare(prefix, 0, "Sem", 0, 3) == 0)
                    displayString = string.Format(RALVIDOR.Contract.Properties.Resources.SEMIFINAL_TIEBREAKER_X, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value);
                else
                    displayString = prefix + " " + levelString;
            }
            else if (String.Compare(levelString, 0, "Qua", 0, 3) == 0)
                displayString = string.Format(RALVIDOR.Contract.Properties.Resources.QUARTERFINAL_X_OF_Y, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value) + suffix;
            else if (String.Compare(levelString, 0, "Oct", 0, 3) == 0)
                displayString = levelString + " " + suffix;
            else if (String.Compare(levelString, 0, "Sem", 0, 3) == 0)
                displayString = string.Format(RALVIDOR.Contract.Properties.Resources.SEMIFINAL_X_OF_Y, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value) + suffix;
            else if (String.Compare(levelString, 0, "Fin", 0, 3) == 0)
                displayString = string.Format(RALVIDOR.Contract.Properties.Resources.FINAL_X, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value);
            else if (String.Compare(levelString, 0, "Overtime", 0, 8) == 0)
                displayString = string.Format(RALVIDOR.Contract.Properties.Resources.OVERTIME, System.Text.RegularExpressions.Regex.Match(levelString, @"\d+").Value);
            else
                displayString = levelString;
            return displayString;
        }
    }
}
