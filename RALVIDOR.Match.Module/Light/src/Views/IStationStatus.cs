namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// The station status panel that the match module puts in the status tab.
    /// </summary>
    public interface IStationStatus
    {
    }
}
