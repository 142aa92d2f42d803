// Stand-in for LibVLCSharp.WPF.VideoView: a ContentControl hosting a native window that the assigned
// LibVLCSharp MediaPlayer draws its video into.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WPF
{
    public class VideoView : ContentControl, IDisposable
    {
        public static readonly DependencyProperty MediaPlayerProperty = DependencyProperty.Register(
            nameof(MediaPlayer), typeof(MediaPlayer), typeof(VideoView), new PropertyMetadata(null, OnMediaPlayerChanged));

        private readonly System.Windows.Forms.Panel videoPanel = new System.Windows.Forms.Panel { BackColor = System.Drawing.Color.Black };

        public VideoView()
        {
            Content = new WindowsFormsHost { Child = videoPanel };
        }

        public MediaPlayer MediaPlayer
        {
            get => (MediaPlayer)GetValue(MediaPlayerProperty);
            set => SetValue(MediaPlayerProperty, value);
        }

        private static void OnMediaPlayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (VideoView)d;
            if (e.OldValue is MediaPlayer oldPlayer) oldPlayer.Hwnd = IntPtr.Zero;
            if (e.NewValue is MediaPlayer newPlayer) newPlayer.Hwnd = view.videoPanel.Handle;
        }

        public void Dispose()
        {
            if (!Dispatcher.CheckAccess()) return;
            if (MediaPlayer != null) MediaPlayer.Hwnd = IntPtr.Zero;
            videoPanel.Dispose();
        }
    }
}
