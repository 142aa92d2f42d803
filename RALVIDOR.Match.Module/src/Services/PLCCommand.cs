using System;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Base for field commands sent through IPLCService. Subclasses set CommandType in their
    /// constructors and override Execute; calling the base Execute throws NotImplementedException.
    /// </summary>
    [Serializable]
    public class PLCCommand
    {
        /// <summary>
        /// Command Type of the PLC Command
        /// </summary>
        protected PLCCommandType _commandType;
        /// <summary>
        /// PLC Service
        /// </summary>
        protected IPLCService _plcInterface;
        /// <summary>
        /// Current match
        /// </summary>
        protected MatchInfo _currentMatch;
        /// <summary>
        /// Error message
        /// </summary>
        protected string _errorMessage = "";
        
        /// <summary>
        /// Defaults to false.
        /// </summary>
        protected bool _sendNotification;
        
        /// <summary>
        /// Property for determining if the PLC Status Panel should be notified
        /// </summary>
        public bool SendNotification
        {
            get { return _sendNotification; }
            set { _sendNotification = value; }
        }

        /// <summary>
        /// Property for determining the command type of a field command - public access
        /// </summary>
        public PLCCommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        /// <summary>
        /// Property for determining the current error message
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Property for the current PLC Service
        /// </summary>
        public IPLCService PLCInterface
        {
            get { return _plcInterface; }
            set { _plcInterface = value; }
        }

        /// <summary>
        /// Property for the current match
        /// </summary>
        public MatchInfo Match
        {
            get { return _currentMatch; }
            set { _currentMatch = value; }
        }

        /// <summary>
        /// Executes the behavior of the PLC Command
        /// </summary>
        public virtual bool Execute()
        {
            throw new System.NotImplementedException("The Execute method must be implimented");
        }
    }
}
