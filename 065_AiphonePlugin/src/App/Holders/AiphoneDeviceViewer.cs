using System;
using System.IO;
using System.Windows.Forms;
using AiphonePlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops;
using Signatures = Vlc.DotNet.Core.Interops.Signatures;
using Vlc.DotNet.Forms;
using Integration.Common;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace App.Holders
{
    internal class AiphoneDeviceViewer : IDeviceViewer, IDeviceConnection, ISpecifyDeviceCapabilities, IAdvancedCCTVPtzControl, ICCTVPtzControl, ICCTVAudioControl
    {
        private LoggingOracle logger;

        private DeviceCapabilities capabilities;

        private IViewerNotification notifier;

        private DeviceInfo device;

        private AiphoneIntercomData intercomData;

        private AiphoneStationDetails stationDetails;

        private VlcControl vlcControl;

        private VideoErrorControl videoErrorControl;

        private DigitalPtzController digitalPtzController;

        private const int VolumeStep = 10;

        private const int MaxVolume = int.MaxValue;

        /// <summary>
        /// Deserialization happens before the logger is built because the logger takes a value read
        /// from intercomData. stationDetails may come back null, and Connect checks for that.
        /// </summary>
        public AiphoneDeviceViewer(DeviceInfo deviceInfo)
        {
            device = deviceInfo;
            intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(Holder65.Invoke(MarshRegistry.Invoke(deviceInfo)));
            stationDetails = IntegrationSerializeHelper.DeserializeItem<AiphoneStationDetails>(Holder65.Invoke(deviceInfo));
            logger = new LoggingOracle(CoveRegistry.InvokeStatic(), HeathRegistry.InvokeStatic(), Holder78.Invoke(intercomData));
            videoErrorControl = new VideoErrorControl();
            BuildCapabilities();
        }
        /// <summary>
        /// The middle part is picked by process bitness, because native libvlc must match the
        /// process (x86 or x64). This runs once per type.
        /// </summary>
        private static readonly string LibVlcPath = ResourceTable.ReadString(5659) + (Environment.Is64BitProcess ? ResourceTable.ReadString(5693) : ResourceTable.ReadString(5680)) + ResourceTable.ReadString(5706);

        /// <summary>
        /// Shows the message in the error overlay, then always throws, so no caller continues past
        /// a failed check.
        /// </summary>
        private void ReportError(string message)
        {
            FenRegistry.Invoke(videoErrorControl, message);
            throw new Exception(message);
        }

        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            this.notifier = notifier;
            // The directory is checked before any control is created, so a missing libvlc leaves
            // the panel empty rather than holding an uninitialised player.
            if (!Directory.Exists(LibVlcPath))
            {
                ReportError(MessageFormatter.Format(ResourceTable.ReadString(4788), new object[] { CoveRegistry.InvokeStatic() }));
            }
            vlcControl = new VlcControl();
            // VlcLibDirectory and the event handlers are set between BeginInit and EndInit, so
            // they are in place when the player is created.
            vlcControl.BeginInit();
            vlcControl.VlcLibDirectory = new DirectoryInfo(LibVlcPath);
            vlcControl.Anchor = AnchorStyles.None;
            vlcControl.Dock = DockStyle.Fill;
            parentPanel.Controls.Add(vlcControl);
            vlcControl.Click += new EventHandler(OnClick);
            vlcControl.DoubleClick += new EventHandler(OnDoubleClick);
            vlcControl.EndReached += new EventHandler<VlcMediaPlayerEndReachedEventArgs>(OnEndReached);
            vlcControl.Playing += new EventHandler<VlcMediaPlayerPlayingEventArgs>(OnPlaying);
            vlcControl.Paused += new EventHandler<VlcMediaPlayerPausedEventArgs>(OnPaused);
            vlcControl.EndInit();
            Holder18.Invoke(videoErrorControl, vlcControl);
            Holder40.Invoke(logger, device);
            // Built from the finished control. SendPTZCommand and DestroyConnection rely on it, so
            // InitialiseUI must run first.
            digitalPtzController = Coupon.InvokeStatic(vlcControl);
            return true;
        }

        private void OnPaused(object sender, VlcMediaPlayerPausedEventArgs e)
        {
            FenRegistry.Invoke(videoErrorControl, SingletonHolder39.InvokeStatic(ResourceTable.ReadString(4928)));
            RapidsRegistry.Invoke(logger, LogLevel.Debug, ResourceTable.ReadString(4955) + Holder51.Invoke(device));
        }

        private void OnPlaying(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            RapidsRegistry.Invoke(logger, LogLevel.Debug, ResourceTable.ReadString(5016) + Holder51.Invoke(device) + ResourceTable.ReadString(1344));
        }

        private void OnEndReached(object sender, VlcMediaPlayerEndReachedEventArgs e)
        {
            FenRegistry.Invoke(videoErrorControl, SingletonHolder39.InvokeStatic(ResourceTable.ReadString(5079)));
            RapidsRegistry.Invoke(logger, LogLevel.Debug, ResourceTable.ReadString(5104) + Holder51.Invoke(device) + ResourceTable.ReadString(1344));
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            Rule.Invoke(notifier);
        }

        private void OnClick(object sender, EventArgs e)
        {
            ProtectedInstanceHolder.Invoke(notifier);
        }

        /// <summary>
        /// Needs InitialiseUI to have run first, since it plays on vlcControl. The return value is
        /// true whenever no check throws. It does not mean the stream has started, which is
        /// reported later through the Playing event.
        /// </summary>
        public bool Connect(bool wait)
        {
            if (stationDetails == null)
            {
                ReportError(MessageFormatter.Format(ResourceTable.ReadString(5163), new object[] { Holder51.Invoke(device) }));
            }
            if (!SingletonHolder18.Invoke(stationDetails))
            {
                ReportError(MessageFormatter.Format(ResourceTable.ReadString(5311), new object[] { Holder51.Invoke(device), CanvasRegistry.InvokeStatic(Plan.Invoke(stationDetails)) }));
            }
            // The Uri constructor throws UriFormatException if the assembled string is not a valid
            // URI.
            Uri mrl = new Uri(ResourceTable.ReadString(5469) + ThicketRegistry.Invoke(stationDetails) + ResourceTable.ReadString(993) + Invoice.Invoke(stationDetails) + ResourceTable.ReadString(5484) + Queue.Invoke(stationDetails) + ResourceTable.ReadString(5487));
            vlcControl.Play(mrl);
            PonderRegistry.Invoke(logger, device);
            return true;
        }

        /// <summary>
        /// Only Ended and Error count as disconnected. Opening, Buffering, Paused and Stopped all
        /// report true.
        /// </summary>
        public bool IsConnected()
        {
            if (vlcControl.State != Signatures.MediaStates.Ended)
            {
                return vlcControl.State != Signatures.MediaStates.Error;
            }
            return false;
        }

        public void DestroyConnection()
        {
            EmberRegistry.Invoke(digitalPtzController);
            // Null-conditional so teardown works even if InitialiseUI never ran. Stop comes before
            // Dispose.
            vlcControl?.Stop();
            vlcControl?.Dispose();
            AnchorGamma.Invoke(logger, device);
        }

        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            // If the check fails, the command is dropped with no log entry and no exception.
            if (!NimbusRegistry.InvokeStatic(this))
            {
                return;
            }
            MesaRegistry.Invoke(logger, device, request);
            Token.Invoke(digitalPtzController, BrambleRegistry.Invoke(request), YonderRegistry.Invoke(request));
        }

        public void SendPtzCommand(PtzCommand command, int argument)
        {
            // Any nonzero argument becomes true, so the magnitude of the value is discarded.
            ValleyRegistry.InvokeStatic(this, Holder03.InvokeStatic(device, command, argument != 0));
        }

        public void GotoPtzPreset(int preset)
        {
            // Only logged. Capabilities declare empty preset lists.
            HollowRegistry.Invoke(logger, device, preset);
        }

        public void SendAudioCommand(AudioCommand command, int argument)
        {
            if (!NimbusRegistry.InvokeStatic(this))
            {
                return;
            }
            PrairieRegistry.Invoke(logger, device, command, argument);
            switch (command)
            {
                case AudioCommand.MuteOff:
                    // ToggleMute flips the current state, so the state is checked first. This
                    // makes repeated MuteOn or MuteOff commands no-ops.
                    if (vlcControl.Audio.IsMute)
                    {
                        vlcControl.Audio.ToggleMute();
                    }
                    break;
                case AudioCommand.MuteOn:
                    if (!vlcControl.Audio.IsMute)
                    {
                        vlcControl.Audio.ToggleMute();
                    }
                    break;
                case AudioCommand.VoiceDirect:
                    SetVolume((int)(2.147483647E+09 * ((double)100 / (double)argument)));
                    break;
                case AudioCommand.VolumeDown:
                    ChangeVolume(VolumeStep);
                    break;
                case AudioCommand.VolumeUp:
                    ChangeVolume(-VolumeStep);
                    break;
                default:
                    // Only the five commands declared in BuildCapabilities are handled. Any other
                    // value throws.
                    throw new Exception(string.Format(ResourceTable.ReadString(5538), command, Holder51.Invoke(device)));
            }
        }

        /// <summary>
        /// Clamps the result to 0..MaxVolume. When the volume already sits at the bound it would
        /// cross, nothing is set and nothing is logged. Example: volume 5 with delta -10 is set to
        /// 0, and a second call returns early.
        /// </summary>
        private void ChangeVolume(int delta)
        {
            int newVolume = vlcControl.Audio.Volume + delta;
            if (newVolume <= 0)
            {
                if (vlcControl.Audio.Volume == 0)
                {
                    return;
                }
                newVolume = 0;
            }
            else if (newVolume >= MaxVolume)
            {
                if (vlcControl.Audio.Volume == MaxVolume)
                {
                    return;
                }
                newVolume = MaxVolume;
            }
            SetVolume(newVolume);
        }

        private void SetVolume(int volume)
        {
            vlcControl.Audio.Volume = volume;
            Holder48.Invoke(logger, device, volume);
        }

        /// <summary>
        /// Runs once from the constructor. The result is a fixed description that does not depend
        /// on what the station reports.
        /// </summary>
        private void BuildCapabilities()
        {
            DeviceCapabilities result = Comment.InvokeStatic();
            Holder42.Invoke(result, new System.Collections.Generic.List<PtzPresetDetails>());
            Holder05.Invoke(result, new System.Collections.Generic.List<PtzPresetDetails>());
            Holder62.Invoke(result, AudioCommand.VoiceDirect | AudioCommand.VolumeUp | AudioCommand.VolumeDown | AudioCommand.MuteOff | AudioCommand.MuteOn);
            Holder69.Invoke(result, default(ExportCommand));
            GorgeRegistry.Invoke(result, default(PlaybackCommand));
            RockyRegistry.Invoke(result, PtzCommand.ZoomTelePartial | PtzCommand.ZoomWidePartial | PtzCommand.TiltUpPartial | PtzCommand.TiltDownPartial | PtzCommand.PanLeftPartial | PtzCommand.PanRightPartial | PtzCommand.DiagonalUpLeftPartial | PtzCommand.DiagonalUpRightPartial | PtzCommand.DiagonalDownLeftPartial | PtzCommand.DiagonalDownRightPartial | PtzCommand.ZoomTelePartialWithPan | PtzCommand.ZoomWidePartialWithPan | PtzCommand.TiltUpPartialWithPan | PtzCommand.TiltDownPartialWithPan | PtzCommand.PanLeftPartialWithPan | PtzCommand.PanRightPartialWithPan | PtzCommand.DiagonalUpLeftPartialWithPan | PtzCommand.DiagonalUpRightPartialWithPan | PtzCommand.DiagonalDownLeftPartialWithPan | PtzCommand.DiagonalDownRightPartialWithPan | PtzCommand.Stop | PtzCommand.StopWithPan);
            AnchorBeta.Invoke(result, false);
            capabilities = result;
        }

        /// <summary>
        /// The argument is ignored. The same instance built at construction is always returned.
        /// </summary>
        public DeviceCapabilities GetDeviceCapabilities(DeviceInfo deviceInfo)
        {
            return capabilities;
        }
    }
}
