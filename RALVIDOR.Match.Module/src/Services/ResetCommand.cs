/*
 * PLC command whose Execute passes its Reset flag to the PLC service's MatchPause call and reports
 * the outcome.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class ResetCommand : PLCCommand
    {
        public bool Reset { get; set; }

        public ResetCommand()
        {
            _commandType = PLCCommandType.ResetCommand;
        }

        public ResetCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.ResetCommand;
            _plcInterface = plcService;
        }

        public ResetCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.ResetCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public ResetCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.ResetCommand;
            _currentMatch = match;    
        }

        /// <summary>
        /// Returns true when MatchPause succeeds and copies the service's ErrorMessage on failure;
        /// PLCInterface must be set first, because the match-only and parameterless constructors
        /// leave it null.
        /// </summary>
        public override bool Execute()
        {
            bool result = true;

            if (!_plcInterface.MatchPause(Reset))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }
            
            return result;
        }
    }
}
