using RALVIDOR.GameSpecific.S2022.Interfaces;

namespace RALVIDOR.DataService.GameSpecific
{
    /// <summary>
    /// The 2022 field monitor asks nothing of its game-specific service (the interface has no
    /// members); the web server still resolves one per field type.
    /// </summary>
    public class FieldMonitorGameSpecificLocalDataService : IFieldMonitorGameSpecificDataService
    {
    }

    /// <summary>
    /// Remote counterpart of FieldMonitorGameSpecificLocalDataService; with no members there is
    /// nothing to ask the primary field.
    /// </summary>
    public class FieldMonitorGameSpecificRemoteDataService : IFieldMonitorGameSpecificDataService
    {
    }
}
