/*
 * Summarizes one event database: its name, path, long name and counts of qualification matches,
 * playoff matches, awards and teams.
 */
namespace RALVIDOR.Common.Contract.ViewModels
{
    public class RegionEventViewModel
    {
        public string EventDbName { get; set; }
        public string EventDbPath { get; set; }
        public string EventLongName { get; set; }
        public int QualsCount { get; set; }
        public int PlayoffsCount { get; set; }
        public int AwardsCount { get; set; }
        public int TeamsCount { get; set; }
    }
}
