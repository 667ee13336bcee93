using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Singletons;

namespace IXLAVO.Integriti.Integration.Client
{
    /// <summary>
    /// One viewer of the viewer process, shown inside a panel of the client. Start creates it and
    /// keeps the viewer ID the process hands back; every later message names that ID.
    /// </summary>
    public abstract class ViewerWrapperBase
    {
        private const int ReplyTimeout = 10000;

        private readonly Control m_parentPanel;

        protected IntegratedDeviceEndpoint m_device;

        protected ProcessorType m_targetProcessorType;

        protected int m_viewerId = -1;

        protected ViewerWrapperBase(Control parentPanel, ProcessorType targetProcessorType)
        {
            m_parentPanel = parentPanel;
            m_targetProcessorType = targetProcessorType;
        }

        public DeviceInfo CameraInfo { get; protected set; }

        public IntPtr ViewerWindowHandle { get; private set; }

        protected abstract CreateViewerIPCMessage CreateCreateViewerIPCMessage(IntPtr parentHandle);

        protected abstract InitializeViewerIPCMessage CreateInitializeViewerIPCMessage(IntPtr parentHandle);

        public void Start()
        {
            var reply = Transact<CreateViewerIPCMessageReply>(CreateCreateViewerIPCMessage(m_parentPanel.Handle));
            if (reply == null) return;

            m_viewerId = reply.ViewerId;
            ViewerWindowHandle = reply.WindowHandle;
            Send(CreateInitializeViewerIPCMessage(m_parentPanel.Handle));
        }

        public void SendPtzCommand(PtzCommand command, bool startMovement, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            // The request carries one speed for every axis.
            var request = new AdvancedCCTVPtzControlRequest(CameraInfo, command, startMovement) { Speed = panSpeed };
            Send(new SendPtzCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, CommandParams = request });
        }

        /// <summary>
        /// Goes to (Presets), sets (AddOrUpdatePreset) or clears (ClearPreset) the named preset.
        /// </summary>
        public void SendPresetCommand(PtzCommand command, string presetIdentifier)
        {
            var request = new AdvancedCCTVPtzControlRequest(CameraInfo, presetIdentifier) { PtzCommand = command };
            Send(new SendPtzCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, CommandParams = request });
        }

        // start false stops the tour.
        public void SendTourCommand(string tourIdentifier, bool start)
        {
            var request = new AdvancedCCTVPtzControlRequest(CameraInfo, tourIdentifier, true) { StartMovement = start };
            Send(new SendPtzCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, CommandParams = request });
        }

        public void SendAudioCommand(AudioCommand command, int argument)
        {
            Transact<SendAudioCommandIPCMessageReply>(new SendAudioCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, Command = command, Argument = argument });
        }

        public bool SendPluginCommand(PluginCommand command, object data)
        {
            return Transact<InvokeCustomViewerCommandIPCMessageReply>(new InvokeCustomViewerCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, CommandId = command.Id, CommandData = data })?.Success ?? false;
        }

        /// <summary>
        /// Saves the footage the viewer exports into storePath as fileName plus the reply's
        /// extension; without a path it goes to the evidence vault, described by userDescription.
        /// </summary>
        public void SendExportCommand(ExportCommand command, string storePath, string fileName, bool justThisCamera, string userDescription, DateTimeOffset startTime, DateTimeOffset endTime)
        {
            var reply = Transact<SendExportCommandIPCMessageReply>(new SendExportCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, Command = command, StartTime = startTime, EndTime = endTime, DeviceInfo = CameraInfo });
            if (reply?.ExportData == null)
                throw new TimeoutException("The viewer returned no exported footage.");

            if (storePath != null)
            {
                File.WriteAllBytes(Path.Combine(storePath, fileName + reply.FileExtension), reply.ExportData);
                return;
            }

            var evidence = new EvidenceItem
            {
                Name = fileName,
                FileName = fileName,
                FileExtension = reply.FileExtension,
                Type = command == ExportCommand.ExportVideo ? EvidenceType.Video : EvidenceType.Image,
                AssociatedDevice = m_device,
                AssociatedTime = startTime,
                Notes = userDescription,
            };
            ClientSession.Current.Services.UtilityServices.SaveEvidence(evidence, reply.ExportData);
        }

        // The viewer window belongs to the viewer process, so it is raised through the window manager.
        public void BringToForeground()
        {
            if (ViewerWindowHandle != IntPtr.Zero)
                SetForegroundWindow(ViewerWindowHandle);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public DeviceCapabilities GetDeviceCapabilities()
        {
            return Transact<GetDeviceCapabilitiesIPCMessageReply>(new GetDeviceCapabilitiesIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId })?.DeviceCapabilities;
        }

        public Image ExportCurrentFrame()
        {
            var reply = Transact<SendExportCommandIPCMessageReply>(new SendExportCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, Command = ExportCommand.ExportCurrentFrame, DeviceInfo = CameraInfo });
            if (reply?.ExportData == null) return null;

            return Image.FromStream(new MemoryStream(reply.ExportData));
        }

        // The viewer process turns the time back to local time.
        public void SendPlaybackCommand(PlaybackCommand command, double speed, DateTimeOffset? time)
        {
            var request = new AdvancedCCTVPlaybackControlRequest { PlaybackCommand = command, Speed = speed, SpecificTime = time?.UtcDateTime ?? DateTime.MinValue };
            Send(new SendPlaybackIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, CommandParams = request });
        }

        public PlaybackCommand GetPlaybackMode()
        {
            return Transact<GetPlaybackModeIPCMessageReply>(new GetPlaybackModeIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId })?.CurrentMode ?? PlaybackCommand.Stop;
        }

        public List<CustomViewerCommand> GetCustomViewerCommands()
        {
            return Transact<GetCustomViewerCommandsIPCMessageMessageReply>(new GetCustomViewerCommandsIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId })?.CustomViewerCommands;
        }

        public void SetStreamingProfile(string profileId)
        {
            Send(new SetStreamingProfileCommandIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, StreamingProfileID = profileId });
        }

        public ScanIdRequestResult GetIdDataFromScanner(ScannerSystem scannerSystem, object documentType)
        {
            return Transact<GetIdScannerDataIPCMessageReply>(new GetIdScannerDataIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId, ScanIdParams = new ScanIdRequestParams(scannerSystem, documentType) })?.ScanIdData;
        }

        public ScannerDeviceCapabilities GetScannerDeviceCapabilities()
        {
            return Transact<GetScannerDeviceCapabilitiesIPCMessageReply>(new GetScannerDeviceCapabilitiesIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId })?.ScannerCapabilities;
        }

        public virtual void DestroyViewer()
        {
            Transact<DestroyViewerIPCMessageReply>(new DestroyViewerIPCMessage(m_targetProcessorType) { ViewerId = m_viewerId });
        }

        // Sent to the same process that Transact asks.
        private void Send(CCTVIPCMessage message)
        {
            IntegrationManager.Instance.ViewerManager.RetrieveViewerIPC(m_targetProcessorType)?.BroadcastMessage(message);
        }

        private T Transact<T>(CCTVIPCMessage message) where T : CCTVIPCMessage
        {
            var sync = IntegrationManager.Instance.ViewerManager.RetrieveMessageSync(m_targetProcessorType);
            return sync?.Transact<T>(message, ReplyTimeout);
        }
    }
}
