/*
 * Colours a card status for WPF binding. Red and Yellow get their own brushes, and everything
 * else, including a null value, gets NoneBrush, which starts out green. All three brushes are
 * settable properties whose defaults are the shared system brushes, and they are read on each
 * Convert call. Conversion back returns false.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// CardStatusTypeToBrushConverter
    /// </summary>
    [ValueConversion(typeof(CardStatusType), typeof(Brush))]
    public class CardStatusTypeToBrushConverter : IValueConverter
    {
        /// <summary>
        /// The no-card brush defaults to green, not gray as in the alliance converter. The static
        /// Brushes defaults are frozen and can be shared.
        /// </summary>
        private Brush noneBrush = Brushes.Green;
        private Brush yellowBrush = Brushes.Yellow;
        private Brush redBrush = Brushes.Red;

        /// <summary>
        /// Convert object
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fallback for a null value and for any status other than Red or Yellow. For example,
            // with the default brushes a null status shows green.
            Brush result = NoneBrush;
            // The null check keeps the unboxing cast below from throwing when no status is bound.
            // A non-null value must still be a boxed CardStatusType.
            if (value != null)
            {
                CardStatusType cardStatus = (CardStatusType)value;
                switch (cardStatus)
                {
                    case CardStatusType.Red:
                        {
                            result = RedBrush;
                            break;
                        }
                    case CardStatusType.Yellow:
                        {
                            result = YellowBrush;
                            break;
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture"></param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns false whatever the arguments, so no CardStatusType is produced.
            return false;
        }

        /// <summary>
        /// NoneBrush
        /// </summary>
        public Brush NoneBrush
        {
            get { return this.noneBrush; }
            set { this.noneBrush = value; }
        }

        /// <summary>
        /// YellowBrush
        /// </summary>
        public Brush YellowBrush
        {
            get { return this.yellowBrush; }
            set { this.yellowBrush = value; }
        }

        /// <summary>
        /// RedBrush
        /// </summary>
        public Brush RedBrush
        {
            get { return this.redBrush; }
            set { this.redBrush = value; }
        }
    }
}
