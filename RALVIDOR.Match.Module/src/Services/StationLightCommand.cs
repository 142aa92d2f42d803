/*
 * Turns a TeamLightState into settings for one station's three PLC light outputs, steady, slow and
 * fast, through the IPLCService held by PLCCommand. Execute switches on TeamLight: for Steady,
 * Slow or Fast it first turns the chosen output on and then the other two off, and for Off it
 * turns all three off. Every call in the chosen case is made even after an earlier one fails; the
 * result is false if any failed, and _errorMessage keeps the message of the last failure. Alliance
 * and Station pick the station that is driven.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Sets the Station Lights.
    /// </summary>
    public class StationLightCommand : PLCCommand
    {
        #region Members

        AllianceType _alliance;
        StationType _station;
        /// <summary>
        /// Picks the case Execute runs; a value other than Steady, Slow, Fast and Off makes Execute
        /// send nothing and return true.
        /// </summary>
        TeamLightState _teamLightState;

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
        /// Gets or sets a TeamLightState for this command
        /// </summary>
        public TeamLightState TeamLight
        {
            get { return _teamLightState; }
            set { _teamLightState = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor and the MatchInfo-only one do not assign _plcInterface, and Execute
        /// calls it without a check, so a service must be in place before Execute runs.
        /// </summary>
        public StationLightCommand()
        {
            _commandType = PLCCommandType.StationLightCommand;
        }

        public StationLightCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.StationLightCommand;
            _plcInterface = plcService;
        }

        /// <summary>
        /// The match is stored, but Execute does not read it.
        /// </summary>
        public StationLightCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.StationLightCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        /// <summary>
        /// Constructs an StationLightCommand
        /// </summary>
        /// <param name="match">Match Data that is needed for the command</param>
        public StationLightCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.StationLightCommand;
            _currentMatch = match;
        }

        /// <summary>
        /// Sends the Station Light Command to the Field
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            bool toReturn = true;

            switch (TeamLight)
            {
                // Set the PLC's as to what the station lights should be on
                case TeamLightState.Steady:
                    // The chosen output is turned on before the others are turned off, so for a
                    // moment between calls two outputs can both be set.
                    if (!_plcInterface.StationLight(Alliance, Station, true))
                    {
                        toReturn = false;
                        // Overwritten by each later failure, so when several calls fail only the
                        // last message remains.
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLightSlow(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLightFast(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    break;
                case TeamLightState.Slow:
                    if (!_plcInterface.StationLightSlow(Alliance, Station, true))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLight(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLightFast(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    break;
                case TeamLightState.Fast:
                    if (!_plcInterface.StationLightFast(Alliance, Station, true))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLightSlow(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLight(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    break;
                case TeamLightState.Off:
                    // Clears fast, then slow, then steady; all three calls are made even if one
                    // fails.
                    if (!_plcInterface.StationLightFast(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLightSlow(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    if (!_plcInterface.StationLight(Alliance, Station, false))
                    {
                        toReturn = false;
                        _errorMessage = _plcInterface.ErrorMessage;
                    }
                    break;
            }

            // True only if every PLC call made in the chosen case returned true.
            return toReturn;
        }

        #endregion
    }
}
