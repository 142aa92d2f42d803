using System.Linq;

namespace RALVIDOR.FieldServer.Web.Models
{
    // This class is a model of Statistics from a DS during the match
    public class Statistic
    {
        // Time recorded at DS local formatted as "YYYY-MM-DDTHH:mm:ss". 
        public string Time { get; set; }
        // Match time in seconds
        public int MatchTime { get; set; }
        // Alliance number
        public int Alliance { get; set; }
        // Station number
        public int Station { get; set; }
        // Team number
        public int TeamNumber { get; set; }
        // Data. Max 2000 char.
        public string Data { get; set; }
    }
}
