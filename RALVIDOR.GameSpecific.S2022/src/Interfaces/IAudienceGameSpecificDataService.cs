using RALVIDOR.Common.Base.Enums;
using System.Collections.Generic;

namespace RALVIDOR.GameSpecific.S2022.Interfaces
{
    /// <summary>
    /// Field type is nullable, so callers may look up by tournament level and match number without
    /// naming a field.
    /// </summary>
    public interface IAudienceGameSpecificDataService
    {
        List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);
        List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);
    }
}
