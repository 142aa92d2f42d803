using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Defines the time reached zero composite wpf event for the timer.
    /// RALVIDOR Light defines the field control systems that have to be instructed
    /// when the timer reaches 0
    /// </summary>
    public class TimerReachedZero : CompositeWpfEvent<MatchInfo> { }
}
