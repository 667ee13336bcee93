// Stand-in for the Vlc.DotNet library (libVLC player for WinForms): VlcControl takes the media to play and
// shows a blank (black) picture; nothing is decoded. Only the members that Security calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures;

namespace Vlc.DotNet.Core.Interops.Signatures
{
    public enum MediaStates
    {
        NothingSpecial = 0,
        Opening = 1,
        Buffering = 2,
        Playing = 3,
        Paused = 4,
        Stopped = 5,
        Ended = 6,
        Error = 7
    }
}

namespace Vlc.DotNet.Core
{
    public class VlcMediaPlayerPlayingEventArgs : EventArgs { }
    public class VlcMediaPlayerPausedEventArgs : EventArgs { }
    public class VlcMediaPlayerEndReachedEventArgs : EventArgs { }

    public interface IAudioManagement
    {
        bool IsMute { get; set; }
        int Volume { get; set; }
        void ToggleMute();
    }
}

namespace Vlc.DotNet.Forms
{
    public class VlcControl : Control, ISupportInitialize
    {
        private readonly AudioManagement _audio = new AudioManagement();

        public VlcControl()
        {
            BackColor = Color.Black;
        }

        public DirectoryInfo VlcLibDirectory { get; set; }

        public MediaStates State { get; private set; } = MediaStates.NothingSpecial;

        public IAudioManagement Audio => _audio;

        public event EventHandler<VlcMediaPlayerPlayingEventArgs> Playing;
        public event EventHandler<VlcMediaPlayerPausedEventArgs> Paused;
        public event EventHandler<VlcMediaPlayerEndReachedEventArgs> EndReached;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Play(Uri mrl)
        {
            if (mrl == null) throw new ArgumentNullException(nameof(mrl));
            StartPlaying();
        }

        public void Play(FileInfo file)
        {
            if (file == null) throw new ArgumentNullException(nameof(file));
            if (!file.Exists)
            {
                State = MediaStates.Error;
                EndReached?.Invoke(this, new VlcMediaPlayerEndReachedEventArgs());
                return;
            }
            StartPlaying();
        }

        public void Pause()
        {
            if (State != MediaStates.Playing) return;
            State = MediaStates.Paused;
            Paused?.Invoke(this, new VlcMediaPlayerPausedEventArgs());
        }

        public void Stop()
        {
            State = MediaStates.Stopped;
        }

        private void StartPlaying()
        {
            State = MediaStates.Playing;
            Playing?.Invoke(this, new VlcMediaPlayerPlayingEventArgs());
        }

        private sealed class AudioManagement : IAudioManagement
        {
            private int _volume = 100;
            public bool IsMute { get; set; }
            public int Volume { get => _volume; set => _volume = Math.Max(0, Math.Min(200, value)); }
            public void ToggleMute() => IsMute = !IsMute;
        }
    }
}
