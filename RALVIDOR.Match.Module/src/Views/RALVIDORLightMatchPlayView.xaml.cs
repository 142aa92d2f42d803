/*
 * Lets an operator edit a match's team assignments and drive match control from a WPF view, using
 * a shared presentation model and an injected match controller. The model passed to the
 * constructor becomes the DataContext, so the XAML bindings and the code-behind read and write the
 * same CurrentMatch object. Each team-id text box writes a changed, numeric value into its station
 * on that model and then tells the controller which alliance and station changed. The buttons
 * either run controller commands or call the controller directly. The Controller property must be
 * assigned before SetCommandBindings or any handler that uses the controller runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using RALVIDOR.Contract;

using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Data;
using RALVIDOR.Infrastructure.Models;

namespace RALVIDOR.Match.Module.Views
{
    public partial class RALVIDORLightMatchPlayView : UserControl, IMatchPlayView
    {
        /// <summary>
        /// Assigned through the Controller property, whose setter also wires the start-auto button.
        /// </summary>
        IMatchController _controller;
        private bool _active;
        /// <summary>
        /// Shared with the XAML bindings through DataContext; the station handlers and match-number
        /// buttons write into its CurrentMatch.
        /// </summary>
        private EventManagerPresentationModel _model;

        /// <summary>
        /// Builds the controls only, leaving _model and DataContext unset, so the handlers that
        /// read _model rely on a model passed to the other constructor.
        /// </summary>
        public RALVIDORLightMatchPlayView()
        {
            InitializeComponent();
        }


        public RALVIDORLightMatchPlayView(
            EventManagerPresentationModel model)
        {
            InitializeComponent();

            _model = model;
            // Setting DataContext to the same instance keeps the bound fields and the values
            // written by the handlers in step.
            this.DataContext = _model;
        }

        public IMatchController Controller
        {
            get { return _controller; }
            set
            {
                _controller = value;
                // Only the start-auto button is wired here; SetCommandBindings wires the remaining
                // buttons.
                btnStartAuto.Command = Controller.StartAutoMatchCommand;
            }
        }

        /// <summary>
        /// Has no body, so this interface call does nothing in this view.
        /// </summary>
        public void BindData()
        {
        }

        public void RefreshFCUIData(FCUIScreen data)
        {
        }

        /// <summary>
        /// If the text does not parse as an int, such as "abc" or an empty box, the model is left
        /// as it is and the controller is not told. If the box shows "1114" and the stored id is
        /// 254, the id becomes 1114 and blue station 1 is reported as changed. If the stored id is
        /// already 1114, nothing happens.
        /// </summary>
        private void BlueStation1_LostFocus(object sender, RoutedEventArgs e)
        {
            int newBlueStation1Value = 0;

            if (Int32.TryParse(txtBlueStation1TeamId.Text,
                out newBlueStation1Value))
            {
                // Comparing first means that leaving the box without editing it does not raise a
                // StationChanged call.
                if (newBlueStation1Value != _model.CurrentMatch.BlueAllianceStation1.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.BlueAllianceStation1.TeamId =
                        newBlueStation1Value;

                    // The model is updated before this call, so the controller reads the new team
                    // id.
                    Controller.StationChanged(
                        AllianceType.Blue,
                        StationType.Station1);
                }
            }
        }

        /// <summary>
        /// Same parse, compare and notify steps as BlueStation1_LostFocus, for blue station 2.
        /// </summary>
        private void BlueStation2_LostFocus(object sender, RoutedEventArgs e)
        {
            int newBlueStation2Value = 0;

            if (Int32.TryParse(txtBlueStation2TeamId.Text,
                out newBlueStation2Value))
            {
                if (newBlueStation2Value != _model.CurrentMatch.BlueAllianceStation2.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.BlueAllianceStation2.TeamId =
                        newBlueStation2Value;

                    Controller.StationChanged(
                        AllianceType.Blue,
                        StationType.Station2);
                }
            }
        }

        /// <summary>
        /// Same steps as the other handlers, for blue station 3.
        /// </summary>
        private void BlueStation3_LostFocus(object sender, RoutedEventArgs e)
        {
            int newBlueStation3Value = 0;

            if (Int32.TryParse(txtBlueStation3TeamId.Text,
                out newBlueStation3Value))
            {
                if (newBlueStation3Value != _model.CurrentMatch.BlueAllianceStation3.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.BlueAllianceStation3.TeamId =
                        newBlueStation3Value;

                    Controller.StationChanged(
                        AllianceType.Blue,
                        StationType.Station3);
                }
            }
        }

        /// <summary>
        /// Same steps as the blue handlers, but it writes to red station 1 and reports
        /// AllianceType.Red.
        /// </summary>
        private void RedStation1_LostFocus(object sender, RoutedEventArgs e)
        {
            int newRedStation1Value = 0;

            if (Int32.TryParse(txtRedStation1TeamId.Text,
                out newRedStation1Value))
            {
                if (newRedStation1Value != _model.CurrentMatch.RedAllianceStation1.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.RedAllianceStation1.TeamId =
                        newRedStation1Value;

                    Controller.StationChanged(
                        AllianceType.Red,
                        StationType.Station1);
                }
            }
        }

        /// <summary>
        /// Same steps as the other handlers, for red station 2.
        /// </summary>
        private void RedStation2_LostFocus(object sender, RoutedEventArgs e)
        {
            int newRedStation2Value = 0;

            if (Int32.TryParse(txtRedStation2TeamId.Text,
                out newRedStation2Value))
            {
                if (newRedStation2Value != _model.CurrentMatch.RedAllianceStation2.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.RedAllianceStation2.TeamId =
                        newRedStation2Value;

                    Controller.StationChanged(
                        AllianceType.Red,
                        StationType.Station2);
                }
            }
        }

        /// <summary>
        /// Same steps as the other handlers, for red station 3.
        /// </summary>
        private void RedStation3_LostFocus(object sender, RoutedEventArgs e)
        {
            int newRedStation3Value = 0;

            if (Int32.TryParse(txtRedStation3TeamId.Text,
                out newRedStation3Value))
            {
                if (newRedStation3Value != _model.CurrentMatch.RedAllianceStation3.TeamId)
                {
                    // Update model with new value
                    _model.CurrentMatch.RedAllianceStation3.TeamId =
                        newRedStation3Value;

                    Controller.StationChanged(
                        AllianceType.Red,
                        StationType.Station3);
                }
            }
        }

        public void ResetMatch()
        {
        }

        /// <summary>
        /// Reads each command from Controller, so the controller must already be assigned. This
        /// also sets the start-auto command again after the Controller setter has set it.
        /// </summary>
        public void SetCommandBindings()
        {
            btnStartAuto.Command = Controller.StartAutoMatchCommand;
            btnStopAutoMatch.Command = Controller.StopAutoMatchCommand;
            btnStartTeleopMatch.Command = Controller.StartTeleopMatchCommand;
            btnStopTeleopMatch.Command = Controller.StopTeleopMatchCommand;
            btnResetAutoMatch.Command = Controller.ResetAutoMatchCommand;
            btnResetTeleopMatch.Command = Controller.ResetTeleopMatchCommand;

            btnRestoreDefaults.Command = Controller.RestoreMatchDefaultsCommand;
            btnResetMatch.Command = Controller.MatchResetCommand;
        }

        /// <summary>
        /// The match number is changed on the model itself, and the binding through DataContext
        /// shows the new value.
        /// </summary>
        private void btnMatchUp_Click(object sender, RoutedEventArgs e)
        {
            _model.CurrentMatch.MatchNumber++;
        }

        private void btnMatchDown_Click(object sender, RoutedEventArgs e)
        {
            // This method does no bounds check, so a match number of 1 becomes 0.
            _model.CurrentMatch.MatchNumber--;
        }

        private void btnSwitchVideo_Click(object sender, RoutedEventArgs e)
        {
            // Passes the fixed value 10 to the controller; the green button's handler passes 2
            // instead.
            this._controller.SwitchVideo(new VideoSwitchInfo(10));
        }

        private void btnSwitchGreenVideo_Click(object sender, RoutedEventArgs e)
        {
            this._controller.SwitchVideo(new VideoSwitchInfo(2));
        }
    }
}
