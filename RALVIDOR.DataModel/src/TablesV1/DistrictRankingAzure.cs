/*
 * Extends a district ranking row with virtual navigation properties to its district, season, team
 * and events. It derives per-event ranking records by filtering the team's DistrictRankingEvents
 * on the event ids stored in the row.
 */
using System.Linq;

namespace RALVIDOR.DataModel.TablesV1
{
    public class DistrictRankingAzure : DistrictRankingBase
    {
        public virtual DistrictAzure District { get; set; }
        public virtual SeasonAzure Season { get; set; }
        public virtual TeamAzure Team { get; set; }

        public virtual FIRSTEventAzure FirstCmpQualEvent { get; set; }

        public virtual FIRSTEventAzure Event1 { get; set; }
        public virtual FIRSTEventAzure Event2 { get; set; }

        public virtual FIRSTEventAzure DCMP { get; set; }
        public virtual FIRSTEventAzure DCMP2 { get; set; }

        public DistrictRankingEventAzure Event1_Rank
        {
            get
            {
                // Null-conditional access returns null when Team or its DistrictRankingEvents is
                // null. SingleOrDefault returns null when nothing matches and throws if the team
                // holds two entries with this event id. The three properties below repeat this
                // lookup with the other ids.
                return Team?.DistrictRankingEvents?.Where(x => x.RALVIDOREventId == RALVIDOREventId1).SingleOrDefault();
            }
        }

        public DistrictRankingEventAzure Event2_Rank
        {
            get
            {
                return Team?.DistrictRankingEvents?.Where(x => x.RALVIDOREventId == RALVIDOREventId2).SingleOrDefault();
            }
        }

        public DistrictRankingEventAzure EventDCMP_Rank
        {
            get
            {
                return Team?.DistrictRankingEvents?.Where(x => x.RALVIDOREventId == RALVIDOREventIdDCMP).SingleOrDefault();
            }
        }

        public DistrictRankingEventAzure EventDCMP2_Rank
        {
            get
            {
                return Team?.DistrictRankingEvents?.Where(x => x.RALVIDOREventId == RALVIDOREventIdDCMP2).SingleOrDefault();
            }
        }
    }
}
