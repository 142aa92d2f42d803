/*
 * Field roles numbered 1 to 3, so an uninitialised value of 0 names none.
 */
namespace RALVIDOR.Base.Enums
{
    public enum FieldTypes
    {
        Primary = 1,
        Secondary = 2,
        Practice = 3
    }
}
