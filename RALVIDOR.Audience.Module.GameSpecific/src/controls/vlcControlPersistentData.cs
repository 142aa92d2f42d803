/*
 * Keeps a LibVLC instance and its MediaPlayer together as change-notifying properties, so one pair
 * can be reused across views. PrepareForNextUse disposes the current player, builds a new one on
 * the same LibVLC and returns the same holder, so the call can be chained.
 */
using LibVLCSharp.Shared;
using Prism.Mvvm;

namespace RALVIDOR.Audience.Module.GameSpecific.controls
{
    public class vlcControlPersistentData : BindableBase
    {
        private LibVLC _libVLCObject;
        private MediaPlayer _mediaPlayerObject;

        public LibVLC LibVLCObject
        {
            get { return _libVLCObject; }
            set { SetProperty(ref _libVLCObject, value); }
        }

        public MediaPlayer MediaPlayerObject
        {
            get { return _mediaPlayerObject; }
            set { SetProperty(ref _mediaPlayerObject, value); }
        }

        public vlcControlPersistentData(LibVLC LibVLCObject_param, MediaPlayer MediaPlayerObject_param)
        {
            LibVLCObject = LibVLCObject_param;
            MediaPlayerObject = MediaPlayerObject_param;
        }

        /// <summary>
        /// Creates its own LibVLC and a player tied to it.
        /// </summary>
        public vlcControlPersistentData()
        {
            LibVLCObject = new LibVLC();
            MediaPlayerObject = new MediaPlayer(LibVLCObject);
        }

        public vlcControlPersistentData PrepareForNextUse()
        {
            if (MediaPlayerObject != null)
            {
                MediaPlayerObject.Dispose(); //explicitly destroy media player object in order to be then able to create new one.
            }

            // The new player reuses the retained LibVLC, and setting the property raises change
            // notification for any binding.
            MediaPlayerObject = new MediaPlayer(LibVLCObject);

            return this;
        }
    }
}
