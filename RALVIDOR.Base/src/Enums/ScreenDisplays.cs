/*
 * Has two screen display sizes: SevenTwenty is 0, the default, and TenEighty is 1.
 */
namespace RALVIDOR.Base.Enums
{
    public enum ScreenDisplays
    {
        SevenTwenty,    // 720x1080  (.666) 
        TenEighty       // 1080x1920 (.563)
    }
}
