using RALVIDOR.GameSpecific.S2022.ApiModels;
using System;

namespace RALVIDOR.GameSpecific.S2022.Interfaces
{
    /// <summary>
    /// Adds a lookup of one match by season, event, level and number to the common score-detail
    /// contract.
    /// </summary>
    public interface IS2022GameSpecificScoreDetails : Common.Contract.Interfaces.IGameSpecificScoreDetails
    {
        ScoreDetailModel_2022 ScoreDetailModel(int season, Guid RALVIDOREventId, Common.Base.Enums.TournamentLevel tourneyLevel, int matchNumber);
    }
}
