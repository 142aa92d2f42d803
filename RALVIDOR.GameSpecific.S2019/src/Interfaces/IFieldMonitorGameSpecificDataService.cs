/*
 * Fetches the 2019 score breakdown for one match by its match Guid.
 */
using System;
using RALVIDOR.GameSpecific.S2019.ApiModels;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    public interface IFieldMonitorGameSpecificDataService
    {
        ScoreDetailModel_2019 GetScoreDetails(Guid RALVIDORMatchId);
    }
}
