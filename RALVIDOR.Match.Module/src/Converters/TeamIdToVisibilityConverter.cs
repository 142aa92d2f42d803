/*
 * Returns Visible only when the bound TeamId has the alliance and station configured on this
 * converter instance, and Hidden otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Converters
{
    /// <summary>
    /// Converts teamids to visibility so that we can compare station and alliance
    /// and determine if we should make an element visible or not
    /// </summary>
    [ValueConversion(typeof(TeamId), typeof(Visibility))]
    public class TeamIdToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Held as plain ints and cast to AllianceType and StationType by numeric value at each
        /// comparison; both start at 0.
        /// </summary>
        private int _alliance = 0;
        private int _station = 0;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TeamId teamId = value as TeamId;

            if (teamId != null &&
                teamId.Alliance == (AllianceType)_alliance &&
                teamId.Station == (StationType)_station)
            {
                return Visibility.Visible;
            }

            // A null value or a value that is not a TeamId also ends here; Hidden, unlike
            // Collapsed, keeps the element's layout space.
            return Visibility.Hidden;
        }

        /// <summary>
        /// Never yields a TeamId; it returns Hidden for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Hidden; //this shouldn't happen
        }


        public int Alliance
        {
            get
            {
                return _alliance;
            }

            set
            {
                _alliance = value;
            }
        }

        public int Station
        {
            get
            {
                return _station;
            }

            set
            {
                _station = value;
            }
        }
    }
}
