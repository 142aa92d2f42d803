using System.Windows.Media;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// SolidColorBrush is a WPF DispatcherObject. Unfrozen brushes set here must be created on the
    /// UI thread.
    /// </summary>
    public sealed class FieldWarning
    {
        public string Text { get; set; }
        public string Tooltip { get; set; }
        public SolidColorBrush TextColor { get; set; }
        public SolidColorBrush BackgroundColor { get; set; }
    }
}
