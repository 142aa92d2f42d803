namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
	/// Standard interface that defines the layout of the game specific web page Score Details
    /// </summary>
    public interface IGameSpecificWebLayout
    {
        #region Properties

        #region Derived
        #region Public
        #region Get
        /// <summary>
        /// Retrieves the webpage that includes in every match, along with the styles
        /// used individually for each match
        /// </summary>
        string RankingsHeader { get; }

        /// <summary>
        /// Retrieves the actual table of match information in order to display on the webpage
        /// </summary>
        string RankingsBody { get; }
        #endregion
        #endregion
        #endregion

        #endregion
    }
}
