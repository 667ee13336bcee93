// Stand-in for the RTSP player control ctlRTSPPlayer (libVLC-based, not in the code base): it takes the
// stream address and credentials and shows a blank (black) picture; nothing is fetched or decoded.
// Only the members that Security calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXLAVO.Integration.RTSP
{
    public class ctlRTSPPlayer : UserControl
    {
        private int _volume = 100;

        public ctlRTSPPlayer()
        {
            BackColor = Color.Black;
        }

        public static void InitialiseLibrary(string applicationName, int logLevel, bool verbose)
        {
        }

        public Uri StreamUri { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool IsMuted { get; private set; }
        public float Speed { get; private set; } = 1f;
        public int CurrentFrameNum { get; set; }

        public int Volume
        {
            get => _volume;
            set => _volume = Math.Max(0, Math.Min(100, value));
        }

        /// <summary>Raised for each picture shown; a blank player shows none.</summary>
        public event EventHandler<EventArgs> FrameCaptured;

        public void SetCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public void SetUserNameAndPassword(string userName, string password) => SetCredentials(userName, password);

        public void StartStream(Uri uri)
        {
            StreamUri = uri ?? throw new ArgumentNullException(nameof(uri));
            CurrentFrameNum = 0;
            Speed = 1f;
            IsPlaying = true;
        }

        public bool OpenVideoSourceAsync(Uri uri)
        {
            StartStream(uri);
            return true;
        }

        public bool IsVideoSourceOpen() => StreamUri != null;

        public void CloseVideoSource()
        {
            StreamUri = null;
            IsPlaying = false;
        }

        public void Play() { Speed = 1f; IsPlaying = StreamUri != null; }
        public void Pause() => IsPlaying = false;
        public void SlowForward() { Speed = 0.5f; IsPlaying = StreamUri != null; }
        public void SlowReverse() { Speed = -0.5f; IsPlaying = StreamUri != null; }
        public void AdjustSpeed(int speed) { Speed = speed; IsPlaying = StreamUri != null; }
        public void StepFrameForward() { IsPlaying = false; CurrentFrameNum++; }
        public void StepFrameBack() { IsPlaying = false; if (CurrentFrameNum > 0) CurrentFrameNum--; }
        public void Mute() => IsMuted = true;
        public void UnMute() => IsMuted = false;
    }
}
