/*
 * Builds match lists for a set of teams and estimates that run, with quality defaulting to Best.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataModel.TablesV1;
using System.Collections.Generic;

namespace RALVIDOR.EventWizard.Module.Services
{
    public interface IMatchMakerService
    {
        List<MatchMakerResult> RunMatchMaker(MatchMakerTypes matchMakerType, List<Team> allEventTeams, int matchesPerTeam, List<int> breakBeforeMatchNumbers, bool undersizedTournament, MatchMakerQuality quality = MatchMakerQuality.Best);

        int RunMatchMakerTimeEstimate(MatchMakerTypes matchMakerType, List<Team> allEventTeams, int matchesPerTeam, bool undersizedTournament, MatchMakerQuality quality = MatchMakerQuality.Best);
    }

    /// <summary>
    /// Fair starts at 1, so Good is 2 and Best is 3, and a value of 0 names no member.
    /// </summary>
    public enum MatchMakerQuality
    {
        Fair = 1,
        Good,
        Best
    }

}
