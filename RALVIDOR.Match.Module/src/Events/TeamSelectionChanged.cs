/*
 * Composite event that carries a TeamId payload when the team selection changes.
 */
using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
     public class TeamSelectionChanged : CompositeWpfEvent<TeamId>{}
}
