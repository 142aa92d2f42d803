/*
 * Flat search row for an event: id, year, description, tournament code and type, venue and
 * location, region, and Deleted and ModifiedOn columns.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AzSearchEventView
    {
        public Guid RALVIDORId { get; set; }
        public int Year { get; set; }
        public string Description { get; set; }
        public string TournamentCode { get; set; }
        public TournamentType TournamentType { get; set; }
        public string Venue { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        public string RegionCode { get; set; }
        public string RegionName { get; set; }
        /// <summary>
        /// Deleted is an ordinary column, so flagged rows still come back and callers must filter
        /// on it.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
