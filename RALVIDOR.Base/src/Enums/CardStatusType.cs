/*
 * Card states where 0 means no card and Red holds the highest value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum CardStatusType
    {
        None = 0,
        Yellow = 1,
        Red = 2
    }
}
