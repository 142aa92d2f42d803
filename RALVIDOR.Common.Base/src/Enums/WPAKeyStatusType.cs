namespace RALVIDOR.Common.Base.Enums
{
    public enum WPAKeyStatusType
    {
        /// <summary>
        /// Zero is NotTested, so an unset key status reads as not tested.
        /// </summary>
        NotTested = 0,
        UsedInConnectionTest = 1,
        UsedInMatch = 2

    }
}
