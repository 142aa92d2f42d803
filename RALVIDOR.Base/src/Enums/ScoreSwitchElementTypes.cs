/*
 * Names the score switch elements, numbered 1 to 8, with Unknown (0) as the unset value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum ScoreSwitchElementTypes
    {
        Unknown = 0,
        ServerPrimary = 1,
        ServerSecondary = 2,
        AdminNetwork = 3,
        FieldEndRed = 4,
        FieldEndBlue = 5,
        AccessPoint = 6,
        PLC = 7,
        RouterTrunk = 8
    }
}
