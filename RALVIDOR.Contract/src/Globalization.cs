/*
 * Finds the cultures this assembly has localized resources for, and maps between those cultures
 * and their native display names. GetAvailableCultures probes every culture the system knows, and
 * the other two methods build on it, so a name it lists converts back to its culture. Nothing is
 * cached, so each call repeats the whole probe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Defines the <see cref="Globalization" />
    /// </summary>
    public class Globalization
    {
        /// <summary>
        /// The GetAvailableCultures
        /// </summary>
        /// <returns>The <see cref="IEnumerable{CultureInfo}"/></returns>
        public static IEnumerable<CultureInfo> GetAvailableCultures()
        {
            List<CultureInfo> result = new List<CultureInfo>();
            ResourceManager rm = new ResourceManager(typeof(RALVIDOR.Contract.Properties.Resources));

            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            foreach (CultureInfo culture in cultures)
            {
                try
                {
                    // CultureInfo defines no == operator, so == would compare references, while
                    // Equals compares the cultures themselves.
                    if (culture.Equals(CultureInfo.InvariantCulture))
                    {
                        continue; //do not use "==", won't work
                    }
                    // tryParents is false, so a culture counts only if resources exist for that
                    // exact culture, not through fallback to a parent culture.
                    ResourceSet rs = rm.GetResourceSet(culture, true, false);
                    if (rs != null)
                    {
                        result.Add(culture);
                    }
                }
                catch (CultureNotFoundException)
                {
                    //NOP
                }
            }

            return result;
        }

        /// <summary>
        /// The GetAvailableLanguages
        /// </summary>
        /// <returns>The <see cref="ObservableCollection{string}"/></returns>
        public static ObservableCollection<string> GetAvailableLanguages()
        {
            var result = new ObservableCollection<string>();

            var availableCultures = RALVIDOR.Contract.Globalization.GetAvailableCultures();
            foreach (var ci in availableCultures)
            {
                result.Add(ci.NativeName);
            }

            return result;
        }

        /// <summary>
        /// The GetCultureFromLanguage
        /// </summary>
        /// <param name="languageParam">The languageParam<see cref="string"/></param>
        /// <returns>The <see cref="CultureInfo"/></returns>
        public static CultureInfo GetCultureFromLanguage(string languageParam)
        {
            // This is an exact, case-sensitive match on NativeName; if two cultures share a name,
            // the first one found wins.
            var ci = RALVIDOR.Contract.Globalization.GetAvailableCultures().FirstOrDefault(a => a.NativeName == languageParam);
            if (ci == null)
            {
                // Null or unknown names fall back to the calling thread's UI culture.
                ci = Thread.CurrentThread.CurrentUICulture;
            }

            return ci;
        }
    }
}
