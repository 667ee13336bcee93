// Stand-in for the Ixdalin VideoSDK (its ActiveX video control AxCameo and the COM libraries Cameo, Device,
// GCALib, Live, MediaDatabase and AudioLib). No device answers: a connection attempt stays in the Unknown
// state, so no live picture, footage or audio comes back, and the video control shows a black picture.
// Only the types and members that Security calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.VideoSDK.Live;
using Ixdalin.VideoSDK.MediaDatabase;

namespace Ixdalin.VideoSDK.GCALib
{
    public interface ISecurityProperties
    {
        int SecurityProperties { get; set; }
    }
}

namespace Ixdalin.VideoSDK
{
    public class CoreClass : GCALib.ISecurityProperties
    {
        public int SecurityProperties { get; set; }
    }
}

namespace Ixdalin.VideoSDK.Device
{
    public enum DeviceTypeEnum { Unknown, Device, eRecorderDevice }

    public enum ConnectResultEnum { Unknown, CONNECTED, ALREADY_CONNECTED, Settled, Connected = CONNECTED }

    /// <summary>A device the network scan found.</summary>
    public class DeviceInfo
    {
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public string URL { get; set; }
        public string ProgID { get; set; }
        public DeviceTypeEnum Type { get; set; }
        public int SubType { get; set; }
    }

    public interface DeviceConnector
    {
        DeviceProxy Connect(string url, string progId);
    }

    /// <summary>Connects to no device: each proxy it gives stays Unknown.</summary>
    public class DeviceConnectorClass : DeviceConnector
    {
        public DeviceProxy Connect(string url, string progId) => new DeviceProxy();
    }

    public class VideoInput
    {
        public string Name { get; set; }
        public DataStream Stream { get; } = new DataStream();
    }

    public class DeviceProxy
    {
        public ConnectResultEnum ConnectionState { get; private set; }
        public IList<VideoInput> VideoInputs { get; } = new List<VideoInput>();
        public object AudioInputs { get; }
        public object AudioOutputs { get; }
        public PlaybackController PlaybackController { get; } = new PlaybackController();
        public MediaDatabase.MediaDatabase MediaDatabase { get; } = new MediaDatabase.MediaDatabase();
        public CameraController GetCameraController(int videoInput) => new CameraController();
        public void Disconnect() => ConnectionState = ConnectResultEnum.Unknown;
    }
}

namespace Ixdalin.VideoSDK.Live
{
    public enum PTZModeEnum { Manual, Absolute }

    public class DataStream
    {
        public int Volume { get; set; }
    }

    public class Time64
    {
        public DateTime UTC { get; set; }
    }

    public class Time64Class : Time64 { }

    public class CameraController
    {
        public bool IsControllable => false;
        public void PTZ(int pan, int tilt, int zoom, PTZModeEnum mode) { }
        public void Focus(int speed) { }
        public void Brarozo(int speed) { }
        public void GotoPreset(int preset) { }
    }

    public class PlaybackController
    {
        public void Play(int speed) { }
        public void Step(object stream, int frames) { }
        public void Seek(Time64 time) { }
    }

    public class AudioInput
    {
        public DataStream Stream { get; } = new DataStream();
    }

    public class AudioOutput
    {
        public void SetStream(DataStream stream) { }
    }

    public interface IAudioInputs
    {
        int Count { get; }
        AudioInput this[int index] { get; }
    }

    public interface IAudioOutputs
    {
        int Count { get; }
        AudioOutput this[int index] { get; }
    }
}

namespace Ixdalin.VideoSDK.MediaDatabase
{
    public enum SearchTypeEnum { Duration }

    public delegate void SearchTypeCallback(SearchTypeEnum searchType, Track track, SearchSession searchSession);
    public delegate void SearchIdleCallback(int progress, SearchSession searchSession);

    /// <summary>The recordings of a device; it holds no track.</summary>
    public class MediaDatabase
    {
        public SearchSession Search(DateTime time, SearchTypeCallback found, SearchIdleCallback idle) => new SearchSession();
    }

    public class SearchSession
    {
        public bool IsComplete { get; private set; } = true;
        public void Stop() => IsComplete = true;
    }

    public class Track
    {
        public int TrackID { get; set; }
        public string Name { get; set; }
        public string SourceURL { get; set; }
        public int SourceID { get; set; }
        public MediaSession GetMediaSession(PlaybackController controller) => null;
    }

    public class MediaSession
    {
        public DataStream GetVideoStream() => null;
    }
}

namespace Ixdalin.VideoSDK.CameoLib
{
    public enum MouseEventEnum { Mouse1Down, Mouse1Up, Mouse2Down, Mouse2Up }
    public enum VcaDisplayModes { None, Browsing }

    /// <summary>The video renderer inside the video control.</summary>
    public class Cameo
    {
        public DataStream VideoStream { get; private set; }
        public void SetVideoStream(DataStream stream) => VideoStream = stream;
    }
}

namespace Ixdalin.VideoSDK.AxCameoLib
{
    using Ixdalin.VideoSDK.CameoLib;

    public class _ICameoEvents_MouseActionEvent
    {
        public MouseEventEnum evt;
    }

    public delegate void _ICameoEvents_MouseActionEventHandler(object sender, _ICameoEvents_MouseActionEvent e);

    public class TextOverlay
    {
        public string Text { get; set; }
    }

    public class VcaConfig
    {
        public VcaDisplayModes DisplayMode { get; set; }
    }

    /// <summary>The video control: a black panel around its renderer.</summary>
    public class AxCameo : Control, ISupportInitialize
    {
        private readonly Cameo cameo = new Cameo();

        public AxCameo()
        {
            BackColor = Color.Black;
        }

        public event _ICameoEvents_MouseActionEventHandler MouseAction;

        public TextOverlay TextOverlay { get; } = new TextOverlay();
        public VcaConfig VcaConfig { get; } = new VcaConfig();
        public object GetOcx() => cameo;
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseAction?.Invoke(this, new _ICameoEvents_MouseActionEvent { evt = e.Button == MouseButtons.Right ? MouseEventEnum.Mouse2Down : MouseEventEnum.Mouse1Down });
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseAction?.Invoke(this, new _ICameoEvents_MouseActionEvent { evt = e.Button == MouseButtons.Right ? MouseEventEnum.Mouse2Up : MouseEventEnum.Mouse1Up });
        }
    }
}

namespace Ixdalin.VideoSDK.AudioLib
{
    public class AudioReceiverClass
    {
        public void AddStream(DataStream stream) { }
        public void RemoveStream(AudioInput input) { }
    }

    public class AudioSourceClass
    {
        public DataStream Stream { get; } = new DataStream();
        public void SelectDevice(int device) { }
        public void EnableInput(int input, bool enable) { }
    }
}
