namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Local backups of the event and system databases (implemented by RALVIDOR.Infrastructure
    /// BackupService). Each returns the USB backup location.
    /// </summary>
    public interface IBackupService
    {
        string IncrementalBackupEventLocal();

        string FullBackupEventLocal();

        string FullBackupSystemLocal();

        /// <summary>
        /// Lets the user pick the USB backup folder; returns the chosen or the previous location.
        /// </summary>
        string BrowseUSBBackupLocation(string currentLocation = "");
    }
}
