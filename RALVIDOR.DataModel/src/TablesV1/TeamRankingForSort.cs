using System;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// A copy of a team ranking with a random value as the last sort key, so teams that tie on
    /// every sort order still come out in a set order.
    /// </summary>
    public class TeamRankingForSort : TeamRanking
    {
        private static readonly Random random = new Random();

        public double RandomSortValue { get; set; }

        public TeamRankingForSort() { }

        public TeamRankingForSort(TeamRanking source)
        {
            foreach (var property in typeof(TeamRankingBase).GetProperties())
            {
                property.SetValue(this, property.GetValue(source));
            }
            lock (random)
            {
                RandomSortValue = random.NextDouble();
            }
        }
    }
}
