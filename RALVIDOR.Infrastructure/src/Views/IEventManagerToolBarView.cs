namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Marker: The Event Manager's toolbar view.
    /// </summary>
    public interface IEventManagerToolBarView
    {
    }
}
