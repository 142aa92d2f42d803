/*
 * Shows a bound integer as text, adding the converter parameter when it parses as an int; null or
 * unparseable values give an empty string.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace RALVIDOR.Base.Converters
{
	[ValueConversion(typeof(int), typeof(string))]
	public class IntToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null)
			{
				int i;
				if (Int32.TryParse(value.ToString(), out i))
				{
					if (parameter != null)
					{
						int j;
						// A parameter that doesn't parse is ignored, so value 5 with parameter "1"
						// gives "6" but with "x" gives "5".
						if (Int32.TryParse(parameter.ToString(), out j))
						{
							return (i + j).ToString();
						}
						else
						{
							return i.ToString();
						}
					}
					else
					{
						return i.ToString();
					}
				}
				else
				{
					return string.Empty;
				}
			}
			else
				return string.Empty;
		}
		/// <summary>
		/// Null or text that isn't an integer goes back as 0.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null)
			{
				int i;
				if (Int32.TryParse(value.ToString(), out i))
				{
					return i;
				}
			}
			return 0;
		}
	}
}
