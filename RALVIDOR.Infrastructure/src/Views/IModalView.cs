namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Marker: A view shown in the shell's modal region.
    /// </summary>
    public interface IModalView
    {
    }
}
