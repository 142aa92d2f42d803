/*
 * Holds one award assignment as settable properties with no logic: a region, its name, the regions
 * it includes and four award quantities.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System.Collections.Generic;
using static RALVIDOR.GameSpecific.S2021.AtHome.Enums.AwardRegionsCountryTypes;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    public class AwardAssignmentInformation
    {
        public AwardRegionTypes Region { get; set; }
        /// <summary>
        /// Nullable, so a record may carry no district mode at all.
        /// </summary>
        public AwardDistrictModeTypes? DistrictMode { get; set; }
        public string RegionName { get; set; }
        public List<AwardRegionIncludesTypes> IncludedRegions { get; set; }
        public int ChairmansQty { get; set; }
        public int DeansListQty { get; set; }
        public int WoodieFlowersQty { get; set; }
        public int VolunteerYearQty { get; set; }
    }
}
