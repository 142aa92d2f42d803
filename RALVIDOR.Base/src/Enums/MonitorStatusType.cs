/*
 * Monitor states numbered 0 to 5, with Unknown as the default 0.
 */
namespace RALVIDOR.Base.Enums
{
    public enum MonitorStatusType
    {
        Unknown = 0,
        EStopped = 1,
        DisabledAuto = 2,
        DisabledTeleop = 3,
        EnabledAuto = 4,
        EnabledTeleop = 5
    }
}
