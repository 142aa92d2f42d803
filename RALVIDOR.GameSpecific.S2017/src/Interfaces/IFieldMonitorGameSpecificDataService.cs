using System;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    #region Using Directives

    using RALVIDOR.GameSpecific.S2017.ApiModels;

    #endregion

    public interface IFieldMonitorGameSpecificDataService
    {
        #region Methods

        /// <summary>
        /// Looks the match up by RALVIDOR match id, not by level and number.
        /// </summary>
        ScoreDetailModel_2017 GetScoreDetails(Guid RALVIDORMatchId);

        #endregion Methods
    }
}
