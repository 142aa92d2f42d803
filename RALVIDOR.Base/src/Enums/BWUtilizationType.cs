/*
 * Four ordered levels numbered 0 to 3, Low lowest and VeryHigh highest.
 */
namespace RALVIDOR.Base.Enums
{
    public enum BWUtilizationType
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
}
