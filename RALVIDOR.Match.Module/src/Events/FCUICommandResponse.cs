/*
 * Composite event that reuses FCUICommand as its payload for FCUI command responses.
 */
using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Match.Module.Events
{
    public class FCUICommandResponse : CompositeWpfEvent<FCUICommand> { }
}
