/*
 * Holds one field monitor record's values for display, plus a rolling sparkline history of the
 * last 20 records. UpdateFromFieldMonitorData copies each incoming record into change-notifying
 * properties, but only while IsLoaded is true. IsLoaded becomes true when the sparkline's Loaded
 * command runs, and only if IsLoading was already set by the caller. The Unloaded command clears
 * both flags. DSImage and DSToolTip are computed on every read from Connection and StationStatus
 * through CurrentConnectionStatus. The setters of Connection, DSLinkActive and StationStatus raise
 * change notifications for these two computed properties so bound views re-read them.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class FieldMonitorDataViewModel : BindableBase, IFieldMonitorDataViewModel
    {
        /// <summary>
        /// The two commands are the only way IsLoaded changes inside this class. A view binds them
        /// to its load and unload events.
        /// </summary>
        public FieldMonitorDataViewModel()
        {
            // define the commands
            VoltageSparklineLoadedCommand = new DelegateCommand(OnVoltageSparklineLoaded);
            VoltageSparklineUnloadedCommand = new DelegateCommand(OnVoltageSparklineUnloaded);
        }

        public ICommand VoltageSparklineLoadedCommand { get; private set; }
        public ICommand VoltageSparklineUnloadedCommand { get; private set; }

        /// <summary>
        /// Both flags are plain auto-properties that raise no PropertyChanged. IsLoading has to be
        /// set to true from outside before the Loaded command runs, or updates never start.
        /// </summary>
        public bool IsLoaded { get; set; }
        public bool IsLoading { get; set; }

        /// <summary>
        /// Voltage Sparkline View Loaded
        /// </summary>
        private void OnVoltageSparklineLoaded()
        {
            // A Loaded event that arrives while IsLoading is false leaves IsLoaded false.
            // UpdateFromFieldMonitorData then keeps ignoring data until another Loaded arrives
            // after IsLoading is set.
            if (IsLoading) IsLoaded = true;
        }

        /// <summary>
        /// Voltage Sparkline View Unloaded
        /// </summary>
        private void OnVoltageSparklineUnloaded()
        {
            // Both flags are reset, so after an unload the caller must set IsLoading again before
            // the next Loaded for updates to resume.
            IsLoaded = false;
            IsLoading = false;
        }

        /// <summary>
        /// Takes one monitor record, appends it to the sparkline history and copies its values into
        /// the bound properties. Records that arrive while IsLoaded is false are dropped: no
        /// sparkline point is added and no property changes.
        /// </summary>
        public void UpdateFromFieldMonitorData(FieldMonitorData fm)
        {
            // Guarding both the sparkline and the property copy keeps an unloaded view from
            // accumulating history or raising notifications.
            if (IsLoaded)
            {
                // add the data to the observable collection
                if (SparklineData == null) SparklineData = new ObservableCollection<FieldMonitorData>() { fm };
                else
                {
                    // Add and RemoveAt raise collection-changed events on the existing collection.
                    // The SparklineData property itself is not reassigned here.
                    SparklineData.Add(fm);

                    // This trims the history to the newest 20 records. For example, at 20 items
                    // the add makes 21, and one pass removes index 0, leaving 20. A loop is used,
                    // not a single removal, so a collection assigned through the setter with more
                    // than 20 items is also cut down on the next update.
                    while (SparklineData.Count > 20)
                    {
                        SparklineData.RemoveAt(0);
                    }
                }

                // Alliance and Station are auto-properties, so assigning them raises no
                // PropertyChanged. Every other assignment below goes through SetProperty, which
                // notifies only when the value actually differs.
                Alliance = fm.Alliance;
                Station = fm.Station;
                TeamNumber = fm.TeamNumber;
                Connection = fm.Connection;
                LinkActive = fm.LinkActive;
                DSLinkActive = fm.DSLinkActive;
                RadioLink = fm.RadioLink;
                RIOLink = fm.RIOLink;
                IsBypassed = fm.IsBypassed;
                Battery = fm.Battery;
                Brownout = fm.Brownout;
                MonitorStatus = fm.MonitorStatus;
                AverageTripTime = fm.AverageTripTime;
                LostPackets = fm.LostPackets;
                MACAddress = fm.MACAddress;
                Signal = fm.Signal;
                Noise = fm.Noise;
                SNR = fm.SNR;
                Inactivity = fm.Inactivity;
                RxMCS = fm.RxMCS;
                RxMCSBandWidth = fm.RxMCSBandWidth;
                RxPackets = fm.RxPackets;
                RxRate = fm.RxRate;
                TxMCS = fm.TxMCS;
                TxMCSBandWidth = fm.TxMCSBandWidth;
                TxPackets = fm.TxPackets;
                TxRate = fm.TxRate;
                DataRateTotal = fm.DataRateTotal;
                DataRateToRobot = fm.DataRateToRobot;
                DataRateFromRobot = fm.DataRateFromRobot;
                BWUtilization = fm.BWUtilization;
                StationStatus = fm.StationStatus;
                DriverStationIsOfficial = fm.DriverStationIsOfficial;
            }
        }

        /// <summary>
        /// These fields back the notifying properties below. Each one starts at its type's default
        /// value until the first update copies a record in.
        /// </summary>
        private int teamNumber;
        private bool connection;
        private bool linkActive;
        private bool dsLinkActive;
        private bool radioLink;
        private bool rioLink;
        private bool isBypassed;
        private bool driverStationIsOfficial;
        private DSStationStatus stationStatus;
        private decimal battery;
        private bool brownout;
        private MonitorStatusType monitorStatus;
        private int averageTripTime;
        private int lostPackets;
        private int? signal;
        private int? noise;
        private decimal dataRateTotal;
        private decimal dataRateToRobot;
        private decimal dataRateFromRobot;
        private BWUtilizationType bwUtilization;

        /// <summary>
        /// Starts as an empty collection, so the null branch in UpdateFromFieldMonitorData is
        /// reached only if null is assigned through the setter.
        /// </summary>
        private ObservableCollection<FieldMonitorData> sparklineData = new ObservableCollection<FieldMonitorData>();
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }

        public int TeamNumber
        {
            get { return teamNumber; }
            set
            {
                SetProperty(ref teamNumber, value, "TeamNumber");
            }
        }

        /// <summary>
        /// SetProperty returns true only when the value changed. Only then are DSImage and
        /// DSToolTip re-announced, because both are derived from Connection.
        /// </summary>
        public bool Connection
        {
            get { return connection; }
            set
            {
                if (SetProperty(ref connection, value, "Connection"))
                {
                    RaisePropertyChanged("DSImage");
                    RaisePropertyChanged("DSToolTip");
                }
            }
        }

        public bool LinkActive        
        {
            get { return linkActive; }
            set
            {
                SetProperty(ref linkActive, value, "LinkActive");
            }
        }

        /// <summary>
        /// Uses the expression-based overload to raise the same two notifications as Connection. It
        /// does this only when the value changed.
        /// </summary>
        public bool DSLinkActive
        {
            get { return dsLinkActive; }
            set
            {
                if (SetProperty(ref dsLinkActive, value, "DSLinkActive"))
                {
                    OnPropertyChanged(() => DSImage);
                    OnPropertyChanged(() => DSToolTip);
                }
            }
        }

        public bool RadioLink
        {
            get { return radioLink; }
            set
            {
                SetProperty(ref radioLink, value, "RadioLink");
            }
        }

        public bool RIOLink
        {
            get { return rioLink; }
            set
            {
                SetProperty(ref rioLink, value, "RIOLink");
            }
        }

        public bool IsBypassed
        {
            get { return isBypassed; }
            set
            {
                SetProperty(ref isBypassed, value, "IsBypassed");
            }
        }

        /// <summary>
        /// StationStatus picks the connected sub-state in CurrentConnectionStatus, so a change here
        /// re-announces both derived properties.
        /// </summary>
        public DSStationStatus StationStatus
        {
            get { return stationStatus; }
            set
            {
                if (SetProperty(ref stationStatus, value, "StationStatus"))
                {
                    OnPropertyChanged(() => DSImage);
                    OnPropertyChanged(() => DSToolTip);
                }
            }
        }

        public bool DriverStationIsOfficial
        {
            get { return driverStationIsOfficial; }
            set
            {
                SetProperty(ref driverStationIsOfficial, value, "DriverStationIsOfficial");
            }
        }

        public decimal Battery
        {
            get { return battery; }
            set
            {
                SetProperty(ref battery, value, "Battery");
            }
        }

        /// <summary>
        /// Assigning a new collection raises PropertyChanged for SparklineData. Adding to or
        /// removing from the existing one raises only the collection's own change events.
        /// </summary>
        public ObservableCollection<FieldMonitorData> SparklineData
        {
            get { return sparklineData; }
            set
            {
                SetProperty(ref sparklineData, value, "SparklineData");
            }
        }

        public bool Brownout
        {
            get { return brownout; }
            set
            {
                SetProperty(ref brownout, value, "Brownout");
            }
        }

        public MonitorStatusType MonitorStatus
        {
            get { return monitorStatus; }
            set
            {
                SetProperty(ref monitorStatus, value, "MonitorStatus");
            }
        }

        public int AverageTripTime
        {
            get { return averageTripTime; }
            set
            {
                SetProperty(ref averageTripTime, value, "AverageTripTime");
            }
        }

        public int LostPackets
        {
            get { return lostPackets; }
            set
            {
                SetProperty(ref lostPackets, value, "LostPackets");
            }
        }

        private string macAddress;

        public string MACAddress
        {
            get { return macAddress; }
            set
            {
                SetProperty(ref macAddress, value, "MACAddress");
            }
        }

        /// <summary>
        /// Signal and Noise are nullable, so a record without radio readings shows as null rather
        /// than zero.
        /// </summary>
        public int? Signal
        {
            get { return signal; }
            set
            {
                SetProperty(ref signal, value, "Signal");
            }
        }

        public int? Noise
        {
            get { return noise; }
            set
            {
                SetProperty(ref noise, value, "Noise");
            }
        }

        private int snr;

        /// <summary>
        /// SNR is a non-nullable int, unlike Signal and Noise.
        /// </summary>
        public int SNR
        {
            get { return snr; }
            set
            {
                SetProperty(ref snr, value, "SNR");
            }
        }

        private int inactivity;

        public int Inactivity
        {
            get { return inactivity; }
            set
            {
                SetProperty(ref inactivity, value, "Inactivity");
            }
        }

        private decimal? txRate;

        public decimal? TxRate
        {
            get { return txRate; }
            set
            {
                SetProperty(ref txRate, value, "TxRate");
            }
        }

        private int? txMCS;

        public int? TxMCS
        {
            get { return txMCS; }
            set
            {
                SetProperty(ref txMCS, value, "TxMCS");
            }
        }

        private int? txMCSBandWidth;

        public int? TxMCSBandWidth
        {
            get { return txMCSBandWidth; }
            set
            {
                SetProperty(ref txMCSBandWidth, value, "TxMCSBandWidth");
            }
        }

        /// <summary>
        /// TxVHT and TxVHTNSS, like their Rx counterparts, are auto-properties with no change
        /// notification. UpdateFromFieldMonitorData does not assign them.
        /// </summary>
        public bool? TxVHT { get; set; }

        public int? TxVHTNSS { get; set; }

        private int txPackets;

        public int TxPackets
        {
            get { return txPackets; }
            set
            {
                SetProperty(ref txPackets, value, "TxPackets");
            }
        }

        private decimal? rxRate;

        public decimal? RxRate
        {
            get { return rxRate; }
            set
            {
                SetProperty(ref rxRate, value, "RxRate");
            }
        }

        private int? rxMCS;

        public int? RxMCS
        {
            get { return rxMCS; }
            set
            {
                SetProperty(ref rxMCS, value, "RxMCS");
            }
        }

        private int? rxMCSBandWidth;

        public int? RxMCSBandWidth
        {
            get { return rxMCSBandWidth; }
            set
            {
                SetProperty(ref rxMCSBandWidth, value, "RxMCSBandWidth");
            }
        }

        public bool? RxVHT { get; set; }

        public int? RxVHTNSS { get; set; }

        private int rxPackets;

        public int RxPackets
        {
            get { return rxPackets; }
            set
            {
                SetProperty(ref rxPackets, value, "RxPackets");
            }
        }

        public decimal DataRateTotal
        {
            get { return dataRateTotal; }
            set
            {
                SetProperty(ref dataRateTotal, value, "DataRateTotal");
            }
        }

        public decimal DataRateToRobot
        {
            get { return dataRateToRobot; }
            set
            {
                SetProperty(ref dataRateToRobot, value, "DataRateToRobot");
            }
        }

        public decimal DataRateFromRobot
        {
            get { return dataRateFromRobot; }
            set
            {
                SetProperty(ref dataRateFromRobot, value, "DataRateFromRobot");
            }
        }

        public BWUtilizationType BWUtilization
        {
            get { return bwUtilization; }
            set
            {
                SetProperty(ref bwUtilization, value, "BWUtilization");
            }
        }

        /// <summary>
        /// Maps the connection state to a pack URI for an image resource in this assembly.
        /// CurrentConnectionStatus only ever returns one of the five values handled here, so the
        /// result is never null in practice.
        /// </summary>
        public string DSImage
        {
            get 
            {
                string image = null;

                switch (CurrentConnectionStatus)
                {
                    case DSConnectionStatusType.Connected:
                        image = "pack://application:,,,/RALVIDOR.Match.Module;component/Images/GreenCircle.png";
                    break;
                    case DSConnectionStatusType.ConnectedDSNotRunning:
                        image = "pack://application:,,,/RALVIDOR.Match.Module;component/Images/GreenCircleX.png";
                    break;
                    case DSConnectionStatusType.ConnectedWaiting:
                        image = "pack://application:,,,/RALVIDOR.Match.Module;component/Images/YellowCircleW.png";
                    break;
                    case DSConnectionStatusType.ConnectedWrongStation:
                    image = "pack://application:,,,/RALVIDOR.Match.Module;component/Images/YellowCircleM.png";
                    break;
                    case DSConnectionStatusType.NotConnected:
                    image = "pack://application:,,,/RALVIDOR.Match.Module;component/Images/RedSquare.png";
                    break;
                }

                return image; 
            }
        }

        /// <summary>
        /// Uses the same five-way mapping as DSImage. For example, ConnectedWrongStation gives "PC
        /// Connected, DS running in wrong station".
        /// </summary>
        public string DSToolTip
        {
            get
            {
                string tooltip = null;

                switch (CurrentConnectionStatus)
                {
                    case DSConnectionStatusType.Connected:
                        tooltip = "PC Connected, DS running";
                        break;
                    case DSConnectionStatusType.ConnectedDSNotRunning:
                        tooltip = "PC Connected, DS not running";
                        break;
                    case DSConnectionStatusType.ConnectedWaiting:
                        tooltip = "PC Connected, DS running waiting for prestart";
                        break;
                    case DSConnectionStatusType.ConnectedWrongStation:
                        tooltip = "PC Connected, DS running in wrong station";
                        break;
                    case DSConnectionStatusType.NotConnected:
                        tooltip = "No PC Connected";
                        break;
                }

                return tooltip;
            }
        }

        /// <summary>
        /// Combines Connection and StationStatus into one display state. If Connection is false,
        /// the result is NotConnected whatever StationStatus holds. If Connection is true and
        /// StationStatus is Waiting, the result is ConnectedWaiting, which gives the yellow W image
        /// and the prestart tooltip. A StationStatus outside the four listed cases leaves the
        /// NotConnected default even while connected.
        /// </summary>
        private DSConnectionStatusType CurrentConnectionStatus
        {
            get 
            {
                var result = DSConnectionStatusType.NotConnected;

                if (Connection)
                {
                    switch (StationStatus)
                    {
                        case DSStationStatus.Bad:
                            result = DSConnectionStatusType.ConnectedWrongStation;
                            break;
                        case DSStationStatus.Good:
                            result = DSConnectionStatusType.Connected;
                            break;
                        case DSStationStatus.Waiting:
                            result = DSConnectionStatusType.ConnectedWaiting;
                            break;
                        case DSStationStatus.Unknown:
                            result = DSConnectionStatusType.ConnectedDSNotRunning;
                            break;
                    }
                }

                return result;
            }
        }
    }
}
