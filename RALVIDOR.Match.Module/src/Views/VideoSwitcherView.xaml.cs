/*
 * A WPF user control bound to a presentation model that turns button clicks into video-switch
 * requests. The number it passes to the controller comes from the clicked control's Tag. The
 * controller must be assigned through Controller before any click.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Infrastructure.Models;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for VideoSwitcherView.xaml
    /// </summary>
    public partial class VideoSwitcherView : UserControl, IVideoSwitcherView 
    {
        private EventManagerPresentationModel _model;
        private IVideoSwitcherController _controller;
        public VideoSwitcherView()
        {
            this.InitializeComponent();
        }
        public VideoSwitcherView(EventManagerPresentationModel model)
        {
            this.InitializeComponent();
            _model = model;
            this.DataContext = _model;
        }
        #region IVideoSwitcherView Members

        public IVideoSwitcherController Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
            }
        }

        #endregion

        private void btnVideoSwitch_Click(object sender, RoutedEventArgs e)
        {
            // The as-cast yields null for a sender that is not a Control, and such clicks are
            // ignored.
            Control c = (sender as Control);
            if (c != null)
            {
                // Tag must hold a boxed int, or the unboxing cast throws InvalidCastException. A
                // null _controller throws NullReferenceException here.
                _controller.SwitchVideo((int)c.Tag);
            }
        }

    }
}
