namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// The sign gives the direction: -1 is down, 0 unchanged and 1 up.
    /// </summary>
    public enum RankingChangeType
    {
        Down = -1,
        NoChange = 0,
        Up = 1
    }
}
