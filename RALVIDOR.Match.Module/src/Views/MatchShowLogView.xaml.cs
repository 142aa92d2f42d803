/*
 * Code-behind for a view that displays a list of driver station log records and passes the close
 * request back to its assigned controller.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Collections.Generic;

using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
	public partial class MatchShowLogView : System.Windows.Controls.UserControl, IMatchShowLogView
	{
        IMatchReviewController _controller;

        public void BindData(List<RALVIDOR.Match.Module.Controllers.MatchReviewController.DriverStationLogRecord> logRecords)
        {
            // Resetting to null first forces bindings to refresh even when the same list instance
            // is passed again after being changed in place.
            this.DataContext = null;
            this.DataContext = logRecords;
        }

        public IMatchReviewController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        private void btnCloseLog_Click(object sender, RoutedEventArgs e)
        {
            this.Controller.CancelShowLog();
        }

        public MatchShowLogView()
        {
            InitializeComponent();
        }

	}
}
