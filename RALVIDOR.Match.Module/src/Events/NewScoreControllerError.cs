///
/// NewScoreControllerError.cs
/// RALVIDOR.Match.Module.Events
///
/// This file defines the new score controller event that is fired when a score controller
/// error occurs
///

 #region Using Directives
using Microsoft.Practices.Composite.Wpf.Events;
#endregion

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Represents the new score controller error composite wpf event
    /// </summary>
    public class NewScoreControllerError : CompositeWpfEvent<ScoreControllerError> { }
}
