/*
 * Code-behind for the alliance scoring view. The view model is set as DataContext before
 * InitializeComponent, so bindings resolve when the XAML loads. LoadedCommand runs on every Loaded
 * event, and numeric up-down focus loss is passed to UpDownLostFocusCommand.
 */
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.S2022.Enums;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Interaction logic for AllianceScoring.xaml
    /// </summary>
    public partial class AllianceScoring : UserControl
    {
        public AllianceScoring(AllianceScoringViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            Loaded += (s, e) => vm.LoadedCommand.Execute(null);
        }

        /// <summary>
        /// The cast throws if DataContext has been replaced by an object of another type.
        /// </summary>
        private void OnUpDownLostFocus(object sender, RoutedEventArgs e) => ((AllianceScoringViewModel)DataContext).UpDownLostFocusCommand.Execute(null);
    }
}
