/*
 * Switches one centre-field alliance light through the PLC service. The caller sets State and
 * LightType, then Execute picks the blue or the red PLC call and reports success as a bool. On
 * failure the service's ErrorMessage is copied into the inherited _errorMessage, where the caller
 * can read it.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class ArenaLightCommand : PLCCommand
    {
        #region PLCCommand Members
        private ArenaLightState _state;
        /// <summary>
        /// Defaults to Blue, so a command whose LightType is never set drives the blue light.
        /// </summary>
        private ArenaLightType _arenaLightType = ArenaLightType.Blue;

        public ArenaLightState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public ArenaLightType LightType
        {
            get { return _arenaLightType; }
            set { _arenaLightType = value; }
        }

        public ArenaLightCommand()
        {
            _commandType = PLCCommandType.ArenaLightCommand;
        }
        public ArenaLightCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.ArenaLightCommand;
            _plcInterface = plcService;
        }
        public ArenaLightCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.ArenaLightCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public ArenaLightCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.ArenaLightCommand;
            _currentMatch = match;
        }
        
        /// <summary>
        /// Execute calls _plcInterface directly, and here only the constructors taking an
        /// IPLCService assign it. Any LightType other than Blue goes to the red light.
        /// </summary>
        public override bool Execute()
        {
            bool retVal = true;

            if (LightType == ArenaLightType.Blue)
            {
                if (!_plcInterface.CenterFieldBlueLight(this.State))
                {
                    retVal = false;
                    _errorMessage = _plcInterface.ErrorMessage;
                }
            }
            else
            {
                if (!_plcInterface.CenterFieldRedLight(this.State))
                {
                    retVal = false;
                    _errorMessage = _plcInterface.ErrorMessage;
                }
            }
            return retVal;
        }

        #endregion
    }
}
