/*
 * Fetches the score record for one match by its Guid and also hands back a plate string through an
 * out parameter.
 */
using System;
using RALVIDOR.GameSpecific.S2018.ApiModels;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IFieldMonitorGameSpecificDataService
    {
        ScoreDetailModel_2018 GetScoreDetails(out string transmittedPlateString, Guid RALVIDORMatchId);
    }
}
