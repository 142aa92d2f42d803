/*
 * Maps an AllianceType to one of three brushes for WPF binding. Blue and Red each get their own
 * brush, and every other member gets NoneBrush. The brushes start as the shared system gray, red
 * and blue brushes and can be replaced through the properties. Convert reads the properties on
 * each call, so a change applies from the next conversion on.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// AllianceTypeToBrushConverter
    /// </summary>
    [ValueConversion(typeof(AllianceType), typeof(Brush))]
    public class AllianceTypeToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Backing fields for the brush properties. The defaults are the static Brushes instances,
        /// which are frozen and so can be shared by many elements.
        /// </summary>
        private Brush noneBrush = Brushes.Gray;
        private Brush redBrush = Brushes.Red;
        private Brush blueBrush = Brushes.Blue;

        /// <summary>
        /// Convert object
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starting from NoneBrush means any member other than Blue or Red yields the neutral
            // brush.
            Brush result = NoneBrush;
            // Unboxing cast, so value must be a boxed AllianceType, and a null value throws here
            // instead of giving the neutral brush.
            AllianceType allianceType = (AllianceType)value;
            switch (allianceType)
            {
                case AllianceType.Blue:
                    {
                        result = BlueBrush;
                        break;
                    }
                case AllianceType.Red:
                    {
                        result = RedBrush;
                        break;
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
            // Returns false whatever the arguments, so nothing is converted back to an
            // AllianceType.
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
        /// RedBrush
        /// </summary>
        public Brush RedBrush
        {
            get { return this.redBrush; }
            set { this.redBrush = value; }
        }

        /// <summary>
        /// BlueBrush
        /// </summary>
        public Brush BlueBrush
        {
            get { return this.blueBrush; }
            set { this.blueBrush = value; }
        }
    }
}
