namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Values are implicit, so the trailing number comments must follow any reordering.
    /// </summary>
    public enum MonitorStatusType
    {
        Unknown, // 0
        EStopped, // 1
        DisabledAuto, // 2
        DisabledTeleop, // 3
        EnabledAuto, // 4
        EnabledTeleop, // 5
    }
}
