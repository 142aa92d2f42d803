///
/// MatchCommitedEvent.cs
/// RALVIDOR.Match.Module.Events
///
/// The file defines the handlers for the Match Commited Event 
/// for the non-mvvm dynamic module
///

#region  Using Directives
using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite event carrying the MatchInfo of a match once it is committed.
    /// </summary>
    public class MatchCommitedEvent : CompositeWpfEvent<MatchInfo>
    {

    }
}
