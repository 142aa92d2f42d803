using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// Provides one team on the HTML sign display
    /// </summary>
    public class AudienceMatchTeam
    {
        /// <summary>
        /// Shared base for the regular and playoff lists, so fields added here reach both kinds of
        /// row.
        /// </summary>
        public StationType Station { get; set; }
        public AllianceType Alliance { get; set; }
        public int TeamNumber { get; set; }
        public string TeamNameShort { get; set; }
    }
}
