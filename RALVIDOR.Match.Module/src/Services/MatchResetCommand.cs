/*
 * Resets a match on the PLC and sends it two spare values. Callers set SpareSCCE and SpareScore,
 * then Execute issues MatchReset, SpareSCCE and SpareScore in that order.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MatchResetCommand : PLCCommand
    {
        /// <summary>
        /// Both spare values start at 0 and are sent as 0 unless they are set before Execute.
        /// </summary>
        private int _spareSCCe;
        private int _spareScore;

        public MatchResetCommand()
        {
            _commandType = PLCCommandType.MatchResetCommand;
        }
        public MatchResetCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.MatchResetCommand;
            _plcInterface = plcService;
        }
        public MatchResetCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.MatchResetCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }

        public MatchResetCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.MatchResetCommand;
            _currentMatch = match;
        }

        public int SpareSCCE
        {
            get { return _spareSCCe; }
            set { _spareSCCe = value; }
        }

        public int SpareScore
        {
            get { return _spareScore; }
            set { _spareScore = value; }
        }
        
        /// <summary>
        /// All three calls run even when an earlier one fails, and the result is true only if all
        /// three succeed. For example, a failed reset with both spares accepted still returns
        /// false.
        /// </summary>
        public override bool Execute()
        {
            bool retVal = true;

            if (!_plcInterface.MatchReset(this.Match))
            {
                retVal = false;
            }
            if (!_plcInterface.SpareSCCE(_spareSCCe))
            {
                retVal = false;
            }
            if (!_plcInterface.SpareScore(_spareScore))
            {
                retVal = false;
            }

            return retVal;
        }
    }
}
