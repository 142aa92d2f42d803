using System;
using System.Threading.Tasks;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Hub client for the FTA application; adds timestamp retrieval, note changes and match status
    /// pushes to the base hub connection members.
    /// </summary>
    public interface IFTAAppHubClient : IHubClient
    {
        #region Methods
        #region Public
        #region Method
        /// <summary>
        /// Get the previous timestamp from ui for fta
        /// </summary>
        /// <returns>DateTime</returns>
        Task<DateTime?> GetPreviousTimeStamp();

        /// <summary>
        /// Sends the change data info to the UI when change data occurs
        /// This is the server call of that the UI can recieve
        /// </summary>
        /// <param name="fake"></param>
        /// <returns></returns>
        Task NoteChanged(EventNoteChange fake);

        /// <summary>
        /// Informs the UI that the match status info has changed
        /// </summary>
        /// <param name="matchStatusInfoChangedParam">The changed match status info</param>
        /// <returns></returns>
        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);
        #endregion
        #endregion
        #endregion
    }
}
