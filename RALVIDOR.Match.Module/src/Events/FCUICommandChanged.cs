using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Class that defines a command sent to the FCUI
    /// </summary>
    public class FCUICommand
    {
        private int _responseCode;
        private int _currentScreenNumber;
        private int _nextScreenNumber;
        private string _command;

        /// <summary>
        /// ResponseCode is not set here and stays 0 until a response is recorded on this object.
        /// </summary>
        public FCUICommand(int currentScreenNumber, int nextScreenNumber, string command)
        {
            _command = command;
            _currentScreenNumber = currentScreenNumber;
            _nextScreenNumber = nextScreenNumber;
        }

        /// <summary>
        /// Property used to track the response return of sending the command to the FCUI
        /// </summary>
        public int ResponseCode
        {
            get { return _responseCode; }
            set { _responseCode = value; }
        }

        /// <summary>
        /// Property used to send the current screen number to FCUI
        /// </summary>
        public int CurrentScreenNumber
        {
            get { return _currentScreenNumber; }
            set { _currentScreenNumber = value; }
        }

        /// <summary>
        /// Property used to tell the FCUI the next screen to go to
        /// </summary>
        public int NextScreenNumber
        {
            get { return _nextScreenNumber; }
            set { _nextScreenNumber = value; }
        }

        /// <summary>
        /// Property used to communicate with the FCUI
        /// </summary>
        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }
    }
    /// <summary>
    /// Published to send an FCUICommand to the FCUI. The same type also travels back on
    /// FCUICommandResponse.
    /// </summary>
    public class FCUICommandChanged : CompositeWpfEvent<FCUICommand> { }
}
