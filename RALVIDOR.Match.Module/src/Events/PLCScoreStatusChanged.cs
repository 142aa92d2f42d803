/*
 * Composite event that carries a PLCScoreStatus payload from the contract assembly.
 */
using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    public class PLCScoreStatusChanged : CompositeWpfEvent<PLCScoreStatus> { }
}
