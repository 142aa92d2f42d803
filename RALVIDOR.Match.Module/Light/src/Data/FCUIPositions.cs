namespace RALVIDOR.Match.Module.Data
{
    /// <summary>
    /// The six buttons of the field control panel, numbered as FCUIController.ButtonAction and the FCUI box send
    /// them.
    /// </summary>
    public static class ButtonPosition
    {
        public const int TopLeft = 1;
        public const int TopRight = 2;
        public const int MiddleLeft = 3;
        public const int MiddleRight = 4;
        public const int BottomLeft = 5;
        public const int BottomRight = 6;
    }

    /// <summary>
    /// The lines of an LCD display (LCDDisplay.GetLine); only the top display has a second line.
    /// </summary>
    public static class LCDPosition
    {
        public const int Line1 = 1;
        public const int Line2 = 2;
    }
}
