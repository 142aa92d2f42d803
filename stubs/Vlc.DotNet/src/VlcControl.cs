// Stand-in for Vlc.DotNet.Wpf (VlcControl and its SourceProvider): the control shows the video of the player
// that SourceProvider.CreatePlayer makes, through a LibVLCSharp.WPF VideoView.
using System;
using System.IO;
using System.Windows.Controls;
using LibVLCSharp.WPF;
using Vlc.DotNet.Core;

namespace Vlc.DotNet.Wpf
{
    public class VlcControl : ContentControl, IDisposable
    {
        private readonly VideoView videoView = new VideoView();

        public VlcControl()
        {
            Content = videoView;
            SourceProvider = new VlcVideoSourceProvider(videoView);
        }

        public VlcVideoSourceProvider SourceProvider { get; }

        public void Dispose()
        {
            videoView.Dispose();
        }
    }

    public class VlcVideoSourceProvider
    {
        private readonly VideoView videoView;

        internal VlcVideoSourceProvider(VideoView videoViewParam) { videoView = videoViewParam; }

        public VlcMediaPlayer MediaPlayer { get; private set; }

        public void CreatePlayer(DirectoryInfo vlcLibDirectory)
        {
            MediaPlayer = new VlcMediaPlayer(vlcLibDirectory);
            videoView.MediaPlayer = MediaPlayer.Player;
        }
    }
}
