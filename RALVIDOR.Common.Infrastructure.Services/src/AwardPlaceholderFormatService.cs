/*
 * Replaces the [event], [award] and [year] tokens in a template with the event name, award name
 * and season number, and returns a null or empty template unchanged.
 */
namespace RALVIDOR.Common.Infrastructure.Services
{
    public static class AwardPlaceholderFormatService
    {
        private static string PLACEHOLDER_EVENT = "[event]";
        private static string PLACEHOLDER_AWARD = "[award]";
        private static string PLACEHOLDER_YEAR = "[year]";

        public static string FillPlaceholders(int season, string stringToReplace, string awardName, string eventName)
        {
            if (!string.IsNullOrEmpty(stringToReplace))
            {
                // Each Replace swaps every occurrence of its token, so a template may use a token
                // more than once.
                stringToReplace = stringToReplace.Replace(PLACEHOLDER_EVENT, eventName);
                stringToReplace = stringToReplace.Replace(PLACEHOLDER_AWARD, awardName);
                stringToReplace = stringToReplace.Replace(PLACEHOLDER_YEAR, season.ToString());
            }
            return stringToReplace;
        }
    }
}
