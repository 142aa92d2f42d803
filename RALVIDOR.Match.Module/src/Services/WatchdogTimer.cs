/*
 * A timer that remembers the interval it was built with. Restart assigns that interval again, and
 * setting Interval on an enabled System.Timers.Timer restarts its countdown.
 */
using System.Timers;

namespace RALVIDOR.Match.Module.Services
{
    public class WatchdogTimer:Timer
    {
        private double _timeout;

        public WatchdogTimer()
        {
        }

        public WatchdogTimer(double interval):base(interval)
        {
            this._timeout = interval;
        }

        public void Restart()
        {
            // After the parameterless constructor _timeout is 0, so Restart reassigns the current
            // Interval instead.
            Interval = _timeout > 0 ? _timeout : Interval;
        }
    }
}
