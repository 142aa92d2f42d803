namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Stage details of the real-time score display (RTSContainerViewModel.StageDetails). The 2022
    /// game has no stage capacities, so it carries nothing.
    /// </summary>
    public class GameSpecificCapacity
    {
    }
}
