using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// StringEnumConverter writes member names, so renaming a member changes the JSON. None
    /// displays as Match Test.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TournamentLevel
    {
        [Description("Match Test")]
        None,

        [Description("Practice")]
        Practice,

        [Description("Qualification")]
        Qualification,

        [Description("Playoff")]
        Playoff
    }
}
