///
/// ScoreControllerCountInvalid.cs
/// RALVIDOR.Match.Module.Events
///
/// This file defines the handlers when a score from the score controller is determined to be invalid
///

#region Using Directives
using Microsoft.Practices.Composite.Wpf.Events;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Represents the score controller count invalid composite wpf event
    /// </summary>
    public class ScoreControllerCountInvalid : CompositeWpfEvent<ScoreControllerCount> { }
}
