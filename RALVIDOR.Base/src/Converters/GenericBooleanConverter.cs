using System;
using System.Windows.Data;
using System.Globalization;

namespace RALVIDOR.Base.Converters
{
	/// <summary>
	/// Turns a bool into one of two values of type T (true gives TrueValue) and back.
	/// </summary>
	public class GenericBooleanConverter<T> : IValueConverter
	{
		public GenericBooleanConverter(T trueValue, T falseValue)
		{
			TrueValue = trueValue;
			FalseValue = falseValue;
		}

		public T TrueValue { get; set; }

		public T FalseValue { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool b && b ? TrueValue : FalseValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is T t && Equals(t, TrueValue);
		}
	}
}
