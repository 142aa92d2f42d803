using System;

namespace RALVIDOR.Base.WebResources.Extensions
{
    public static class WebcastVideoUrlToEmbed
    {
        /// <summary>
        /// Keeps everything after the first "watch?v=" as the ID, so ".../watch?v=abc" gives the
        /// embed URL ending "/embed/abc". A null VideoUrl throws.
        /// </summary>
        public static string Convert(string VideoUrl)
        {
            // if VideoID is a youtube ID, convert it to a youtube embed URL
            if (VideoUrl.Contains("watch?v="))
            {
                int index = VideoUrl.IndexOf("watch?v=");
                string youtubeID = VideoUrl.Substring(index + "watch?v=".Length);
                return $"https://www.youtube.com/embed/{youtubeID}";
            }
            else // otherwise use the url as it is.
            {
                return VideoUrl;
            }
        }
    }
}
