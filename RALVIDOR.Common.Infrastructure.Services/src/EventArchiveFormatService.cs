/*
 * Builds archive folder and file path strings for a season; seasons before 2014 get empty strings
 * instead of a location.
 */
namespace RALVIDOR.Common.Infrastructure.Services
{
    public static class EventArchiveFormatService
    {
        public static string GetArchiveFolderName(int season)
        {
            if (season < 2014)
            {
                return string.Empty;
            }
            else
            {
                return "archive";
            }
        }

        public static string GetArchiveFileName(int season, string eventCode)
        {
            if (season < 2014)
            {
                return string.Empty;
            }
            else
            {
                // For example, season 2019 and event code X give
                // fieldbackups-2019/X_EventArchive.zip, with the event code inserted unchanged.
                return $"fieldbackups-{season}/{eventCode}_EventArchive.zip";
            }
        }
    }
}
