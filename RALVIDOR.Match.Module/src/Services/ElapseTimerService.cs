/*
 * Counts down a number of seconds using a 250 ms timer, raising a tick event once per second and
 * an expiry event when the count reaches zero. Each firing stops the timer, advances a
 * quarter-second counter, and restarts the timer only if Stop has not been called. Initialize sets
 * the seconds and resets the counter but does not start anything, so callers must call Start
 * afterwards. A shared lock keeps Start, Stop and the restart step from interleaving.
 */
using System;
using System.Timers;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class ElapseTimerService : IElapseTimerService
    {
        private int _timeLeft;
        #region Private Data

        /// <summary>
        /// Four 250 ms firings make one second of countdown; _count tracks the quarter-seconds left
        /// in the current second.
        /// </summary>
        private Timer _elapsedTimer = new System.Timers.Timer(250);
        private int _count = 4;
        private readonly object _stateLock = new object();
        private bool _stopped;

        #endregion

        public ElapseTimerService()
        {
            _elapsedTimer.Elapsed += new ElapsedEventHandler(_elapsedTimer_Elapsed);
        }

        #region IElapseTimerService Members
        /// <summary>
        /// Stop timer if running
        /// </summary>
        public void Stop()
        {
            lock (_stateLock)
            {
                // Set under the lock so the elapsed handler cannot restart the timer once Stop has
                // returned.
                _stopped = true;
                _elapsedTimer.Stop();
            }
        }

        /// <summary>
        /// Start timer
        /// </summary>
        public void Start()
        {
            lock (_stateLock)
            {
                _stopped = false;
                _elapsedTimer.Start();
            }
        }

        /// <summary>
        /// Get time left
        /// </summary>
        public int TimeLeft
        {
            get { return _timeLeft; }
            set { _timeLeft = value; }
        }

        public void Initialize(int seconds)
        {
            _timeLeft = seconds;
            _count = 4;
        }

        /// <summary>
        /// Set an event handler for the Timer expired event
        /// </summary>
        public event EventHandler TimerExpiredEvent;

        /// <summary>
        /// Set an event handler for the timer tick event
        /// </summary>
        public event EventHandler TimerTickEvent;
        #endregion

        void _elapsedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps firings from overlapping while this handler runs.
            _elapsedTimer.Stop();
            _count--;
            if (_count <= 0)
            {
                // With Initialize(2), the fourth firing lowers this to 1 and raises a tick; four
                // more lower it to 0, raise a tick, then raise expiry.
                _timeLeft--;
                if (_timeLeft < 0) 
                {
                    _timeLeft = 0; 
                }
                if (TimerTickEvent != null)
                {
                    TimerTickEvent(this, new EventArgs());
                }
                // With an expiry handler attached, this returns before the restart below and
                // leaves the timer halted; without one, ticks keep firing at zero.
                if (_timeLeft <= 0 && TimerExpiredEvent != null)
                {
                    TimerExpiredEvent(this, new EventArgs());
                    return;
                }
                _count = 4;
            }

            // Restart timer
            lock (_stateLock)
            {
                if (!_stopped)
                {
                    _elapsedTimer.Start();
                }
            }
        }
    }
}
