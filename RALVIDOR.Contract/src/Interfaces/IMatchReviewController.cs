using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Review controller; the game-specific part is reached through GameController.
    /// </summary>
    public interface IMatchReviewController : IController
    {
        IGameGenericReviewController GameController { get; }
        /// <summary>
        /// Opens the review screen; CloseLog closes a log opened by ShowLog.
        /// </summary>
        void OnOpenMatchReview();
        void CloseLog();

        /// <summary>
        /// Displays the log for one team
        /// </summary>
        /// <param name="matchIdParam"></param>
        /// <param name="matchNumber"></param>
        /// <param name="teamNumberParam"></param>
        /// <param name="allianceParam"></param>
        /// <param name="stationParam"></param>
        void ShowLog(Guid matchIdParam, int matchNumber, int teamNumberParam, AllianceType allianceParam, StationType stationParam);
    }
}
