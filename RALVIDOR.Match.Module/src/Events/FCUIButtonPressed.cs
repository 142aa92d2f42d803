/*
 * Composite event whose subscribers receive an int payload for FCUI button presses.
 */
using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Match.Module.Events
{
    public class FCUIButtonPressed : CompositeWpfEvent<int> { }
}
