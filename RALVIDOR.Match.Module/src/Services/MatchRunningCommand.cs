/*
 * PLC command that forwards its Running flag to the PLC service's MatchRunning and reports whether
 * the call succeeded.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MatchRunningCommand : PLCCommand
    {
        public bool Running { get; set; }

        public MatchRunningCommand()
        {
            _commandType = PLCCommandType.MatchRunningCommand;
        }

        public MatchRunningCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.MatchRunningCommand;
            _plcInterface = plcService;
        }

        public MatchRunningCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.MatchRunningCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public MatchRunningCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.MatchRunningCommand;
            _currentMatch = match;    
        }

        /// <summary>
        /// Needs PLCInterface set, since two constructors leave it null; on failure the result is
        /// false and ErrorMessage holds the service's message, otherwise ErrorMessage keeps its
        /// prior value, initially empty.
        /// </summary>
        public override bool Execute()
        {
            bool result = true;

            if (!_plcInterface.MatchRunning(Running))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }
            
            return result;
        }
    }
}
