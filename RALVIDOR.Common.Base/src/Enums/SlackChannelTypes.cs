namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Implicit values from zero, so reordering changes every stored number.
    /// </summary>
    public enum SlackChannelTypes
    {
        Default,
        ScorekeeperTruck,
        FTA,
        Mechanical,
        Webcast
    }
}
