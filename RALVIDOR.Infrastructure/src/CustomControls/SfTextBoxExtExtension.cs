using Syncfusion.Windows.Controls.Input;

namespace RALVIDOR.Infrastructure.CustomControls
{
    /// <summary>
    /// The team number boxes of the match play view: an SfTextBoxExt read through Text.
    /// </summary>
    public class SfTextBoxExtExtension : SfTextBoxExt
    {
    }
}
