/*
 * Lookups of audience data by field, tournament level and match number, returning either
 * game-specific entries or team avatars as lists.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IAudienceGameSpecificDataService
    {
        /// <summary>
        /// Only the field type is nullable; the level and match number must always be given.
        /// </summary>
        List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);

        List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);
    }
}
