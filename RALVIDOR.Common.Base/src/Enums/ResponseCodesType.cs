namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// No explicit values, so an unset code reads as ParameterMissing.
    /// </summary>
    public enum ResponseCodesType
    {
        ParameterMissing, 
        BadParameterFormat,
        BadSeason, 
        BadEvent, 
        BadMatch,
        BadApiVersion, 
        NoUpdate, 
        NotAuthorized, 
        SerializationError, 
        ExpiredRequest, 
        UnknownRequest, 
        NoResponseContent,
        OtherError
    }
}
