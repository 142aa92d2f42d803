/*
 * Returns the true brush if any bound value reads as boolean true, and the false brush otherwise,
 * including when there are no values.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;

namespace RALVIDOR.Base.Converters
{
	[ValueConversion(typeof(bool), typeof(Brush))]
	public class MultiBoolToBrushConverter : IMultiValueConverter
	{
		private Brush _trueBrush = Brushes.Green;
		public Brush BrushForTrue { get { return _trueBrush; } set { _trueBrush = value; } }

		private Brush _falseBrush = Brushes.Red;
		public Brush BrushForFalse { get { return _falseBrush; } set { _falseBrush = value; } }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			bool returnValue = false;

			foreach (var val in values)
			{
				bool boolTemp;

				// Each value is judged by its string form, so bool true and the string "true" both
				// count; unparseable values count as false.
				if (Boolean.TryParse(val.ToString(), out boolTemp))
				{
					if (boolTemp)
					{
						returnValue = true;
						break;
					}
				}
			}

			return returnValue ? _trueBrush : _falseBrush;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
