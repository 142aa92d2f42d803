/*
 * Orders TeamCount entries by ascending TeamID. When either argument is null, including both, it
 * returns 1.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    public class TeamCountComparer : IComparer<TeamCount>
    {
        public int Compare(TeamCount x, TeamCount y)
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
