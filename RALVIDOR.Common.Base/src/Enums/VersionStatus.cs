namespace RALVIDOR.Common.Base.Enums
{
    public enum VersionStatus
    {
        /// <summary>
        /// Names are lower case. Zero is unknown, so an unset status reads as unknown.
        /// </summary>
        unknown = 0,
        preferred = 1,
        good = 2,
        bad = 3
    }
}
