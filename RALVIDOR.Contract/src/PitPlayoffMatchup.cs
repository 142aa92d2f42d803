/*
 * Holds one playoff pairing for the pit: each alliance's number, its teams as a single string, and
 * its win count.
 */
using RALVIDOR.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class PitPlayoffMatchup
    {

        public int RedAllianceNumber { get; set; }

        public int BlueAllianceNumber { get; set; }

        public string RedAllianceTeams { get; set; }

        public string BlueAllianceTeams { get; set; }

        public int RedAllianceWins { get; set; }

        public int BlueAllianceWins { get; set; }


    }
}
