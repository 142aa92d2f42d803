using System;

namespace RALVIDOR.Base.WebResources.Extensions
{
    public static class WebcastVideoUrlToEmbed
    {
        /// <summary>
        /// Keeps what follows the first "watch?v=", up to the next "&", as the ID, so
        /// ".../watch?v=abc&t=5" gives the embed URL ending "/embed/abc". A null VideoUrl throws.
        /// </summary>
        public static string Convert(string VideoUrl)
        {
            // if VideoID is a youtube ID, convert it to a youtube embed URL
            if (VideoUrl.Contains("watch?v="))
            {
                int index = VideoUrl.IndexOf("watch?v=");
                string youtubeID = VideoUrl.Substring(index + "watch?v=".Length).Split('&')[0];
                return $"https://www.youtube.com/embed/{youtubeID}";
            }
            else // otherwise use the url as it is.
            {
                return VideoUrl;
            }
        }
    }
}
