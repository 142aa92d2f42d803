///
/// SelectNextMatchEvent.cs
/// RALVIDOR.Match.Module.Events
///
/// This file defines the select next match event
///

#region  using Directives
using Microsoft.Practices.Composite.Wpf.Events;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite event raised to select the next match, carrying an int payload.
    /// </summary>
    public class SelectNextMatchEvent : CompositeWpfEvent<int>
    {
    }
}
