using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Composite event carrying a DSToRALVIDORStatusInfo status report from a driver station.
    /// </summary>
    public class DSSStatusChanged : CompositeWpfEvent<DSToRALVIDORStatusInfo> { }
}
