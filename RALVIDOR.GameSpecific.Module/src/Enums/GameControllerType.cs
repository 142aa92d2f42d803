namespace RALVIDOR.GameSpecific.Module.Enums
{
    /// <summary>
    /// Denotes the type of game controller
    /// </summary>
    public enum GameControllerType
    {
        /// <summary>
        /// Denotes this as a match controller
        /// </summary>
        Match,

        /// <summary>
        /// Denotes this as a review controller
        /// </summary>
        Review
    }
}
