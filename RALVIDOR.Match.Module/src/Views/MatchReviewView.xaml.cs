/*
 * Code-behind for the match review grid. Button handlers take the chosen schedule row and copy its
 * match into the shared presentation model's EditMatch. They then ask the controller either to
 * edit that match or to show a station log. The model-taking constructor also makes that model the
 * DataContext. The controller is supplied from outside through the Controller property and must be
 * set before any button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using System;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for MatchReviewView.xaml
    /// </summary>
    public partial class MatchReviewView : UserControl, IMatchReviewView
    {
        /// <summary>
        /// Receives Edit and ShowLog requests. It is assigned only through the Controller property,
        /// never by either constructor.
        /// </summary>
        private IMatchReviewController _controller;
        /// <summary>
        /// The shared presentation model. Each handler writes the chosen match to EditMatch before
        /// calling the controller, so EditMatch already holds that match when the controller runs.
        /// </summary>
        private EventManagerPresentationModel _model;
        
        /// <summary>
        /// Builds the XAML only. No model or DataContext is assigned here.
        /// </summary>
        public MatchReviewView()
        {

            InitializeComponent();
            
        }

        public MatchReviewView(EventManagerPresentationModel model)
        {
            InitializeComponent();
            _model = model;
            // XAML bindings in this view resolve against the presentation model.
            this.DataContext = _model;
        }
           
        public void BindData()
        {
            
        }

        public IMatchReviewController Controller
        {
            set { _controller = value; }
            get { return _controller; }   
        }

        private void btnEditMatch_Click(object sender, RoutedEventArgs e)
        {
        

            // Nothing happens when no row is selected or when the selected row has no match.
            if (matchReviewGrid.SelectedItem != null)
            {
                ScheduleDetailInfo scheduleDetailInfo = matchReviewGrid.SelectedItem as ScheduleDetailInfo;
                if (scheduleDetailInfo.Match != null)
                {
                  
                    _model.EditMatch = scheduleDetailInfo.Match;                    
                    _controller.Edit();                  
                
                }
            }            
          
        }

        /// <summary>
        /// Acts only on matches whose MatchStatus equals "Complete"; any other status makes the
        /// click do nothing. The match's event id, match number and tournament level go to ShowLog
        /// together with the alliance and station.
        /// </summary>
        private void ShowMatchLog(ScheduleDetailInfo schedule, int allianceType, int stationNumber)
        {
            if (schedule.Match != null && schedule.Match.MatchStatus.Equals("Complete"))
            {
                _model.EditMatch = schedule.Match;
                _controller.ShowLog(
                    _model.EditMatch.EventId,
                    _model.EditMatch.MatchNumber,
                    _model.EditMatch.TournamentLevel,
                    allianceType,
                    stationNumber
                );
            }
        }

        /// <summary>
        /// Each station button passes a fixed alliance code and station number. Red buttons send
        /// alliance 1 and blue buttons send 2, with stations 1 to 3, so Red3 sends (1, 3). The row
        /// comes from the clicked button's DataContext.
        /// </summary>
        private void btnRed1ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 1, 1);
        }

        private void btnRed2ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 1, 2);

        }

        private void btnRed3ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 1, 3);
        }

        /// <summary>
        /// Blue buttons mirror the red ones with alliance code 2, so Blue1 sends (2, 1).
        /// </summary>
        private void btnBlue1ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 2, 1);
        }

        private void btnBlue2ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 2, 2);
        }

        private void btnBlue3ShowMatchLog_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            ScheduleDetailInfo schedule = btn.DataContext as ScheduleDetailInfo;
            ShowMatchLog(schedule, 2, 3);
        }



    }
    
}
