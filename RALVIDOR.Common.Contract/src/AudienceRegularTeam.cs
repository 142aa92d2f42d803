using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// Provides team data for the regular team list.
    /// </summary>
    public class AudienceRegularTeam : AudienceMatchTeam
    {
        public bool IsSurrogate { get; set; }
        public int TeamQualRank { get; set; }
        /// <summary>
        /// Nullable, so this has three states; null is distinct from false and must be handled by
        /// readers.
        /// </summary>
        public bool? QualRankChanged { get; set; }
        public CardStatusType QualCardCarryStatus { get; set; }
    }
}
