namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Numbering starts at 1, so a default zero value matches no field type.
    /// </summary>
    public enum FieldTypes
    {
        Primary = 1,
        Secondary = 2,
        Practice = 3
    }
}
