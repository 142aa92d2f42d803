/*
 * Code-behind for a WPF user control where an operator enters team numbers for three blue and
 * three red stations, toggles a bypass per station and issues a card per station. Each handler
 * reads its own named XAML control and forwards the change to the controller with a fixed alliance
 * and station pair. Team-number handlers also write the new id into the shared presentation model,
 * which is the control's DataContext. The Controller property must be assigned before the operator
 * interacts, since every handler calls through it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Events;
using RALVIDOR.Contract;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.ServiceModel;
using System.ServiceModel.Description;
namespace RALVIDOR.Match.Module.Views
{
    public partial class MatchPlayView : UserControl, IMatchPlayView
    {
        /// <summary>
        /// Assigned from outside through the Controller property; every event handler below calls
        /// through it.
        /// </summary>
        private IMatchController _controller;
        /// <summary>
        /// Serves as the DataContext; the team-number handlers read and write CurrentMatch station
        /// team ids on it directly.
        /// </summary>
        private EventManagerPresentationModel _model;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Only loads the XAML; the model and aggregator stay unset, so this instance gets no
        /// DataContext and no event subscription.
        /// </summary>
        public MatchPlayView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the model as DataContext so the XAML bindings resolve against it. It then
        /// subscribes RefreshTeamSelection to TeamSelectionChanged with the UIThread option, so the
        /// callback runs on the dispatcher thread even when the event is published from another
        /// thread.
        /// </summary>
        public MatchPlayView(EventManagerPresentationModel model, IEventAggregator eventAggregator)
        {
            InitializeComponent();
            _model = model;
            _eventAggregator = eventAggregator;
            DataContext = _model;
            _eventAggregator.GetEvent<TeamSelectionChanged>().Subscribe(RefreshTeamSelection, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
        }

        public IMatchController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        public void BindData()
        {
        }

        /// <summary>
        /// Setting this replaces the field the handlers read; the DataContext keeps whatever the
        /// constructor assigned.
        /// </summary>
        public EventManagerPresentationModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public void RefreshTeamSelection(TeamId team)
        {

        }

        public void ResetMatch()
        {

        }

        public void SetCommandBindings()
        {

        }

        /// <summary>
        /// Maps the module's alignment enum to WPF TextAlignment; any value the switch does not
        /// list falls through to Center.
        /// </summary>
        private TextAlignment GetAlignment(RALVIDOR.Match.Module.Data.HorizontalAlignment allignment)
        {
            switch (allignment)
            {
                case RALVIDOR.Match.Module.Data.HorizontalAlignment.Center:
                    return TextAlignment.Center;
                case RALVIDOR.Match.Module.Data.HorizontalAlignment.Left:
                    return TextAlignment.Left;
                case RALVIDOR.Match.Module.Data.HorizontalAlignment.Right:
                    return TextAlignment.Right;
            }
            return TextAlignment.Center;

        }

        /// <summary>
        /// Acts only when the text parses and differs from the stored id. With a stored id of 1234,
        /// "1234" does nothing, "abc" does nothing, and "0042" stores 42 and notifies the
        /// controller.
        /// </summary>
        private void BlueStation1_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            // TryParse leaves teamId at 0 on failure, so the success flag, not the value, decides
            // whether anything changes.
            bool success = Int32.TryParse(txtBlueStation1TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.BlueAllianceStation1.TeamId)
            { 
                        // The model is written before the controller calls, so the controller sees
                        // the new id in CurrentMatch. StationChanged is sent before TeamChanged.
                        _model.CurrentMatch.BlueAllianceStation1.TeamId = teamId;
                        Controller.StationChanged(AllianceType.Blue, StationType.Station1);
                        Controller.TeamChanged(AllianceType.Blue, StationType.Station1, teamId);
            }
        }

        /// <summary>
        /// Same parse, compare, store and notify sequence as blue station 1, for blue station 2.
        /// </summary>
        private void BlueStation2_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            bool success = Int32.TryParse(txtBlueStation2TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.BlueAllianceStation2.TeamId)
           {
                        _model.CurrentMatch.BlueAllianceStation2.TeamId = teamId;
                        Controller.StationChanged(AllianceType.Blue, StationType.Station2);
                        Controller.TeamChanged(AllianceType.Blue, StationType.Station2, teamId);
           }
        }

        /// <summary>
        /// Same sequence for blue station 3, reading its own text box and model slot.
        /// </summary>
        private void BlueStation3_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            bool success = Int32.TryParse(txtBlueStation3TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.BlueAllianceStation3.TeamId)
            {
                    _model.CurrentMatch.BlueAllianceStation3.TeamId = teamId;
                    Controller.StationChanged(AllianceType.Blue, StationType.Station3);
                    Controller.TeamChanged(AllianceType.Blue, StationType.Station3, teamId);
            }
        }
        /// <summary>
        /// Same sequence for red station 1.
        /// </summary>
        private void RedStation1_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            bool success = Int32.TryParse(txtRedStation1TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.RedAllianceStation1.TeamId)
            {
                            _model.CurrentMatch.RedAllianceStation1.TeamId = teamId;
                            Controller.StationChanged(AllianceType.Red, StationType.Station1);
                            Controller.TeamChanged(AllianceType.Red, StationType.Station1, teamId);
            }
        }

        /// <summary>
        /// Same sequence for red station 2.
        /// </summary>
        private void RedStation2_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            bool success = Int32.TryParse(txtRedStation2TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.RedAllianceStation2.TeamId)
            {
                        _model.CurrentMatch.RedAllianceStation2.TeamId = teamId;
                        Controller.StationChanged(AllianceType.Red, StationType.Station2);
                        Controller.TeamChanged(AllianceType.Red, StationType.Station2, teamId);
            }
        }

        /// <summary>
        /// Same sequence for red station 3.
        /// </summary>
        private void RedStation3_LostFocus(object sender, RoutedEventArgs e)
        {
            int teamId = 0;
            bool success = Int32.TryParse(txtRedStation3TeamId.Text, out teamId);
            if (success && teamId != _model.CurrentMatch.RedAllianceStation3.TeamId)
            {
                        _model.CurrentMatch.RedAllianceStation3.TeamId = teamId;
                        Controller.StationChanged(AllianceType.Red, StationType.Station3);
                        Controller.TeamChanged(AllianceType.Red, StationType.Station3, teamId);
            }
        }
        /// <summary>
        /// By the time Click fires, WPF has already toggled the checkbox, so IsChecked is the
        /// requested state. If the controller returns false, the checkbox is flipped back, and the
        /// UI keeps matching the last accepted state.
        /// </summary>
        private void chkBlue3Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Blue, StationType.Station3, (bool)chkBlue3Bypass.IsChecked))
                chkBlue3Bypass.IsChecked = !chkBlue3Bypass.IsChecked;
        }

        /// <summary>
        /// Same request-then-revert pattern for blue station 2.
        /// </summary>
        private void chkBlue2Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Blue, StationType.Station2, (bool)chkBlue2Bypass.IsChecked))
                chkBlue2Bypass.IsChecked = !chkBlue2Bypass.IsChecked;
        }

        /// <summary>
        /// Same request-then-revert pattern for blue station 1.
        /// </summary>
        private void chkBlue1Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Blue, StationType.Station1, (bool)chkBlue1Bypass.IsChecked))
                chkBlue1Bypass.IsChecked = !chkBlue1Bypass.IsChecked;
        }

        /// <summary>
        /// Same request-then-revert pattern for red station 1.
        /// </summary>
        private void chkRed1Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Red, StationType.Station1, (bool)chkRed1Bypass.IsChecked))
                chkRed1Bypass.IsChecked = !chkRed1Bypass.IsChecked;
        }

        /// <summary>
        /// Same request-then-revert pattern for red station 2.
        /// </summary>
        private void chkRed2Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Red, StationType.Station2, (bool)chkRed2Bypass.IsChecked))
                chkRed2Bypass.IsChecked = !chkRed2Bypass.IsChecked;
        }

        /// <summary>
        /// Same request-then-revert pattern for red station 3.
        /// </summary>
        private void chkRed3Bypass_Click(object sender, RoutedEventArgs e)
        {
            if (!Controller.SetBypass(AllianceType.Red, StationType.Station3, (bool)chkRed3Bypass.IsChecked))
                chkRed3Bypass.IsChecked = !chkRed3Bypass.IsChecked;
        }

        /// <summary>
        /// Always passes true, so this button can only set a card; nothing in this handler clears
        /// it or changes UI state.
        /// </summary>
        private void btnBlueAllianceStation1Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station1, true);
        }

        /// <summary>
        /// Card request for blue station 2, again always true.
        /// </summary>
        private void btnBlueAllianceStation2Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station2, true);
        }

        /// <summary>
        /// Card request for blue station 3.
        /// </summary>
        private void btnBlueAllianceStation3Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station3, true);
        }

        /// <summary>
        /// Card request for red station 1.
        /// </summary>
        private void btnRedAllianceStation1Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Red, StationType.Station1, true);
        }

        /// <summary>
        /// Card request for red station 2.
        /// </summary>
        private void btnRedAllianceStation2Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Red, StationType.Station2, true);
        }

        /// <summary>
        /// Card request for red station 3.
        /// </summary>
        private void btnRedAllianceStation3Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Red, StationType.Station3, true);
        }

    }
}
