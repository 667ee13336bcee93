/*
 * Base class for viewer messages. Each concrete subclass reports one fixed RequestType through the
 * abstract Type property, so a receiver can tell kinds apart from that value alone. Every instance
 * starts targeting the GUIThreadOnly processor type unless a caller sets another, and can carry an
 * optional text payload in Message.
 */
using IXLAVO.ORM;
using System;
using System.Xml.Serialization;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public abstract class CCTVIPCMessage : Message
	{
        /// <summary>
        /// No member is given an explicit value, so adding or reordering members shifts the numeric
        /// values of every later one.
        /// </summary>
        public enum RequestType
        {
            None,
            Exit,
            CreateNewViewer,
            InitializeViewer,
            DestroyViewer,
            DrawFrame,
            GoToPlaybackTime,
            SendPlaybackCommand,
            HasVideoPlayback,
            GetPlaybackMode,
            DestroyConnection,
            Connect,
            IsConnected,
            ShutDown,
            SendPtzCommand,
            GotoPtzPreset,
            HasPtzControl,
            NotifyPlaybackChange,
            NotifyFrameReceive,
            NotifyClick,
            NotifyDoubleClick,
            NotifyDroppedItem,
            NotifyMouseEnter,
            NotifyMouseLeave,
            NotifyMouseWheel,
            NotifyViewerActivated,
            NotifyStateUpdate,
            LicenseInfo,
            SendAudioCommand,
            SendExportCommand,
            GetDeviceCapabilities,
            GetCustomViewerCommands,
            InvokeCustomViewerCommand,
            GetStreamingProfiles,
            SetStreamingProfile,
            GetScannerCapabilities,
            GetIdScannerData,
            GetChildDevices,
        }

        /// <summary>
        /// Has no setter, so the kind is fixed per subclass and not chosen per instance.
        /// </summary>
        public abstract RequestType Type { get; }

        public ProcessorType TargetProcessorType { get; set; } = ProcessorType.GUIThreadOnly;

        protected CCTVIPCMessage()
        {
		}

		string message;
		public string Message
		{
			set{message = value;}
			get{return message;}
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
