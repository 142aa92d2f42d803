/*
 * Describes an error from one score controller: its number, an error code, an optional exception,
 * and the alliance and station derived from the number through
 * ScoreController.SetAllianceAndStationType. NewScoreControllerError publishes instances of this
 * type.
 */
using System;

using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Class that defines what a score controller error is
    /// </summary>
    public class ScoreControllerError
    {
        private int _errorCode;
        private Exception _exception;
        private int _controller;
        private AllianceType _alliance;
        private StationType _station;

        /// <summary>
        /// Leaves alliance and station at their zero enum values, because no controller number is
        /// mapped.
        /// </summary>
        public ScoreControllerError() { }
        
        public ScoreControllerError(int controller, int errorCode)
        {
            _controller = controller;
            ScoreController.SetAllianceAndStationType(controller, ref _alliance, ref _station);
            _errorCode = errorCode;
        }
        
        /// <summary>
        /// The exception form always stores error code 2 with the exception, while the other
        /// constructor takes the code from the caller.
        /// </summary>
        public ScoreControllerError(int controller, Exception ex)
        {
            _controller = controller;
            _errorCode = 2;
            ScoreController.SetAllianceAndStationType(controller, ref _alliance, ref _station);
            _exception = ex;
        }

        /// <summary>
        /// Setting the number re-derives alliance and station; a number outside 1 to 6 leaves the
        /// previous pair in place.
        /// </summary>
        public int ControllerNumber
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
                ScoreController.SetAllianceAndStationType(_controller, ref _alliance, ref _station);
            }
        }

        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set
            {
                _errorCode = value;
            }
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }

        public AllianceType Alliance
        {
            get
            {
                return _alliance;
            }
        }

        public StationType Station
        {
            get
            {
                return _station;
            }
        }
    }
}
