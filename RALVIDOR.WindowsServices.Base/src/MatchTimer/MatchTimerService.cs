/*
 * Counts a match down in whole seconds and pushes the time left and threshold warnings through the
 * infrastructure hub client. Initialize sets the duration and the optional warning thresholds,
 * starts a fresh stopwatch and pushes the starting value; Start runs the stopwatch and a 50 ms
 * thread-pool timer whose Tick fires each warning once when reached, stops at zero and pushes each
 * new whole-second value. Stop halts both and pushes zero. All of this state is shared between
 * callers and the timer thread, so every member reads and changes it under _lock.
 */
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Diagnostics;
using System.Threading;

namespace RALVIDOR.WindowsServices.Base.MatchTimer
{
    /// <summary>
    /// InstanceContextMode.Single makes WCF use this one instance for every call, which is why the
    /// state below is shared and locked.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    public class MatchTimerService : IMatchTimerService, IDisposable
    {
        private Timer threadCallbackTimer = null;
        private ushort timerDuration = 0;
        /// <summary>
        /// Last value pushed to clients; Tick pushes only when the current value differs from it,
        /// so clients get about one message per second and not one every 50 ms.
        /// </summary>
        private ushort lastTimerUpdateValue = 0;
        /// <summary>
        /// Warning thresholds in seconds left; null means no warning, and each is set back to null
        /// once it has fired.
        /// </summary>
        private ushort? timeoutWarning1 = null;
        private ushort? warning1 = null;
        private ushort? warning2 = null;

        private readonly object _lock = new object();
        private Stopwatch stopWatch = new Stopwatch();
        private IInfrastructureHubClient messageClient = null;
        private Microsoft.Extensions.Logging.ILogger logger = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="messageClientParam"></param>
        /// <param name="loggerParam"></param>
        public MatchTimerService(IInfrastructureHubClient messageClientParam,
                                 ILogger<MatchTimerService> loggerParam)
        {
            messageClient = messageClientParam;
            logger = loggerParam;

            // Created with an infinite due time and period, so no Tick runs until Start.
            threadCallbackTimer = new Timer(Tick, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Stop the Field Timer
        /// </summary>
        public void Stop()
        {
            logger.LogInformation("MatchTimerService:Stop");
            lock (_lock)
            {
                stopWatch.Stop();
                threadCallbackTimer.Change(Timeout.Infinite, Timeout.Infinite);
                // With the duration at zero, TimeLeft is zero whatever the stopwatch holds, so the
                // pushed value is 0; starting again needs Initialize first.
                timerDuration = 0;
                lastTimerUpdateValue = 0;
                messageClient.MatchTimerChanged(TimeLeft);
            }
        }

        /// <summary>
        /// Start the Field Timer
        /// </summary>
        public void Start()
        {
            logger.LogInformation("MatchTimerService:Start");

            lock (_lock)
            {
                // Stopwatch.Start resumes the elapsed time it already holds, and only Initialize
                // creates a new stopwatch. Changing the timer again with the same period just
                // restarts the 50 ms ticks.
                stopWatch.Start();
                threadCallbackTimer.Change(50, 50);
            }
        }

        /// <summary>
        /// Time left in field
        /// </summary>
        public ushort TimeLeft
        {
            get
            {
                ushort timeLeft;
                lock (_lock)
                {
                    // Rounding up keeps a part-second showing as a full second, for example a 150
                    // s duration with 1200 ms elapsed gives (150000 - 1200) / 1000 = 148.8, shown
                    // as 149. The lock is re-entrant, so Initialize and Tick can read this
                    // property while they already hold _lock.
                    var timeCalc = (short)Math.Ceiling((timerDuration * 1000 - stopWatch.ElapsedMilliseconds) / (double)1000);
                    // After the duration has run out the result is negative and is clamped to 0.
                    timeLeft = (ushort)(timeCalc < 0 ? 0 : timeCalc);
                }
                return timeLeft;
            }
        }

        /// <summary>
        /// Initialize and get ready for a start 
        /// </summary>
        /// <param name="seconds"></param>
        public void Initialize(ushort seconds, ushort? warning1Param, ushort? warning2Param, ushort? timeoutWarning1Param)
        {
            logger.LogInformation($"MatchTimerService:Initialize {seconds} seconds");
            lock (_lock)
            {
                stopWatch = new Stopwatch();
                timeoutWarning1 = timeoutWarning1Param;
                warning1 = warning1Param;
                warning2 = warning2Param;
                timerDuration = seconds;
                // The new stopwatch has not started, so this equals seconds, and the first Tick
                // does not push the same value a second time.
                lastTimerUpdateValue = TimeLeft;
                messageClient.MatchTimerChanged(TimeLeft);
            }
        }

        /// <summary>
        /// Tick on a configured thread time to push messages
        /// </summary>
        /// <param name="state"></param>
        private void Tick(Object state)
        {
            lock (_lock)
            {
                var timerUpdateValue = TimeLeft;

                // The test is at or below, not equal, so a threshold at or above the duration
                // fires on the first tick, and a tick that skips past the exact second still fires
                // it.
                if (timeoutWarning1 != null && timerUpdateValue <= timeoutWarning1)
                {
                    messageClient.TimeOutWarning1();
                    timeoutWarning1 = null;
                }

                if (warning1 != null && timerUpdateValue <= warning1)
                {
                    messageClient.MatchTimerWarning1();
                    warning1 = null;
                }

                if (warning2 != null && timerUpdateValue <= warning2)
                {
                    messageClient.MatchTimerWarning2();
                    warning2 = null;
                }

                // At zero the periodic timer and the stopwatch stop. The change check below still
                // runs in this tick, so the final 0 is pushed.
                if (timerUpdateValue == 0)
                {
                    threadCallbackTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    stopWatch.Stop();
                }

                if (lastTimerUpdateValue != timerUpdateValue)
                {
                    messageClient.MatchTimerChanged(timerUpdateValue);
                    lastTimerUpdateValue = timerUpdateValue;
                }
            }
        }

        /// <summary>
        /// Dispose implementation
        /// </summary>

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MatchTimerService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose the Field Timer Service
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the timer; the finalizer's false call does
            // nothing.
            if (disposing && threadCallbackTimer != null)
            {
                threadCallbackTimer.Dispose();
                threadCallbackTimer = null;
            }
        }
    }
}
