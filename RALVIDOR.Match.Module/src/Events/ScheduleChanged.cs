///
/// ScheduleChanged.cs
/// RALVIDOR.Match.Module.Events
///
/// The file defines the handlers for the New Schedule Committed Event 
/// for the non-mvvm dynamic module
///

#region  Using Directives
using Microsoft.Practices.Composite.Wpf.Events;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite event signalling a schedule change, carrying a bool payload.
    /// </summary>
    public class ScheduleChanged : CompositeWpfEvent<bool>{}
}
