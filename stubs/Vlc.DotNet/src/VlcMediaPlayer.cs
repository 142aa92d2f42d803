// Stand-in for Vlc.DotNet.Core (VlcMediaPlayer, its Audio volume and the end/error event arguments): a player
// that hands the work on to a LibVLCSharp MediaPlayer over the libvlc found in the given folder.
using System;
using System.IO;
using LibVLCSharp.Shared;

namespace Vlc.DotNet.Core
{
    public class VlcMediaPlayerEndReachedEventArgs : EventArgs { }

    public class VlcMediaPlayerEncounteredErrorEventArgs : EventArgs { }

    public class VlcMediaPlayer : IDisposable
    {
        private readonly LibVLC libVLC;

        public VlcMediaPlayer(DirectoryInfo vlcLibDirectory)
        {
            LibVLCSharp.Shared.Core.Initialize(vlcLibDirectory.FullName);
            libVLC = new LibVLC();
            Player = new MediaPlayer(libVLC);
            Audio = new AudioManagement(Player);
            Player.EndReached += (s, e) => EndReached?.Invoke(this, new VlcMediaPlayerEndReachedEventArgs());
            Player.EncounteredError += (s, e) => EncounteredError?.Invoke(this, new VlcMediaPlayerEncounteredErrorEventArgs());
        }

        internal MediaPlayer Player { get; }

        public event EventHandler<VlcMediaPlayerEndReachedEventArgs> EndReached;

        public event EventHandler<VlcMediaPlayerEncounteredErrorEventArgs> EncounteredError;

        public AudioManagement Audio { get; }

        public float Rate
        {
            get => Player.Rate;
            set => Player.SetRate(value);
        }

        public void Play(FileInfo file)
        {
            using (var media = new Media(libVLC, file.FullName, FromType.FromPath))
            {
                Player.Play(media);
            }
        }

        public void Dispose()
        {
            Player.Dispose();
            libVLC.Dispose();
        }

        public class AudioManagement
        {
            private readonly MediaPlayer player;

            internal AudioManagement(MediaPlayer playerParam) { player = playerParam; }

            public int Volume
            {
                get => player.Volume;
                set => player.Volume = value;
            }
        }
    }
}
