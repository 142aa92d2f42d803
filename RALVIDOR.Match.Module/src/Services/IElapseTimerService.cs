/*
 * Contract for a countdown timer set in seconds. EventHandler carries no count, so handlers read
 * TimeLeft.
 */
using System;

namespace RALVIDOR.Match.Module.Services
{
    public interface IElapseTimerService
    {
        void Stop();
        void Start();

        int TimeLeft
        {
            get;
            set;
        }

        void Initialize(int seconds);
        
        event EventHandler TimerExpiredEvent;
        event EventHandler TimerTickEvent;
    }
}
