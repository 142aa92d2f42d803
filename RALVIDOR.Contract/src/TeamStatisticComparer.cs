/*
 * Orders TeamStatistic objects by ascending TeamID. When either argument is null, including both,
 * it returns 1 and treats x as greater.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    public class TeamStatisticComparer : IComparer<TeamStatistic>
    {
        public int Compare(TeamStatistic x, TeamStatistic y)
        {
            int result = 1;
            if (x != null && y != null)
            {
                result = x.TeamID.CompareTo(y.TeamID);
            }

            return result;
        }
    }
}
