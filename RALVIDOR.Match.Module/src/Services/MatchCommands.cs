/*
 * Defines the Composite WPF event types that carry PLC commands, and a command for match status
 * that records whether a status is on. Its constructors only set the command type and, optionally,
 * the PLC service and the match, which are fields of the base command.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    #region Event definitions

    /// <summary>
    /// Payload is the PLCCommand being published; subscribers receive it through the Composite WPF
    /// event aggregator.
    /// </summary>
    public class PLCCommandUpdate : Microsoft.Practices.Composite.Wpf.Events.CompositeWpfEvent<PLCCommand>
    {
    }

    public class PLCCommandError : Microsoft.Practices.Composite.Wpf.Events.CompositeWpfEvent<PLCCommand>
    {
    }

    #endregion

    public class MatchStatusCommand : PLCCommand
    {
        private MatchStatusEnum _matchStatus;
        public MatchStatusEnum MatchStatus
        {
            get { return _matchStatus; }
            set { _matchStatus = value; }
        }

        private bool _on = false;
        public bool On
        {
            get { return _on; }
            set { _on = value; }
        }

        public MatchStatusCommand()
        {
            _commandType = PLCCommandType.MatchStatusCommand;
        }

        public MatchStatusCommand(IPLCService plcService)
        {
            _commandType = PLCCommandType.MatchStatusCommand;
            _plcInterface = plcService;
        }
        public MatchStatusCommand(IPLCService plcService, MatchInfo match)
        {
            _commandType = PLCCommandType.MatchStatusCommand;
            _currentMatch = match;
            _plcInterface = plcService;
        }
        public MatchStatusCommand(MatchInfo match)
        {
            _commandType = PLCCommandType.MatchStatusCommand;
            _currentMatch = match;
        }

        /// <summary>
        /// Returns true without using the PLC service or the match status.
        /// </summary>
        public override bool Execute()
        {
            return true;
        }
    }
}
