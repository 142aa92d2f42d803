/*
 * A Vlc.DotNet WPF video control that exposes its end and error handlers and its media path as
 * dependency properties, so they can be set from XAML or bindings. PlayVideo creates the native
 * player from a libvlc folder beside the entry assembly, attaches both handlers, and plays Source,
 * resolved against that same folder. MediaEnded and MediaFailed must both be set before PlayVideo
 * is called.
 */
using Vlc.DotNet.Core;
using Prism.Mvvm;
using System;
using System.Windows;
using System.IO;
using Vlc.DotNet.Wpf;
using System.Reflection;

namespace RALVIDOR.Audience.Module.GameSpecific.controls
{
    public class vlcPlayerDotNet : VlcControl
    {
        public enum LoadedBehaviorTypes
        {
            Play,
            Manual
        };

        public static readonly DependencyProperty LoadedBehaviorProperty =
            DependencyProperty.Register(
                "LoadedBehavior",
                typeof(LoadedBehaviorTypes),
                typeof(vlcPlayerDotNet)
            );

        /// <summary>
        /// Holds the handler that PlayVideo attaches to the player's EndReached event.
        /// </summary>
        public static readonly DependencyProperty MediaEndedProperty =
            DependencyProperty.Register(
                "MediaEnded",
                typeof(EventHandler<VlcMediaPlayerEndReachedEventArgs>),
                typeof(vlcPlayerDotNet)
            );
        public static readonly DependencyProperty MediaFailedProperty =
            DependencyProperty.Register(
                "MediaFailed",
                typeof(EventHandler<VlcMediaPlayerEncounteredErrorEventArgs>),
                typeof(vlcPlayerDotNet)
            );

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(string),
                typeof(vlcPlayerDotNet)
            );

        public vlcPlayerDotNet()
            : base()
        {
        }

        /// <summary>
        /// On finalization, disposes the native player if one was created, and then the control.
        /// </summary>
        ~vlcPlayerDotNet()
        {
            this.SourceProvider.MediaPlayer?.Dispose();

            this.Dispose();
        }
        public void PlayVideo()
        {
            // Folder of the entry assembly; the libvlc libraries and relative Source paths are
            // both resolved from it.
            string targetPath = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;

            // IntPtr.Size is 4 in a 32-bit process, which picks libvlc/win-x86; otherwise
            // libvlc/win-x64 is used.
            var libDirectory = new DirectoryInfo(System.IO.Path.Combine(
                targetPath,
                 "libvlc",
                (IntPtr.Size == 4) ? "win-x86" : "win-x64"));

            this.SourceProvider.CreatePlayer(libDirectory);

            if (MediaEnded != null)
            {
                this.SourceProvider.MediaPlayer.EndReached += MediaEnded;
            }
            else
            {
                // With no MediaEnded handler, PlayVideo throws here, after the player has already
                // been created.
                throw new NotImplementedException();
            }

            if (MediaFailed != null)
            {
                this.SourceProvider.MediaPlayer.EncounteredError += MediaFailed;
            }
            else
            {
                throw new NotImplementedException();
            }

            // With no Source, the player is created and wired up but nothing plays.
            if (Source != null)
            {
                // Path.Combine returns Source unchanged when it is a rooted path, so absolute
                // paths also work.
                string sourcePath = System.IO.Path.Combine(targetPath, Source);

                this.SourceProvider.MediaPlayer.Audio.Volume = 50;
                // Playback starts at volume 50 and at 1.3 times normal speed.
                this.SourceProvider.MediaPlayer.Rate = 1.3f;

                this.SourceProvider.MediaPlayer.Play(new FileInfo(sourcePath));
            }
        }

        public LoadedBehaviorTypes LoadedBehavior
        {
            get { return (LoadedBehaviorTypes)GetValue(LoadedBehaviorProperty); }
            set { SetValue(LoadedBehaviorProperty, value); }
        }

        public EventHandler<VlcMediaPlayerEndReachedEventArgs> MediaEnded
        {
            get { return (EventHandler<VlcMediaPlayerEndReachedEventArgs>)GetValue(MediaEndedProperty); }
            set { SetValue(MediaEndedProperty, value); }
        }

        public EventHandler<VlcMediaPlayerEncounteredErrorEventArgs> MediaFailed
        {
            get { return (EventHandler<VlcMediaPlayerEncounteredErrorEventArgs>)GetValue(MediaFailedProperty); }
            set { SetValue(MediaFailedProperty, value); }
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

    }
}
