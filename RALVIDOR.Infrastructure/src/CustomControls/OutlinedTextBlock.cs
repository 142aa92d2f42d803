using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.CustomControls
{
    /// <summary>
    /// Text of the audience display overlays. The views set only its name and text, so it draws
    /// as a TextBlock.
    /// </summary>
    public class OutlinedTextBlock : TextBlock
    {
    }
}
