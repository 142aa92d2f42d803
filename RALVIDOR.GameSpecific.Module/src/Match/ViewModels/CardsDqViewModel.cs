/*
 * Holds card values and disqualification flags for three blue and three red stations, and raises
 * Prism change notifications through SetProperty. After a value really changes, a setter calls the
 * overridable UpdateCardDqChanges hook. At the Playoff level, each station-2 setter copies its
 * value to stations 1 and 3, and the station 1 and 3 setters skip the hook, so one edit calls the
 * hook once. CurrentCardsDq makes a detached copy of the state, and CardDqDifferences turns two
 * such states into readable change lines.
 */
using RALVIDOR.Common.Base.Enums;

using Prism.Mvvm;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    /// <summary>
    /// Derived types put their reaction to edits in UpdateCardDqChanges. This class only decides
    /// when that hook runs.
    /// </summary>
    public class CardsDqViewModel : BindableBase
    {
        /// <summary>
        /// Cards are stored as plain ints. They are shown as CardStatusType only when
        /// CardDqDifferences formats them.
        /// </summary>
        private int cardBlue1, cardBlue2, cardBlue3, cardRed1, cardRed2, cardRed3;
        private bool isDisqualifiedBlue1, isDisqualifiedBlue2, isDisqualifiedBlue3;
        private bool isDisqualifiedRed1, isDisqualifiedRed2, isDisqualifiedRed3;
        /// <summary>
        /// Setters read the level to choose between independent stations and station-2 syncing.
        /// Changing the level does not re-sync the stations or call the hook.
        /// </summary>
        private TournamentLevel tourneyLevel;

        public TournamentLevel TourneyLevel { get => tourneyLevel; set => SetProperty(ref tourneyLevel, value); }

        public int CardBlue1
        {
            get => cardBlue1;
            set
            {
                // In Playoff a direct write to station 1 still stores the value and notifies, but
                // skips the hook. This also keeps the station-2 sync from calling the hook three
                // times.
                if (SetProperty(ref cardBlue1, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }
        public bool IsDisqualifiedBlue1
        {
            get => isDisqualifiedBlue1;
            set
            {
                if (SetProperty(ref isDisqualifiedBlue1, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }
        public int CardBlue2
        {
            get => cardBlue2;
            set
            {
                // Sync with 1, 3 in playoffs / finals
                if (SetProperty(ref cardBlue2, value))
                {
                    // If station 2 already holds the value, SetProperty returns false and stations
                    // 1 and 3 stay as they are, even if they differ.
                    if (TourneyLevel == TournamentLevel.Playoff)
                    {
                        // Example in Playoff with all cards 0: CardBlue2 = 2 stores 2, then sets
                        // CardBlue1 and CardBlue3 to 2 without the hook, and the hook runs once
                        // below.
                        CardBlue1 = value;
                        CardBlue3 = value;
                    }
                    // Runs at every level. Here it comes after the sync, so the hook sees all
                    // three stations already updated.
                    UpdateCardDqChanges();
                }
            }
        }

        public bool IsDisqualifiedBlue2
        {
            get => isDisqualifiedBlue2;
            set
            {
                // Sync with 1, 3 in playoffs / finals
                if (SetProperty(ref isDisqualifiedBlue2, value))
                {
                    // Same pattern as CardBlue2: the flag is copied to stations 1 and 3, whose own
                    // setters skip the hook in Playoff.
                    if (TourneyLevel == TournamentLevel.Playoff)
                    {
                        IsDisqualifiedBlue1 = value;
                        IsDisqualifiedBlue3 = value;
                    }
                    UpdateCardDqChanges();
                }
            }
        }

        public int CardBlue3
        {
            get => cardBlue3;
            set
            {
                if (SetProperty(ref cardBlue3, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }
        public bool IsDisqualifiedBlue3
        {
            get => isDisqualifiedBlue3;
            set
            {
                if (SetProperty(ref isDisqualifiedBlue3, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }
        public int CardRed1
        {
            get => cardRed1;
            set
            {
                if (SetProperty(ref cardRed1, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }
        public bool IsDisqualifiedRed1
        {
            get => isDisqualifiedRed1;
            set
            {
                if (SetProperty(ref isDisqualifiedRed1, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }

        public int CardRed2
        {
            get => cardRed2;
            set
            {
                // Sync with 1, 3 in playoffs / finals
                if (SetProperty(ref cardRed2, value))
                {
                    // Red mirrors blue. Station 2 drives stations 1 and 3 in Playoff, and only
                    // this setter calls the hook.
                    if (TourneyLevel == TournamentLevel.Playoff)
                    {
                        CardRed1 = value;
                        CardRed3 = value;
                    }
                    UpdateCardDqChanges();
                }

            }
        }
        public bool IsDisqualifiedRed2
        {
            get => isDisqualifiedRed2;
            set
            {
                // Sync with 1, 3 in playoffs / finals
                if (SetProperty(ref isDisqualifiedRed2, value))
                {
                    if (TourneyLevel == TournamentLevel.Playoff)
                    {
                        IsDisqualifiedRed1 = value;
                        IsDisqualifiedRed3 = value;
                    }
                    UpdateCardDqChanges();
                }
            }
        }

        public int CardRed3
        {
            get => cardRed3;
            set
            {
                if (SetProperty(ref cardRed3, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }

        public bool IsDisqualifiedRed3
        {
            get => isDisqualifiedRed3;
            set
            {
                if (SetProperty(ref isDisqualifiedRed3, value) && TourneyLevel != TournamentLevel.Playoff)
                {
                    UpdateCardDqChanges();
                }
            }
        }

        /// <summary>
        /// Empty in the base class, so snapshots made by CurrentCardsDq never react to their own
        /// initializer writes.
        /// </summary>
        protected virtual void UpdateCardDqChanges()
        {
        }

        /// <summary>
        /// Checks the twelve values in a fixed order: blue 1–3, then red 1–3, card before DQ flag.
        /// Each difference gives one line. Both arguments must be non-null, or the first property
        /// read throws.
        /// </summary>
        public static string CardDqDifferences(CardsDqViewModel current, CardsDqViewModel previous)
        {
            List<string> differences = new List<string>();

            if (current.CardBlue1 != previous.CardBlue1)
            {
                // Casting to the enum shows the member name. An int with no matching member prints
                // as its number.
                differences.Add($"Blue 1 Card Changed from {(CardStatusType)previous.CardBlue1} to {(CardStatusType)current.CardBlue1}");
            }
            if (current.IsDisqualifiedBlue1 != previous.IsDisqualifiedBlue1)
            {
                differences.Add($"Blue 1 DQ from {previous.IsDisqualifiedBlue1} to {current.IsDisqualifiedBlue1}");
            }

            if (current.CardBlue2 != previous.CardBlue2)
            {
                differences.Add($"Blue 2 Card Changed from {(CardStatusType)previous.CardBlue2} to {(CardStatusType)current.CardBlue2}");
            }
            if (current.IsDisqualifiedBlue2 != previous.IsDisqualifiedBlue2)
            {
                differences.Add($"Blue 2 DQ from {previous.IsDisqualifiedBlue2} to {current.IsDisqualifiedBlue2}");
            }

            if (current.CardBlue3 != previous.CardBlue3)
            {
                differences.Add($"Blue 3 Card Changed from {(CardStatusType)previous.CardBlue3} to {(CardStatusType)current.CardBlue3}");
            }
            if (current.IsDisqualifiedBlue3 != previous.IsDisqualifiedBlue3)
            {
                differences.Add($"Blue 3 DQ from {previous.IsDisqualifiedBlue3} to {current.IsDisqualifiedBlue3}");
            }

            if (current.CardRed1 != previous.CardRed1)
            {
                differences.Add($"Red 1 Card Changed from {(CardStatusType)previous.CardRed1} to {(CardStatusType)current.CardRed1}");
            }
            if (current.IsDisqualifiedRed1 != previous.IsDisqualifiedRed1)
            {
                differences.Add($"Red 1 DQ from {previous.IsDisqualifiedRed1} to {current.IsDisqualifiedRed1}");
            }

            if (current.CardRed2 != previous.CardRed2)
            {
                differences.Add($"Red 2 Card Changed from {(CardStatusType)previous.CardRed2} to {(CardStatusType)current.CardRed2}");
            }
            if (current.IsDisqualifiedRed2 != previous.IsDisqualifiedRed2)
            {
                differences.Add($"Red 2 DQ from {previous.IsDisqualifiedRed2} to {current.IsDisqualifiedRed2}");
            }

            if (current.CardRed3 != previous.CardRed3)
            {
                differences.Add($"Red 3 Card Changed from {(CardStatusType)previous.CardRed3} to {(CardStatusType)current.CardRed3}");
            }
            if (current.IsDisqualifiedRed3 != previous.IsDisqualifiedRed3)
            {
                differences.Add($"Red 3 DQ from {previous.IsDisqualifiedRed3} to {current.IsDisqualifiedRed3}");
            }

            // The result has one line per difference, each ending in a newline. If nothing
            // differs, it is an empty string.
            StringBuilder builder = new StringBuilder();
            foreach (string line in differences)
            {
                builder.AppendLine(line);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds a new object on every get, so later edits to this instance do not change a
        /// snapshot already taken.
        /// </summary>
        public CardsDqViewModel CurrentCardsDq
        {
            get
            {
                // The new object is the base type, so its hook does nothing. TourneyLevel is
                // assigned first, so in Playoff the station-2 assignments in this initializer also
                // write stations 1 and 3 of the copy before those are assigned themselves.
                return new CardsDqViewModel()
                {
                    TourneyLevel = tourneyLevel,
                    CardBlue1 = CardBlue1,
                    CardBlue2 = CardBlue2,
                    CardBlue3 = CardBlue3,
                    CardRed1 = CardRed1,
                    CardRed2 = CardRed2,
                    CardRed3 = CardRed3,
                    IsDisqualifiedBlue1 = IsDisqualifiedBlue1,
                    IsDisqualifiedBlue2 = IsDisqualifiedBlue2,
                    IsDisqualifiedBlue3 = IsDisqualifiedBlue3,
                    IsDisqualifiedRed1 = IsDisqualifiedRed1,
                    IsDisqualifiedRed2 = IsDisqualifiedRed2,
                    IsDisqualifiedRed3 = IsDisqualifiedRed3
                };
            }
        }
    }
}
