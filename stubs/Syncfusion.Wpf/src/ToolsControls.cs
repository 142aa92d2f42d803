// Stand-in for Syncfusion.Windows.Tools.Controls (Syncfusion.Tools.WPF): ButtonAdv, ComboBoxAdv, TabControlExt,
// TabItemExt as plain subclasses of the WPF controls, with the properties the XAML sets.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools
{
    public enum SizeMode { Normal, Small, Large }
}

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>A Button that shows its Label when no Content is given.</summary>
    public class ButtonAdv : Button
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(ButtonAdv), new PropertyMetadata(null, OnLabelChanged));

        public static readonly DependencyProperty SizeModeProperty = DependencyProperty.Register(
            "SizeMode", typeof(SizeMode), typeof(ButtonAdv), new PropertyMetadata(SizeMode.Normal));

        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public SizeMode SizeMode { get => (SizeMode)GetValue(SizeModeProperty); set => SetValue(SizeModeProperty, value); }

        private static void OnLabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ButtonAdv)d;
            if (button.Content == null || Equals(button.Content, e.OldValue)) button.Content = e.NewValue;
        }
    }

    public class ComboBoxAdv : ComboBox { }

    public class TabControlExt : TabControl { }

    public class TabItemExt : TabItem { }
}
