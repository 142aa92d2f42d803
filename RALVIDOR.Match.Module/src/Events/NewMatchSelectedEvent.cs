///
/// NewMatchSelectedEvent.cs
/// RALVIDOR.Match.Module.Events
///
/// This file defines the new match selected event to be triggered when a new
/// match is choosen from the match select dialog view
///

#region  Using Directives
using Microsoft.Practices.Composite.Wpf.Events;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Defines the new match selected event to be fired when a match is 
    /// choosen from the match select dialog view
    /// </summary>
    public class NewMatchSelectedEvent : CompositeWpfEvent<int>
    {
    }
}
