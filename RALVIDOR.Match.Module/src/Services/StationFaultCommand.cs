using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Switches the fault flag of one station on or off through the field controller.
    /// </summary>
    public class StationFaultCommand : PLCCommand
    {
        #region Members

        AllianceType _alliance;
        StationType _station;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets an AllianceType for this command
        /// </summary>
        public AllianceType Alliance
        {
            get { return _alliance; }
            set { _alliance = value; }
        }

        /// <summary>
        /// Gets or sets a StationType for this command
        /// </summary>
        public StationType Station
        {
            get { return _station; }
            set { _station = value; }
        }

        /// <summary>
        /// Gets or sets if fault is on (true = on)
        /// </summary>
        public bool Fault { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Without a PLC service, Execute cannot be used until a service is assigned.
        /// </summary>
        public StationFaultCommand()
        {
            _commandType = PLCCommandType.StationFaultCommand;
        }

        public StationFaultCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.StationFaultCommand;
            _plcInterface = plcService;
        }

        public StationFaultCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.StationFaultCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        /// <summary>
        /// Constructs an StationFaultCommand
        /// </summary>
        /// <param name="match">Match Data that is needed for the command</param>
        public StationFaultCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.StationFaultCommand;
            _currentMatch = match;
        }

        /// <summary>
        /// Sends the Station Fault Command to the Field
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            // Returns false and copies the PLC error message when the controller refuses the
            // change.
            bool toReturn = true;

            // set the station fault on/off
            if (!_plcInterface.StationFault(Alliance, Station, Fault))
            {
                toReturn = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }
            return toReturn;
        }

        #endregion
    }
}
