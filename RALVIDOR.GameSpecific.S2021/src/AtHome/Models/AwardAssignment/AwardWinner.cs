/*
 * Holds one award recipient: validation flags with a message, a team number, a person's full name
 * with first and last names derived from it, and an announcement script.
 */
using System;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public class AwardWinner
    {
        // Calculated state
        public bool EntryFullyInvalid { get; set; }
        public bool EntryPartiallyInvalid { get; set; }
        public string EntryInvalidMessage { get; set; }

        // identity
        public int? TeamNumber { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Returns the text before the first space. A name with no space, or one that starts with a
        /// space, gives an empty string. Example: "Ann Lee Park" gives "Ann".
        /// </summary>
        public string FirstName
        {
            get
            {
                if (!string.IsNullOrEmpty(Name?.Trim()))
                {
                    int p = Name.IndexOf(' ');
                    if (p > 0)
                    {
                        return Name.Substring(0, p);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns everything after the first space, so "Ann Lee Park" gives "Lee Park". A single
        /// word is returned whole. Trimming is used only for the emptiness check, so a name with a
        /// leading space is returned untrimmed.
        /// </summary>
        public string LastName
        {
            get
            {
                if (!string.IsNullOrEmpty(Name?.Trim()))
                {
                    int p = Name.IndexOf(' ');
                    if (p > 0)
                    {
                        return Name.Substring(p + 1);
                    }
                    else
                    {
                        return Name;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        // script for announcement
        public string Script { get; set; }
    }
}
