/*
 * Defines the PLC command that reads inputs. Its Execute runs the PLC interface's emergency-stop
 * check and copies the interface's error message onto the command when that check fails.
 */
using System;

namespace RALVIDOR.Match.Module.Services
{
    [Serializable]
    public class ReadInputsCommand:PLCCommand
    {
        public ReadInputsCommand()
            : base()
        {
            this._commandType = PLCCommandType.ReadInputs;
        }

        public override bool Execute()
        {
            bool Success = this._plcInterface.CheckEStop();
            if (!Success)
            {
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            // The result depends on the error message, not on Success alone, so a message already
            // set on this command also makes Execute return false.
            if (this._errorMessage.Length > 0)
            {
                return false;
            }
            return true;
        }
        public ReadInputsCommand(IPLCService plcService)
            : base()
        {
            this._commandType = PLCCommandType.ReadInputs;
            this._plcInterface = plcService;
        }

    }
}
