/*
 * Audience-facing queries that return game-specific data and team avatars for one match, selected
 * by field type, tournament level and match number; the field type may be null.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{

    public interface IAudienceGameSpecificDataService
    {
        List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);
        List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);
    }
}
