namespace RALVIDOR.Contract
{
    /// <summary>
    /// Team light state
    /// </summary>
    public enum TeamLightState
    {
        Steady = 1,
        Slow = 2,
        Fast = 3,
        /// <summary>
        /// Off is 0, so an unset TeamLightState field or default(TeamLightState) reads as Off, even
        /// though Off is listed last.
        /// </summary>
        Off = 0
    }

    /// <summary>
    /// Arena light type
    /// </summary>
    public enum ArenaLightType
    {
        /// <summary>
        /// Red is 0, so an unset ArenaLightType reads as Red, not as "no light".
        /// </summary>
        Red = 0,
        Blue = 1
    }

    /// <summary>
    /// Arena light
    /// </summary>
    public enum ArenaLightState
    {
        Steady = 1,
        Flash = 2,
        /// <summary>
        /// Off is 0, so default(ArenaLightState) is Off.
        /// </summary>
        Off = 0
    }

    /// <summary>
    /// Match status type. use the string define as a equelvent to the enum
    /// </summary>
    public static class MatchStatusType
    {
        public const string NotStarted = "NotStarted";
        public const string AutoInProgress = "AutoInProgress";
        /// <summary>
        /// The stored text "TeleInProgress" differs from the member name. Compare against these
        /// constants, never against nameof or the member name.
        /// </summary>
        public const string TeleoperationInProgress = "TeleInProgress";
        public const string AutoEnd = "AutoEnd";
        public const string TeleoperationEnd = "TeleEnd";
        public const string AutoPaused = "AutoPaused";
        public const string TeleoperationPaused = "TelePaused";
        public const string Complete = "Complete";
        public const string Canceled="Canceled";
        public const string Timeout = "Timeout";
    }

    /// <summary>
    /// Winner type. use the string define as a equelvent to the enum
    /// </summary>
    public static class WinnerType
    {
        public const string None = "None";
        public const string Red = "Red";
        public const string Blue = "Blue";
        public const string Tie = "Tie";
    }

    /// <summary>
    /// Response code
    /// </summary>
    public enum ResponseCodeEnum
    {
        /// <summary>
        /// None is 0, so a response whose code was never set reads as None rather than Success.
        /// </summary>
        None = 0,
        Success = 1,
        DataAccessError = 2,
        UnknownError = 3,
        ValidationError = 4
    }

    /// <summary>
    /// Response message for each response code
    /// </summary>
    public static class ResponseMessage
    {
        /// <summary>
        /// Each message pairs with the ResponseCodeEnum member of the same name.
        /// </summary>
        public const string SuccessMessage = "Success";
        public const string DataAccessErrorMessage = "Error accessing the database";
        public const string UnknownErrorMessage = "Unknown Error";
        public const string ValidationErrorMessage = "Error validating the request";
    }
}
