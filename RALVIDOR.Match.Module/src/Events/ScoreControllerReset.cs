/*
 * Composite event that carries a MatchInfo payload for score controller resets.
 */
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    public class ScoreControllerReset : CompositeWpfEvent<MatchInfo> { }
}
