/*
 * PLC command that forwards its Pause flag to the PLC service's MatchPause and reports the
 * outcome.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MatchPauseCommand : PLCCommand
    {
        public bool Pause { get; set;}

        public MatchPauseCommand()
        {
            _commandType = PLCCommandType.MatchPauseCommand;
        }

        public MatchPauseCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.MatchPauseCommand;
            _plcInterface = plcService;
        }

        public MatchPauseCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.MatchPauseCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        /// <summary>
        /// This constructor and the parameterless one leave the PLC service null, so PLCInterface
        /// must be set before Execute or the call throws NullReferenceException.
        /// </summary>
        public MatchPauseCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.MatchPauseCommand;
            _currentMatch = match;    
        }

        /// <summary>
        /// Returns false and takes the service's ErrorMessage when MatchPause reports failure; a
        /// Pause value of false is sent as it is.
        /// </summary>
        public override bool Execute()
        {
            bool result = true;

            if (!_plcInterface.MatchPause(Pause))
            {
                result = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }
            
            return result;
        }
    }
}
