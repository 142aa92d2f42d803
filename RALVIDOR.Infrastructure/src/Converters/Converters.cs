/*
 * Three WPF binding converters turn an integer source value into a display value. Two of them
 * choose Visible or Hidden by comparing the value with a number set as a property in XAML. The
 * third picks one of five brushes, one each for 0 to 3 and one for everything else. Each setting
 * is a plain field that Convert reads on every call, so it is usually set once where the converter
 * is declared as a resource. Convert unboxes the value straight to int, so a null or non-integer
 * source throws instead of reaching a fallback. ConvertBack in each returns a fixed constant and
 * does not reverse the mapping.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RALVIDOR.Infrastructure.Converters
{
    [ValueConversion(typeof(Int32), typeof(Visibility))]
    public class GreaterThanConverter : IValueConverter
    {
        /// <summary>
        /// Defaults to 0, so when no Target is set only positive values are shown.
        /// </summary>
        private int _target;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The test is strictly greater: with Target 3, a value of 3 gives Hidden and 4 gives
            // Visible.
            if ((int) value > _target)
            {
                return Visibility.Visible;
            }
            else
            {
                // Hidden keeps the element's layout space, unlike Collapsed.
                return Visibility.Hidden;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }

        public int Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }
    }

    [ValueConversion(typeof(Int32), typeof(Visibility))]
    public class IntEqualityToVisibilityConverter : IValueConverter
    {
        private int _testValue;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With TestValue left at its default of 0, only a bound value of 0 is shown.
            if ((int)value == _testValue)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Visibility.Visible;
        }

        public int TestValue
        {
            get
            {
                return _testValue;
            }
            set
            {
                _testValue = value;
            }
        }
    }

    [ValueConversion(typeof(Int32), typeof(Brush))]
    public class IntToBrushConverter : IValueConverter 
    {
        /// <summary>
        /// The defaults are shared framework brushes, and each can be replaced through its property
        /// below.
        /// </summary>
        private Brush _zeroBrush = Brushes.Green;
        private Brush _oneBrush = Brushes.Yellow;
        private Brush _twoBrush = Brushes.Red;
        private Brush _threeBrush = Brushes.Black;
        private Brush _unknownBrush = Brushes.Blue;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, 2 returns the red brush by default, while -1 or 4 fall to the default
            // branch and get the unknown brush.
            switch ((int)value)
            {
                case 0:
                    return _zeroBrush;
                case 1:
                    return _oneBrush;
                case 2:
                    return _twoBrush;
                case 3:
                    return _threeBrush;
                default:
                    return _unknownBrush;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }

        public Brush BrushForZero
        {
            get
            {
                return _zeroBrush;
            }
            set 
            {
                _zeroBrush = value;
            }
        }

        public Brush BrushForOne
        {
            get
            {
                return _oneBrush;
            }
            set
            {
                _oneBrush = value;
            }
        }

        public Brush BrushForTwo
        {
            get
            {
                return _twoBrush;
            }
            set 
            { 
                _twoBrush = value;
            }
        }

        public Brush BrushForThree
        {
            get
            {
                return _threeBrush;
            }
            set
            {
                _threeBrush = value;
            }
        }

        public Brush UnknownBrush
        {
            get
            {
                return _unknownBrush;
            }
            set
            {
                _unknownBrush = value;
            }
        }
    }
}
