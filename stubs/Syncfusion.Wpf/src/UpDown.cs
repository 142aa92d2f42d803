// Stand-in for Syncfusion.Windows.Shared.UpDown (Syncfusion.Shared.WPF): a number box; Up/Down keys and the
// mouse wheel step Value by one, never below MinValue. Value binds two-way by default.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Syncfusion.Windows.Shared
{
    public class UpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(UpDown),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDown)d).ShowValue(),
                (d, v) => Math.Max(((UpDown)d).MinValue, (double)v)));
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(UpDown), new PropertyMetadata(double.MinValue));

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }

        public UpDown() { ShowValue(); }

        private void ShowValue()
        {
            string text = Value.ToString(CultureInfo.CurrentCulture);
            if (Text != text) Text = text;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value) && value != Value) Value = value;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShowValue();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down) { Value += e.Key == Key.Up ? 1 : -1; e.Handled = true; }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (IsKeyboardFocusWithin) { Value += Math.Sign(e.Delta); e.Handled = true; }
            base.OnMouseWheel(e);
        }
    }
}
