/*
 * A LibVLCSharp VideoView that plays through a MediaPlayer supplied by the caller. Its end and
 * error handlers and its media path are dependency properties, so they can be set from XAML or
 * bindings. PlayVideo does nothing unless both a LibVLC and a MediaPlayer are passed. Otherwise it
 * assigns the player to the view, attaches both handlers and, when Source is set and the player is
 * idle, plays that path. MediaPlayerObject and LibVLCObject are bindable slots for those two
 * objects.
 */
using System;
using System.Windows;
using LibVLCSharp.WPF;
using LibVLCSharp.Shared;

namespace RALVIDOR.Audience.Module.GameSpecific.controls
{
    public class vlcPlayerVlcSharp : VideoView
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
                typeof(vlcPlayerVlcSharp)
            );

        public static readonly DependencyProperty MediaEndedProperty =
            DependencyProperty.Register(
                "MediaEnded",
                typeof(EventHandler<EventArgs>),
                typeof(vlcPlayerVlcSharp)
            );
        public static readonly DependencyProperty MediaFailedProperty =
            DependencyProperty.Register(
                "MediaFailed",
                typeof(EventHandler<EventArgs>),
                typeof(vlcPlayerVlcSharp)
            );

        /// <summary>
        /// Backing store for a player that a view model can bind, for example one taken from a
        /// holder that recreates its player between uses.
        /// </summary>
        public static readonly DependencyProperty MediaPlayerObjectProperty =
            DependencyProperty.Register(
                "MediaPlayerObject",
                typeof(MediaPlayer),
                typeof(vlcPlayerVlcSharp)
            );
        public static readonly DependencyProperty LibVLCObjectProperty =
            DependencyProperty.Register(
                "LibVLCObject",
                typeof(LibVLC),
                typeof(vlcPlayerVlcSharp)
            );

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(string),
                typeof(vlcPlayerVlcSharp)
            );

        public vlcPlayerVlcSharp()
            : base()
        {
        }

        /// <summary>
        /// On finalization, disposes the view only; the player passed to PlayVideo is not disposed
        /// here.
        /// </summary>
        ~vlcPlayerVlcSharp()
        {
            this.Dispose();
        }

        public void PlayVideo(LibVLC libVLCParam, MediaPlayer mediaPlayerParam)
        {
            // A null LibVLC or player makes the call a silent no-op.
            if ((mediaPlayerParam == null) || (libVLCParam == null))
            {
                return;
            }

            // Assigning the player to the view's MediaPlayer property makes it render into this
            // view.
            this.MediaPlayer = mediaPlayerParam;

            if (MediaEnded != null)
            {
                // Handlers are added on each call, so calling PlayVideo repeatedly with the same
                // player attaches them again every time.
                this.MediaPlayer.EndReached += MediaEnded;
            }
            else
            {
                // A missing MediaEnded or MediaFailed handler makes this method throw, after the
                // player has already been assigned.
                throw new NotImplementedException();
            }

            if (MediaFailed != null)
            {
                this.MediaPlayer.EncounteredError += MediaFailed;
            }
            else
            {
                throw new NotImplementedException();
            }

            if (Source != null)
            {
                // A player that is already playing is left alone, so Source is not restarted.
                if (!MediaPlayer.IsPlaying)
                {
                    // FromType.FromPath treats Source as a local file path rather than as a URL.
                    Media media = new Media(libVLCParam, Source, FromType.FromPath);
                    this.MediaPlayer.Volume = 50;
                    // Playback starts at volume 50 and at 1.3 times normal speed.
                    this.MediaPlayer.SetRate(1.3f);

                    this.MediaPlayer.Play(media);
                    // The local Media wrapper is disposed straight after Play has been called.
                    media.Dispose();
                }
            }
        }

        public LoadedBehaviorTypes LoadedBehavior
        {
            get { return (LoadedBehaviorTypes)GetValue(LoadedBehaviorProperty); }
            set { SetValue(LoadedBehaviorProperty, value); }
        }

        public EventHandler<EventArgs> MediaEnded
        {
            get { return (EventHandler<EventArgs>)GetValue(MediaEndedProperty); }
            set { SetValue(MediaEndedProperty, value); }
        }

        public EventHandler<EventArgs> MediaFailed
        {
            get { return (EventHandler<EventArgs>)GetValue(MediaFailedProperty); }
            set { SetValue(MediaFailedProperty, value); }
        }

        public MediaPlayer MediaPlayerObject
        {
            get { return (MediaPlayer)GetValue(MediaPlayerObjectProperty); }
            set { SetValue(MediaPlayerObjectProperty, value); }
        }

        public LibVLC LibVLCObject //use this with MvvM capable class
        {
            get { return (LibVLC)GetValue(LibVLCObjectProperty); }
            set { SetValue(LibVLCObjectProperty, value); }
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

    }
}
