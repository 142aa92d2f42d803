namespace RALVIDOR.Common.Base.WebResources.Extensions
{
    /// <summary>
    /// Used for converting Youtube Urls from watch to embed for cross origin frame allowance
    /// </summary>
    public static class WebcastVideoUrlToEmbed
    {
        /// <summary>
        /// Checks the url and converts it to a youtube embed url by injecting a frame before the video id
        /// Used for cross origin frame allowance
        /// </summary>
        /// <param name="VideoUrl"></param>
        /// <returns></returns>
        public static string Convert(string VideoUrl)
        {
            // The id runs from "watch?v=" to the next "&", so ".../watch?v=abc&t=5" gives
            // ".../embed/abc". Other URLs pass through unchanged, and null throws.
            if (VideoUrl.Contains("watch?v="))
            {
                int index = VideoUrl.IndexOf("watch?v=");
                string ID = VideoUrl.Substring(index + "watch?v=".Length).Split('&')[0];
                return "https://www.youtube.com/embed/" + ID;
            }
            else
            {
                return VideoUrl;
            }
        }


    }
}
