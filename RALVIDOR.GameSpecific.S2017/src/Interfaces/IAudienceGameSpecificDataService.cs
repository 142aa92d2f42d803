/*
 * Returns S2017_AudienceGameSpecific rows for the match chosen by tournament level and number; the
 * field type is optional because its parameter is nullable.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    public interface IAudienceGameSpecificDataService
    {
        List<S2017_AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam,
            TournamentLevel tourneyLevelParam, int matchNumberParam);
    }
}
