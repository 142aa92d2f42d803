/*
 * PLC command that sets or clears a robot fault for one alliance station by forwarding Alliance,
 * Station and Fault to the PLC service.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class RobotFaultCommand : PLCCommand
    {
        /// <summary>
        /// No constructor assigns Alliance or Station, so both stay at their zero enum values until
        /// callers set them before Execute.
        /// </summary>
        private AllianceType _alliance;
        private StationType _station;

        public AllianceType Alliance
        {
            get { return _alliance; }
            set { _alliance = value; }
        }

        public StationType Station
        {
            get { return _station; }
            set { _station = value; }
        }

        public bool Fault { get; set; }

        public RobotFaultCommand()
        {
            _commandType = PLCCommandType.RobotFaultCommand;
        }

        public RobotFaultCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.RobotFaultCommand;
            _plcInterface = plcService;
        }

        public RobotFaultCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.RobotFaultCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public RobotFaultCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.RobotFaultCommand;
            _currentMatch = match;    
        }

        /// <summary>
        /// Returns false and copies the PLC service's ErrorMessage when RobotFault fails;
        /// PLCInterface must be non-null by the time this runs.
        /// </summary>
        public override bool Execute()
        {
            bool result = true;

            if (!_plcInterface.RobotFault(Alliance, Station, Fault))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }

            return result;
        }
    }
}
