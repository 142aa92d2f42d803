/*
 * Lists the field lighting modes with implicit values 0 to 7. AllOff (0) is the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum FieldLightingType
    {
        AllOff,
        FieldCleanup,
        FieldReset,
        Autonomous,
        Telelop,
        AwardsMode,
        ScoringComplete,
        ShieldGenRobotsCleanup
    }
}
