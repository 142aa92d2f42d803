namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Implicit values zero and one by position.
    /// </summary>
    public enum TeamSignHWTypes
    {
        EDI_ED402_117,
        CYPRX_IDL5420
    }
}
