/*
 * Composite event that carries an FCUIScreen payload to subscribers on FCUI screen changes.
 */
using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Match.Module.Data;

namespace RALVIDOR.Match.Module.Events
{
    public class FCUIScreenChanged : CompositeWpfEvent<FCUIScreen> { }
}
