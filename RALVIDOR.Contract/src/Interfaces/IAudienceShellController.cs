/*
 * Contract for the audience window shell: it holds the shell view model, reports the machine name,
 * and stores, reads or moves the window's position.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IAudienceShellController : IController
    {
        IAudienceShellViewModel AudienceShellViewModel { get; set; }

        string MachineName { get; }

        void AudienceShellViewLoaded();

        void SetAudienceDisplayWindowCoords(AudienceWindowCoords coords);
        AudienceWindowCoords GetAudienceDisplayWindowCoords();
        void MoveToMonitor(int monitor);
    }
}
