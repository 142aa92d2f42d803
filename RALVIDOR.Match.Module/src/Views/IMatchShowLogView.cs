/*
 * Log view contract; BindData takes a list of the DriverStationLogRecord type nested inside
 * MatchReviewController.
 */
using System.Collections.Generic;
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IMatchShowLogView
    {
        IMatchReviewController Controller
        {
            get;
            set;
        }

        void BindData(List<MatchReviewController.DriverStationLogRecord> logRecords);
    }
}
