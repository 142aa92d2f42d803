/*
 * PLC command that sends a field reset flag and, when the flag is true, also tells the PLC that
 * the match is not running. Any failure copies the PLC service's ErrorMessage into the command.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class FieldResetCommand : PLCCommand
    {
        public bool Reset { get; set; }

        public FieldResetCommand()
        {
            _commandType = PLCCommandType.FieldResetCommand;
        }

        public FieldResetCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.FieldResetCommand;
            _plcInterface = plcService;
        }

        public FieldResetCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.FieldResetCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public FieldResetCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.FieldResetCommand;
            _currentMatch = match;    
        }

        /// <summary>
        /// Returns true only if every call it makes succeeds; e.g. with Reset true, FieldReset
        /// passing and MatchRunning(false) failing, the result is false and ErrorMessage holds the
        /// second error.
        /// </summary>
        public override bool Execute()
        {
            bool result = true;

            if (!_plcInterface.FieldReset(Reset))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }

            if (result && Reset && !_plcInterface.MatchRunning(false))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }

            return result;
        }
    }
}
