/*
 * Maps a key status value to a brush through four static, settable brushes set once in the static
 * constructor, so changes apply to every instance's later conversions.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;


namespace RALVIDOR.Base.Converters
{
	using Common = RALVIDOR.Common.Base;
	[ValueConversion(typeof(Common.Enums.WPAKeyStatusType), typeof(Brush))]
	public class WPAKeyStatusTypeToBrushConverter : IValueConverter
	{
		static WPAKeyStatusTypeToBrushConverter()
		{
			DefaultBrush = Brushes.Gray;
			// Not-tested is opaque red (230, 0, 0) and used-in-match opaque green (0, 179, 0),
			// given in ARGB order.
			NotTestedBrush = new SolidColorBrush(Color.FromArgb(255, 230, 0, 0));
			UsedInConnectionTestBrush = Brushes.Yellow;
			UsedInMatchBrush = new SolidColorBrush(Color.FromArgb(255, 0, 179, 0));
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Brush returnBrush = DefaultBrush;

			if (value != null)
			{
				// Enum.IsDefined accepts the enum or its underlying integer type and throws for
				// any other type; undefined numbers keep the default.
				if (Enum.IsDefined(typeof(Common.Enums.WPAKeyStatusType), value))
				{
					Common.Enums.WPAKeyStatusType status = (Common.Enums.WPAKeyStatusType)value;
					// Any defined member other than these three keeps DefaultBrush.
					switch (status)
					{
						case Common.Enums.WPAKeyStatusType.NotTested:
							returnBrush = NotTestedBrush;
							break;

						case Common.Enums.WPAKeyStatusType.UsedInConnectionTest:
							returnBrush = UsedInConnectionTestBrush;
							break;

						case Common.Enums.WPAKeyStatusType.UsedInMatch:
							returnBrush = UsedInMatchBrush;
							break;
					}
				}
			}

			return returnBrush;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return false;
		}

		public static Brush DefaultBrush { get; set; }

		public static Brush NotTestedBrush { get; set; }

		public static Brush UsedInConnectionTestBrush { get; set; }

		public static Brush UsedInMatchBrush { get; set; }
	}
}
