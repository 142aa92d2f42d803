/*
 * Picks a brush for a bound integer: 0 through 3 each have their own settable brush, and every
 * other integer gets the unknown brush.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;

namespace RALVIDOR.Base.Converters
{
	[ValueConversion(typeof(int), typeof(Brush))]
	public class IntToBrushConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed int; unboxing throws for null, a string or any other
			// numeric type such as long.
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
				// Negative numbers and anything above 3 land here, so 4 or -1 both yield the
				// unknown brush, blue unless it has been set.
				default:
					return _unknownBrush;
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return 0;
		}

		private Brush _zeroBrush = Brushes.Green;
		public Brush BrushForZero { get { return _zeroBrush; } set { _zeroBrush = value; } }

		private Brush _oneBrush = Brushes.Yellow;
		public Brush BrushForOne { get { return _oneBrush; } set { _oneBrush = value; } }

		private Brush _twoBrush = Brushes.Red;
		public Brush BrushForTwo { get { return _twoBrush; } set { _twoBrush = value; } }

		private Brush _threeBrush = Brushes.Black;
		public Brush BrushForThree { get { return _threeBrush; } set { _threeBrush = value; } }

		private Brush _unknownBrush = Brushes.Blue;
		public Brush UnknownBrush { get { return _unknownBrush; } set { _unknownBrush = value; } }

	}
}
