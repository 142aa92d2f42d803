using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite wpf event for the timer initialized event
    /// </summary>
    public class TimerInititalized : CompositeWpfEvent<int>{ }
}
