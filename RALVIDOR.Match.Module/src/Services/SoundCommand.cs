/*
 * Defines the PLC command that turns a numbered sound on or off. Execute passes SoundNumber and On
 * to the PLC interface's Sound call and, when that call returns false, copies the interface's
 * error message onto the command.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class SoundCommand:PLCCommand
    {
        private int _soundNumber;

        public int SoundNumber
        {
          get { return _soundNumber; }
          set { _soundNumber = value; }
        }
        private bool _on;

        public bool On
        {
          get { return _on; }
          set { _on = value; }
        }
        /// <summary>
        /// The constructors without an IPLCService leave the interface unset here.
        /// SCCService.WriteCommand assigns PLCInterface before the command runs.
        /// </summary>
        public SoundCommand()
        {
            this._commandType = PLCCommandType.SoundCommand;
        }
        public SoundCommand(IPLCService plcService)
        {
            this._commandType = PLCCommandType.SoundCommand;
            this._plcInterface = plcService;
        }
        public SoundCommand(IPLCService plcService, MatchInfo match)
        {
            this._commandType = PLCCommandType.SoundCommand;
            this._currentMatch = match;
            this._plcInterface = plcService;
        }
        public SoundCommand( MatchInfo match)
        {
            this._commandType = PLCCommandType.SoundCommand;
            this._currentMatch = match;
        }
        public override bool Execute()
        {
            bool ret = this._plcInterface.Sound(_soundNumber, _on);
            if (!ret)
            {
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            return ret;
        }

    }
}
