// Stand-in for the Insight CCTV COM wrapper library (InsightCCTVWrapperLib), a vendor video system. There are
// no Insight plug-ins here: the plug-in manager loads none, a camera never connects and shows no picture.
// Only the types and members that Security calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InsightCCTVWrapperLib
{
    public enum ECameraTypeWrap
    {
        E_CAMERA_IP,
        E_CAMERA_ANALOG
    }

    public enum PlaybackCommandWrap
    {
        PLAYBACKCOMMAND_LIVE,
        E_PLAY,
        E_PAUSE,
        E_STOP,
        E_FAST_FORVARD,
        E_BACKWARD,
        E_SINGLE_BACKWARD,
        E_FRAME_BACKWARD,
        E_FRAME_FORVARD,
        E_FRAME_BACKWARD_DELTA,
        E_FRAME_FORVARD_DELTA
    }

    public enum PtzControlWrap
    {
        E_PTZ_UNKNOWN,
        E_PTZ_UP,
        E_PTZ_DOWN,
        E_PTZ_LEFT,
        E_PTZ_RIGHT,
        E_PTZ_ZOOM_IN,
        E_PTZ_ZOOM_OUT,
        E_PTZ_FOCUS_IN,
        E_PTZ_FOCUS_OUT,
        E_PTZ_BRAROZO_OPEN,
        E_PTZ_BRAROZO_CLOSE
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInfoAttributeUDT
    {
        public string key;
        public string value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceInfoUDT
    {
        public int deviceId;
        public string deviceName;
        public int deviceNo;
        public int parentId;
        public DeviceInfoAttributes attributes;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CCameraUDT
    {
        public string cameraName;
        public uint ordinalNumber;
        public ECameraTypeWrap cameraType;
        public DeviceInfoAttributes attributes;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CmdArgumentInfoUDT
    {
        public string name;
        public int dataType;
        public object value;
    }

    /// <summary>A list whose items are handed out as pointers to unmanaged structures, as the COM list does.</summary>
    public interface DeviceInfoAttributes
    {
        int Count { get; }
        IntPtr this[int index] { get; }
        void AddAttribute(string key, string value);
    }

    public class DeviceInfoAttributesClass : DeviceInfoAttributes
    {
        private readonly List<DeviceInfoAttributeUDT> _items = new List<DeviceInfoAttributeUDT>();
        private readonly List<IntPtr> _handedOut = new List<IntPtr>();

        public int Count => _items.Count;

        public IntPtr this[int index]
        {
            get
            {
                var item = _items[index];
                IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DeviceInfoAttributeUDT)));
                Marshal.StructureToPtr(item, pointer, false);
                lock (_handedOut) _handedOut.Add(pointer);
                return pointer;
            }
        }

        public void AddAttribute(string key, string value) => _items.Add(new DeviceInfoAttributeUDT { key = key, value = value });

        ~DeviceInfoAttributesClass()
        {
            foreach (var pointer in _handedOut)
            {
                Marshal.DestroyStructure(pointer, typeof(DeviceInfoAttributeUDT));
                Marshal.FreeHGlobal(pointer);
            }
        }
    }

    public interface CameraUDTs
    {
        int Count { get; }
        IntPtr this[int index] { get; }
    }

    public interface CmdArgumentInfos
    {
        void AddArgument(string name, int dataType, object value);
    }

    public class CmdArgumentInfosClass : CmdArgumentInfos
    {
        private readonly List<CmdArgumentInfoUDT> _items = new List<CmdArgumentInfoUDT>();

        public int Count => _items.Count;

        public void AddArgument(string name, int dataType, object value) => _items.Add(new CmdArgumentInfoUDT { name = name, dataType = dataType, value = value });
    }

    public interface PluginCommandWrapper
    {
        IntPtr[] ArgumentList { get; }
    }

    public interface IDvrAttribute
    {
        string KeyName { get; }
        string DisplayName { get; }
    }

    public interface DvrTextAttribute : IDvrAttribute
    {
        string DefaultValue { get; }
    }

    public interface DvrComboboxAttribute : IDvrAttribute
    {
        string DefaultValue { get; }
        Array DisplayOptions { get; }
        Array ValueOptions { get; }
    }

    public interface DvrCheckboxAttribute : IDvrAttribute
    {
        string DefaultValue { get; }
        string TrueString { get; }
        string FalseString { get; }
    }

    public interface DvrHiddenAttribute : IDvrAttribute
    {
        string value { get; }
    }

    public interface PluginDescWrapper
    {
        long PluginId { get; }
        bool queryCameras(ref DeviceInfoUDT parent, ref CameraUDTs cameras);
        void createVideoViewer(ref DeviceInfoUDT parent, ref DeviceInfoUDT device, VideoViewerWrapper viewer);
        void getCommand(int commandId, ref PluginCommandWrapper command);
        bool invokeCommand(ref DeviceInfoUDT parent, ref DeviceInfoUDT device, PluginCommandWrapper command, CmdArgumentInfos arguments);
        void unloadPlugin();
    }

    public interface PluginDescWrappers
    {
        int Count { get; }
        PluginDescWrapper this[int index] { get; }
    }

    /// <summary>Finds the Insight plug-ins matching a file filter; none are installed here.</summary>
    public class PluginManager
    {
        public PluginDescWrappers LoadPlugins(string fileFilter) => new NoPlugins();

        private sealed class NoPlugins : PluginDescWrappers
        {
            public int Count => 0;
            public PluginDescWrapper this[int index] => throw new ArgumentOutOfRangeException(nameof(index));
        }
    }

    public class DvrVideoErrorWrap
    {
        public int errorCode;
        public string errorText;
    }

    public class ConnectionStyleWrap
    {
    }

    public interface ViewerHostWrapper
    {
    }

    public interface CameraConnectionWrapper
    {
        bool Connect(bool wait, ref DvrVideoErrorWrap error);
        bool IsConnected();
        void SendPtzCommand(PtzControlWrap command, int argument);
        void GotoPtzPreset(int preset);
    }

    public interface VideoViewerWrapper
    {
        CameraConnectionWrapper GetConnection();
        void Initialise(ViewerHostWrapper host, ConnectionStyleWrap style, ref DvrVideoErrorWrap error);
        void Resize();
        void GotoPlaybackTime(DateTime time, bool startPlayback);
        void SendPlaybackCommand(PlaybackCommandWrap command);
        PlaybackCommandWrap GetActivePlaybackMode();
        void DestroyViewer();
    }

    /// <summary>A viewer with no Insight system behind it: its camera never connects, so it stays live and blank.</summary>
    public class VideoViewerWrapperClass : VideoViewerWrapper
    {
        private readonly Camera _camera = new Camera();
        private PlaybackCommandWrap _mode = PlaybackCommandWrap.PLAYBACKCOMMAND_LIVE;

        public CameraConnectionWrapper GetConnection() => _camera;

        public void Initialise(ViewerHostWrapper host, ConnectionStyleWrap style, ref DvrVideoErrorWrap error)
        {
            if (host == null) throw new ArgumentNullException(nameof(host));
        }

        public void Resize()
        {
        }

        public void GotoPlaybackTime(DateTime time, bool startPlayback)
        {
        }

        public void SendPlaybackCommand(PlaybackCommandWrap command) => _mode = command;

        public PlaybackCommandWrap GetActivePlaybackMode() => _mode;

        public void DestroyViewer()
        {
        }

        private sealed class Camera : CameraConnectionWrapper
        {
            public bool Connect(bool wait, ref DvrVideoErrorWrap error)
            {
                error = error ?? new DvrVideoErrorWrap();
                error.errorCode = -1;
                error.errorText = "No Insight CCTV system is available in this build.";
                return false;
            }

            public bool IsConnected() => false;

            public void SendPtzCommand(PtzControlWrap command, int argument)
            {
            }

            public void GotoPtzPreset(int preset)
            {
            }
        }
    }
}
