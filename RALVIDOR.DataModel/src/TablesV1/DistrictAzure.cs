/*
 * Azure district row with its season and lists of teams, events and two kinds of district ranking,
 * each list created empty by the constructor.
 */
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class DistrictAzure : DistrictBase
    {
        public DistrictAzure()
        {
            Events = new List<FIRSTEventAzure>();
            Teams = new List<TeamAzure>();
            DistrictRankings_Old = new List<DistrictRankingAzure_old>();
            DistrictRankings = new List<DistrictRankingAzure>();
        }

        public virtual SeasonAzure Season { get; set; }
        /// <summary>
        /// All four collections have private setters, so callers work with the lists made in the
        /// constructor.
        /// </summary>
        public virtual ICollection<TeamAzure> Teams { get; private set; }
        public virtual ICollection<FIRSTEventAzure> Events { get; private set; }
        /// <summary>
        /// DistrictRankings_Old and DistrictRankings hold different types; items added to one never
        /// appear in the other.
        /// </summary>
        public virtual ICollection<DistrictRankingAzure_old> DistrictRankings_Old { get; private set; }
        public virtual ICollection<DistrictRankingAzure> DistrictRankings { get; private set; }
    }
}
