/*
 * Presents status for six driver stations, blue 1 to 3 and red 1 to 3, and registers itself with
 * the match controller on construction so the controller can reach it. StationStatus starts with
 * one FieldMonitorDataViewModel per alliance and station, and six separate flags let the view show
 * a version warning per station. Every public property raises change notification.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class StationStatusViewModel : BindableBase, IStationStatusViewModel
    {
        private ObservableCollection<IFieldMonitorDataViewModel> stationStatus;

        private bool stationBlue1ShowVersionWarning = false;
        private bool stationBlue2ShowVersionWarning = false;
        private bool stationBlue3ShowVersionWarning = false;
        private bool stationRed1ShowVersionWarning = false;
        private bool stationRed2ShowVersionWarning = false;
        private bool stationRed3ShowVersionWarning = false;

        private IMatchController controller;
        private ILogger logger;

        public StationStatusViewModel(IMatchController controllerParam, ILogger<StationStatusViewModel> loggerParam)
        {
            this.controller = controllerParam;
            // The controller receives this instance before StationStatus is filled, so
            // StationStatus is still null at that moment.
            this.controller.StationStatusViewModel = this;
            logger = loggerParam;
            // Entries run blue stations 1 to 3 then red 1 to 3, so index 0 is blue station 1 and
            // index 5 is red station 3; any code that addresses entries by position depends on
            // this order.
            this.StationStatus = new ObservableCollection<IFieldMonitorDataViewModel>() {
                new FieldMonitorDataViewModel(){ Alliance = AllianceType.Blue, Station = StationType.Station1}, new FieldMonitorDataViewModel() { Alliance = AllianceType.Blue, Station = StationType.Station2 }, new FieldMonitorDataViewModel() { Alliance = AllianceType.Blue, Station = StationType.Station3 },
                new FieldMonitorDataViewModel(){ Alliance = AllianceType.Red, Station = StationType.Station1}, new FieldMonitorDataViewModel() { Alliance = AllianceType.Red, Station = StationType.Station2 }, new FieldMonitorDataViewModel() { Alliance = AllianceType.Red, Station = StationType.Station3 }

            };
        }

        /// <summary>
        /// Replacing the collection raises change notification, discarding the six entries built by
        /// the constructor.
        /// </summary>
        public ObservableCollection<IFieldMonitorDataViewModel> StationStatus { get => stationStatus; set => SetProperty(ref stationStatus, value); }

        /// <summary>
        /// Each flag starts false and is set on its own; nothing here ties a flag to its entry in
        /// StationStatus.
        /// </summary>
        public bool StationBlue1ShowVersionWarning { get => stationBlue1ShowVersionWarning; set => SetProperty(ref stationBlue1ShowVersionWarning, value); }
        public bool StationBlue2ShowVersionWarning { get => stationBlue2ShowVersionWarning; set => SetProperty(ref stationBlue2ShowVersionWarning, value); }
        public bool StationBlue3ShowVersionWarning { get => stationBlue3ShowVersionWarning; set => SetProperty(ref stationBlue3ShowVersionWarning, value); }
        public bool StationRed1ShowVersionWarning { get => stationRed1ShowVersionWarning; set => SetProperty(ref stationRed1ShowVersionWarning, value); }
        public bool StationRed2ShowVersionWarning { get => stationRed2ShowVersionWarning; set => SetProperty(ref stationRed2ShowVersionWarning, value); }
        public bool StationRed3ShowVersionWarning { get => stationRed3ShowVersionWarning; set => SetProperty(ref stationRed3ShowVersionWarning, value); }
    }
}
