/*
 * Alliance colours, with None as the default value 0.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AllianceType
    {
        None,
        Red,
        Blue
    }
}
