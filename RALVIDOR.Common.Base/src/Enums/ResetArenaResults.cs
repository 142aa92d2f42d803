namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Zero is Unknown, so an unset result never reads as Success.
    /// </summary>
    public enum ResetArenaResults
    {
        Unknown = 0,
        InProcess = 1,
        Success = 2,
        InfrastructureError = 3,
        GameSpecificError = 4
    }
}
