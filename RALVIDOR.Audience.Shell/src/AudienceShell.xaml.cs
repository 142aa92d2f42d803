/*
 * Code-behind for the audience shell window, exposing busy and modal flags as dependency
 * properties so they can be bound, both false by default. Setting ShowBusy through its CLR
 * property also switches the application-wide wait cursor. DoEvents and ExitFrame together run a
 * nested dispatcher frame that lets pending work on the dispatcher finish before control returns.
 */
#region

using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using RALVIDOR.Infrastructure;

#endregion

namespace RALVIDOR.Audience.Shell;

/// <summary>
/// Interaction logic for AudienceShell
/// </summary>
public partial class AudienceShell : IShellView
{
    #region Dependency Properties

    public static readonly DependencyProperty ShowBusyProperty = DependencyProperty.Register("ShowBusy",
                                                                                                typeof(bool),
                                                                                                typeof(
                                                                                                    AudienceShell),
                                                                                                new PropertyMetadata(
                                                                                                    false));

    public static readonly DependencyProperty ShowModalProperty = DependencyProperty.Register("ShowModal",
                                                                                              typeof(bool),
                                                                                              typeof(
                                                                                                  AudienceShell),
                                                                                              new PropertyMetadata(
                                                                                                  false));
    #endregion

    public bool AutoUpdateInProgress { get; set; }

    public AudienceShell()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the shell itself, since the shell is the window.
    /// </summary>
    public Window Window => this;

    public override void BeginInit()
    {
        base.BeginInit();
    }

    public override void EndInit()
    {
        base.EndInit();
    }

    public void ShowView()
    {
        Show();
    }

    public bool ShowBusy
    {
        get => (bool)GetValue(ShowBusyProperty);
        set
        {
            // Mouse.OverrideCursor affects the whole application, and bindings that write
            // ShowBusyProperty directly skip this setter, so they change neither the cursor nor
            // anything else here.
            if (value)
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
            else
            {
                Mouse.OverrideCursor = null;
            }

            SetValue(ShowBusyProperty, value);
        }
    }

    public bool ShowModal
    {
        get => (bool)GetValue(ShowModalProperty);

        set => SetValue(ShowModalProperty, value);
    }

    public void DoEvents()
    {
        // Called on the UI thread, CurrentDispatcher is the window's dispatcher; on another thread
        // it would be that thread's own dispatcher.
        var f = new DispatcherFrame();
        Dispatcher.CurrentDispatcher
                  .BeginInvoke(
                            DispatcherPriority.Background,
                            new DispatcherOperationCallback(ExitFrame), f);
        // Blocks inside a nested frame until ExitFrame, queued at Background priority, clears
        // Continue, so queued items of higher priority run first.
        Dispatcher.PushFrame(f);
    }

    /// <summary>
    /// Ends the nested frame started by DoEvents; the return value is not used.
    /// </summary>
    public object ExitFrame(object f)
    {
        ((DispatcherFrame)f).Continue = false;

        return null;
    }
}
