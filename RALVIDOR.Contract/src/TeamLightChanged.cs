using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;

/***************************************************************************

This is an EVENT definition.

***************************************************************************/

namespace RALVIDOR.Contract
{
    // This event is raised when a field team light changes
   
    public class TeamLightChanged : CompositeWpfEvent<TeamLight> {}

}
