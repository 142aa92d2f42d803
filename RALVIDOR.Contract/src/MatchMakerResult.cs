/*
 * One generated match: its number and the Guid of each of the six teams, three red and three blue.
 * Each team is paired with a flag telling whether it plays this match as a surrogate.
 */
using System;

namespace RALVIDOR.Contract
{
    public class MatchMakerResult
    {
        public int MatchNumber { get; set; }

        public Guid Red1RALVIDORTeamId { get; set; }

        public bool Red1IsSurrogate { get; set; }

        public Guid Red2RALVIDORTeamId { get; set; }

        public bool Red2IsSurrogate { get; set; }

        public Guid Red3RALVIDORTeamId { get; set; }

        public bool Red3IsSurrogate { get; set; }

        public Guid Blue1RALVIDORTeamId { get; set; }

        public bool Blue1IsSurrogate { get; set; }

        public Guid Blue2RALVIDORTeamId { get; set; }

        public bool Blue2IsSurrogate { get; set; }

        public Guid Blue3RALVIDORTeamId { get; set; }

        public bool Blue3IsSurrogate { get; set; }
    }
}
