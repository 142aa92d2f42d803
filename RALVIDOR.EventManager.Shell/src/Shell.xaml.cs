/*
 * Main application window, exposed through IShellView, which asks for confirmation before closing
 * and can put its toolbar and main regions into busy or modal states. Both states make
 * MainToolBarRegion and MainRegion unfocusable, and ShowBusy also shows a wait cursor. DoEvents
 * drains pending dispatcher work before returning.
 */
using RALVIDOR.Infrastructure;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.EventManager.Shell
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window, IShellView
    {
        /// <summary>
        /// When true, the closing handler skips the confirmation prompt and the window closes
        /// without asking.
        /// </summary>
        public bool AutoUpdateInProgress { get; set; }

        public Shell()
        {
            InitializeComponent();
        }

        public Window Window
        {
            get { return this; }
        }

        public void ShowView()
        {
            Show();
        }

        private void RALVIDOR_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The prompt appears only when no auto update is running; answering No cancels the
            // close, and Yes lets it continue.
            if (!AutoUpdateInProgress)
                if (MessageBox.Show("Any uncommitted matches or unsaved work will be lost. \n\n Are you sure you would like to exit? ", "Exit Field Management System?", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
        }

        public static readonly DependencyProperty ShowBusyProperty =
            DependencyProperty.Register("ShowBusy", typeof(bool), typeof(Shell), new PropertyMetadata(default(bool)));

        public bool ShowBusy
        {
            get
            {
                return (bool)GetValue(ShowBusyProperty);
            }
            set
            {
                // This setter and ShowModal's both write the same two regions, so whichever setter
                // runs last decides their focusability.
                if (value == true)
                {
                    //
                    // show busy state
                    //
                    Mouse.OverrideCursor = Cursors.Wait;
                    MainToolBarRegion.Focusable = false;
                    MainRegion.Focusable = false;
                }
                else
                {
                    //
                    // hide busy state
                    //
                    Mouse.OverrideCursor = null;
                    MainToolBarRegion.Focusable = true;
                    MainRegion.Focusable = true;
                }
                SetValue(ShowBusyProperty, value);
            }
        }

        public static readonly DependencyProperty ShowModalProperty =
            DependencyProperty.Register("ShowModal", typeof(bool), typeof(Shell), new PropertyMetadata(default(bool)));

        public bool ShowModal
        {
            // Reads true if either stored value is true, so ShowBusy true with ShowModal false
            // still returns true.
            get { return (bool)GetValue(ShowModalProperty) || (bool)GetValue(ShowBusyProperty); }
            set
            {
                if (value == true)
                {
                    //
                    // show modal state
                    //
                    MainToolBarRegion.Focusable = false;
                    MainRegion.Focusable = false;
                }
                else
                {
                    //
                    // hide modal state
                    //
                    MainToolBarRegion.Focusable = true;
                    MainRegion.Focusable = true;
                }
                SetValue(ShowModalProperty, value);
            }
        }

        public void DoEvents()
        {
            var frame = new System.Windows.Threading.DispatcherFrame();
            // Queues ExitFrame at Background priority, below input and render work, so it runs
            // only after those queued items are handled.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new System.Windows.Threading.DispatcherOperationCallback(ExitFrame), frame);
            // Runs a nested message loop here until ExitFrame sets Continue to false.
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Receives the frame passed to BeginInvoke and returns null, as the callback delegate
        /// requires a return value.
        /// </summary>
        public object ExitFrame(object f)
        {
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
            return null;
        }
    }
}
