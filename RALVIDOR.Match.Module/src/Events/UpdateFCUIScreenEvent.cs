using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite event that carries an int payload to request an FCUI screen update.
    /// </summary>
    public class UpdateFCUIScreenEvent : CompositeWpfEvent<int> { }
}
