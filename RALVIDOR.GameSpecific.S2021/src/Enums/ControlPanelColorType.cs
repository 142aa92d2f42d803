namespace RALVIDOR.GameSpecific.S2021.Enums
{
    /// <summary>
    /// Control panel colours. sbyte, because ControlPanelToBrushConverter reads the value as a
    /// signed byte before Enum.IsDefined.
    /// </summary>
    public enum ControlPanelColorType : sbyte
    {
        CPCT_Unknown = 0,
        CPCT_Red = 1,
        CPCT_Green = 2,
        CPCT_Blue = 3,
        CPCT_Yellow = 4
    }
}
