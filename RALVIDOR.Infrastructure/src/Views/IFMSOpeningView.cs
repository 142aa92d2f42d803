namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Marker: The view shown when the Event Manager opens.
    /// </summary>
    public interface IFMSOpeningView
    {
    }
}
