/*
 * Base WPF window for the application's modal dialogs: borderless, fixed size by default, owned by
 * the main window and kept out of the taskbar. Once its template is applied it binds the Close
 * command, centres itself over its owner, hands its Content to the template's PART_ContentHost and
 * hooks up drag and resize thumbs found by name in the template. While it is shown through its
 * ShowDialog the owner is disabled, and the owner is enabled again in OnClosing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Drawing;
using SF = System.Windows.Forms;

namespace RALVIDOR.Infrastructure.Views
{
    public class ContentDialog : Window
    {
        /// <summary>
        /// Registered as a dependency property so the dialog's template can bind to it; the
        /// constructor sets it to false.
        /// </summary>
        public static readonly DependencyProperty IsCloseButtonEnabledProperty;

        static ContentDialog()
        {
            IsCloseButtonEnabledProperty = DependencyProperty.Register("IsCloseButtonEnabled", typeof(bool), typeof(ContentDialog));
        }

        public ContentDialog()
        {
            // If the main window is itself a ContentDialog, Owner stays null, and centring and
            // owner disabling are skipped.
            Owner = Application.Current.MainWindow is ContentDialog ? null : Application.Current.MainWindow;
            AllowsTransparency = false;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            IsCloseButtonEnabled = false;
            Loaded += ContentDialog_Loaded;
        }

        private void ContentDialog_Loaded(object sender, RoutedEventArgs e)
        {
            SetWindowStartupLocation();
        }

        #region "Properties"

        public bool IsCloseButtonEnabled
        {
            get { return (bool)GetValue(IsCloseButtonEnabledProperty); }
            set { SetValue(IsCloseButtonEnabledProperty, value); }
        }

        #endregion
        #region "Methods"

        /// <summary>
        /// Disables the owner before the modal loop starts; OnClosing re-enables it, so the two
        /// steps must stay paired.
        /// </summary>
        public Nullable<bool> ShowDialog()
        {
            if (Owner != null) Owner.IsEnabled = false;

            return base.ShowDialog();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            InitCommands();
            // Centring runs here and again on Loaded, so it is redone after the window has been
            // laid out.
            SetWindowStartupLocation();
            InitContent();
            InitThumbControls();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (Owner != null) Owner.IsEnabled = true;
        }

        private void windowControlBarThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Left += e.HorizontalChange;
            Top += e.VerticalChange;
        }

        private void windowResizeThumb_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.SizeNWSE;
        }

        private void windowResizeThumb_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Clamps the new size between MinWidth/MinHeight and the working area of the screen that
        /// holds most of the dialog; for example, Width 500 plus a drag of 30 gives 530, which is
        /// kept unless the working area is narrower.
        /// </summary>
        private void windowResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double dialogWidth = Width + e.HorizontalChange;
            double dialogHeight = Height + e.VerticalChange;
            SF.Screen screen = SF.Screen.FromRectangle(new System.Drawing.Rectangle((int)Left, (int)Top, (int)ActualWidth, (int)ActualHeight));
            Rectangle workingArea = screen.WorkingArea;
            double workingWidth = workingArea.Width;
            double workingHeight = workingArea.Height;

            if (dialogWidth < MinWidth) dialogWidth = MinWidth; // Minimo
            if (dialogWidth > workingWidth) dialogWidth = workingWidth; // Máximo
            if (dialogHeight < MinHeight) dialogHeight = MinHeight; // Minimo
            if (dialogHeight > workingHeight) dialogHeight = workingHeight; // Máximo

            Width = dialogWidth;
            Height = dialogHeight;
        }

        private void CloseCmdExecuted(object target, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult on a modally shown window closes it, so the Close command ends
            // the dialog with false.
            DialogResult = false;
        }

        private void CloseCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void InitCommands()
        {
            var closeCmdBinding = new CommandBinding(ApplicationCommands.Close, CloseCmdExecuted, CloseCmdCanExecute);

            CommandBindings.Add(closeCmdBinding);
        }

        private void SetWindowStartupLocation()
        {
            if (Owner != null)
            {
                // Centres on the owner: an owner with Left 100 and Width 800 and a dialog Width of
                // 400 gives Left = 100 + (400 - 200) = 300.
                Left = Owner.Left + (Owner.Width / 2 - this.Width / 2);
                Top = Owner.Top + (Owner.Height / 2 - this.Height / 2);
            }
        }

        private void InitContent()
        {
            // If the template has no ContentControl named PART_ContentHost, nothing is reassigned.
            ContentControl partContentHost = Template.FindName("PART_ContentHost", this) as ContentControl;

            if (partContentHost != null) partContentHost.Content = Content;
        }

        private void InitThumbControls()
        {
            Thumb thumbControlBar = Template.FindName("windowControlBarThumb", this) as Thumb;

            if (thumbControlBar != null)
                thumbControlBar.DragDelta += windowControlBarThumb_DragDelta;

            // The grip is wired only when ResizeMode is CanResizeWithGrip, which the constructor
            // does not set, so a caller must change ResizeMode before the template is applied; the
            // grid is made visible only if its thumb is also found.
            if (ResizeMode == ResizeMode.CanResizeWithGrip)
            {
                Grid gridResizeGrip = Template.FindName("windowResizeGrip", this) as Grid;

                if (gridResizeGrip != null)
                {
                    Thumb thumbResize = Template.FindName("windowResizeThumb", this) as Thumb;
                    if (thumbResize != null)
                    {
                        thumbResize.DragDelta += windowResizeThumb_DragDelta;
                        thumbResize.MouseEnter += windowResizeThumb_MouseEnter;
                        thumbResize.MouseLeave += windowResizeThumb_MouseLeave;
                        gridResizeGrip.Visibility = Visibility.Visible;
                    }
                }
            }
        }
        #endregion
    }
}
