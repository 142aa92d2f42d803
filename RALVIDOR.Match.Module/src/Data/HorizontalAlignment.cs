/*
 * Horizontal alignment choices; Left is 0, so a default value reads Left.
 */
namespace RALVIDOR.Match.Module.Data
{
    public enum HorizontalAlignment
    {
        Left = 0,
        Right,
        Center
    }

}
