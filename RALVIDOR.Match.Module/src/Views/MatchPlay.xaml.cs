using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Match.Module.ViewModels;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Match play screen. Its view events reach the view model's EventCommand and the tab commands.
    /// </summary>
    public partial class MatchPlay : UserControl
    {
        public MatchPlay()
        {
            InitializeComponent();
        }

        private MatchPlayViewModel ViewModel => DataContext as MatchPlayViewModel;

        private void OnLoaded(object sender, RoutedEventArgs e) => ViewModel?.EventCommand.Execute("Loaded");

        private void OnUnloaded(object sender, RoutedEventArgs e) => ViewModel?.EventCommand.Execute("Unloaded");

        private void OnTabControlLoaded(object sender, RoutedEventArgs e) => ViewModel?.TabControlLoadedCommand.Execute(sender);

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of inner lists bubble up here too; only the tab control's own count.
            if (e.OriginalSource == sender)
            {
                ViewModel?.TabSelectionChangedCommand.Execute(e.AddedItems);
            }
        }
    }

    /// <summary>
    /// Gives a station's (alliance, station) pair, the parameter of the card and E-stop commands.
    /// </summary>
    public class StationKeyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var station = value as IStationViewModel;
            return station == null ? null : Tuple.Create(station.Alliance, station.Station);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
