namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// The main window of a shell (Event Manager, Audience Display). Modules cast
    /// Application.Current.MainWindow to it to block input while they work.
    /// </summary>
    public interface IShellView
    {
        /// <summary>
        /// Busy state: wait cursor, input blocked.
        /// </summary>
        bool ShowBusy { get; set; }

        /// <summary>
        /// Modal state: a dialog is shown in the modal region, the other regions take no input.
        /// </summary>
        bool ShowModal { get; set; }

        /// <summary>
        /// Set while an automatic update closes the application, so closing asks nothing.
        /// </summary>
        bool AutoUpdateInProgress { get; set; }
    }
}
