/*
 * Maps a key status value to tooltip text using four static, settable strings set once in the
 * static constructor; they are shared, so setting one changes the text every instance returns
 * afterwards.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace RALVIDOR.Base.Converters
{
	using Common = RALVIDOR.Common.Base;
	[ValueConversion(typeof(Common.Enums.WPAKeyStatusType), typeof(string))]
	public class WPAKeyStatusTypeToToolTipStringConverter : IValueConverter
	{
		static WPAKeyStatusTypeToToolTipStringConverter()
		{
			DefaultToolTip = "No WPA key status available";
			NotTestedToolTip = "WPA key has not been used";
			UsedInConnectionTestToolTip = "WPA key has been used for connection test";
			UsedInMatchToolTip = "WPA key has been used in a match";
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string returnString = DefaultToolTip;

			if (value != null)
			{
				// Null, numbers outside the enum and other defined members fall through to
				// DefaultToolTip; a value of an unrelated type makes Enum.IsDefined throw.
				if (Enum.IsDefined(typeof(Common.Enums.WPAKeyStatusType), value))
				{
					// The cast works for both a boxed enum and a boxed integer of its underlying
					// type, since both passed the check above.
					Common.Enums.WPAKeyStatusType status = (Common.Enums.WPAKeyStatusType)value;
					switch(status)
					{
						case Common.Enums.WPAKeyStatusType.NotTested:
							returnString = NotTestedToolTip;
							break;

						case Common.Enums.WPAKeyStatusType.UsedInConnectionTest:
							returnString = UsedInConnectionTestToolTip;
							break;

						case Common.Enums.WPAKeyStatusType.UsedInMatch:
							returnString = UsedInMatchToolTip;
							break;
					}
				}
			}

			return returnString;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return false;
		}

		public static string DefaultToolTip { get; set; }

		public static string NotTestedToolTip { get; set; }

		public static string UsedInConnectionTestToolTip { get; set; }

		public static string UsedInMatchToolTip { get; set; }
	}
}
