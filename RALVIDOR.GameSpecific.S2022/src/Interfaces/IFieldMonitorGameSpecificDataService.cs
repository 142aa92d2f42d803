namespace RALVIDOR.GameSpecific.S2022.Interfaces
{
    /// <summary>
    /// Field monitor data of the 2022 game. The field monitor asks it for nothing beyond the common
    /// field monitor service, so it adds no members.
    /// </summary>
    public interface IFieldMonitorGameSpecificDataService
    {
    }
}
