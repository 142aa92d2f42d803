/*
 * Turns the centre-field green light on or off through the PLC service. The caller sets State and
 * runs Execute, which returns false and keeps the service's ErrorMessage when the PLC call fails.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MatchLightCommand : PLCCommand
    {
        private MatchActiveLightState _state;

        #region PLCCommand Members

        public MatchActiveLightState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public MatchLightCommand()
        {
            _commandType = PLCCommandType.MatchLightCommand;
        }
        public MatchLightCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.MatchLightCommand;
            _plcInterface = plcService;
        }
        public MatchLightCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.MatchLightCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public MatchLightCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.MatchLightCommand;
            _currentMatch = match;
        }
        
        /// <summary>
        /// Uses _plcInterface, which here only the constructors taking an IPLCService assign; on
        /// success the inherited error message is left as it was.
        /// </summary>
        public override bool Execute()
        {
            bool retVal = true;

            if (!_plcInterface.CenterFieldGreenLight(this.State))
            {
                retVal = false;
                _errorMessage = _plcInterface.ErrorMessage;
            }

            return retVal;
        }

        #endregion
    }
}
