/*
 * Flat search row for a team in a year: number, short and long names, location, school, region,
 * and Deleted and ModifiedOn columns.
 */
using System;

namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AzSearchTeamView
    {
        public Guid RALVIDORId { get; set; }
        public int Year { get; set; }
        public int TeamNumber { get; set; }
        public string TeamNameShort { get; set; }
        public string TeamNameLong { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        public string SchoolName { get; set; }
        public string RegionCode { get; set; }
        public string RegionName { get; set; }
        /// <summary>
        /// Flagged rows are returned like any other; filter on Deleted to drop them.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
