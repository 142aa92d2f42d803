/*
 * Pairs a video switch option with a message string.
 */
using RALVIDOR.Base.Enums;

namespace RALVIDOR.FieldServer.Web.Models
{
    public class VideoSwitchModel
    {
        public VideoSwitchOptions Option { get; set; }
        public string Message { get; set; }
    }
}
