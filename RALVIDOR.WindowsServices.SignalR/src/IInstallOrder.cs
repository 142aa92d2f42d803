namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    /// Metadata view: Installers are sorted by Order in ascending order.
    /// </summary>
    public interface IInstallOrder
    {
        int Order { get; }
    }
}
