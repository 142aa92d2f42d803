/*
 * Composite event that carries a PLCIOStatus payload from the contract assembly.
 */
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    public class PLCIOStatusChanged : CompositeWpfEvent<PLCIOStatus>{ }
}
