/*
 * Extends the shared score-details contract with a call that builds the S2021 score model for one
 * match.
 */
using RALVIDOR.GameSpecific.S2021.ApiModels;
using System;

namespace RALVIDOR.GameSpecific.S2021.Interfaces
{
    public interface IS2021GameSpecificScoreDetails : Common.Contract.Interfaces.IGameSpecificScoreDetails
    {
        ScoreDetailModel_2021 ScoreDetailModel(int season, Guid RALVIDOREventId, Common.Base.Enums.TournamentLevel tourneyLevel, int matchNumber);
    }
}
