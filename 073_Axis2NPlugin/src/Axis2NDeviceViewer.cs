/*
 * Plays an RTSP video stream from an intercom device inside a WinForms panel and applies digital
 * PTZ and audio commands to it. The constructor reads the device's and its parent's attribute
 * details and builds the logger, configuration client and error control. InitialiseUI must run
 * before anything else, because it creates the player and the PTZ controller that Connect,
 * DestroyConnection and the PTZ and audio methods use. Connect builds an rtsp URI on port 554 from
 * the device address and a codec-dependent path, asks the device whether credentials are needed,
 * then starts the stream.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.RTSP;
using Axis2NPlugin.PluginDescription;
using App.Integriti.Axis2N;
using DeviceInfo = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;

namespace Axis2NPlugin
{
	public class Axis2NDeviceViewer : IDeviceViewer, IDeviceConnection, ICCTVPtzControl, ICCTVAudioControl
	{
		public Axis2NDeviceViewer(DeviceInfo deviceInfo)
		{
			this.deviceInfo = deviceInfo;
			this.intercomDetails = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(deviceInfo.Attributes);
			this.connectionDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(deviceInfo.Parent.Attributes);
			this.logger = new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface, this.connectionDetails.LogVerbosity);
			this.configurationClient = new DeviceConfigurationClient(this.logger, this.intercomDetails, this.connectionDetails);
			this.errorControl = new Integration.Common.VideoErrorControl();
		}

		/// <summary>
		/// Shows the message on the error overlay and then throws it, so code after a ShowError
		/// call never runs.
		/// </summary>
		private void ShowError(string message)
		{
			this.errorControl.Show(message);
			throw new Exception(message);
		}

		public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
		{
			Licensing.EnsureVersionLicensed(Axis2NPluginDescription.HostInterface, 21, false);
			this.notifier = notifier;
			this.player = new ctlRTSPPlayer();
			this.player.Anchor = AnchorStyles.None;
			this.player.Dock = DockStyle.Fill;
			parentPanel.Controls.Add(this.player);
			// A single click and a double click are handed to the viewer.
			this.player.Click += this.OnPlayerClick;
			this.player.DoubleClick += this.OnPlayerDoubleClick;
			this.errorControl.Initialise(this.player);
			this.logger.LogVideoViewerInitialised(this.deviceInfo);
			// The PTZ controller is built on the player, so it only exists after InitialiseUI;
			// SendPtzCommand and DestroyConnection use it directly.
			this.ptzController = new DigitalPtzController(this.player);
			return true;
		}

		private void OnPlayerDoubleClick(object sender, EventArgs e)
		{
			this.notifier.NotifyDoubleClick();
		}

		private void OnPlayerClick(object sender, EventArgs e)
		{
			this.notifier.NotifyClick();
		}

		private void BuildStreamUri()
		{
			this.streamUri = new UriBuilder(this.intercomDetails.Address + "/axis-media/media.amp" + 
				this.GetCodecPath(this.intercomDetails.RtspStreamCodec, this.deviceInfo));
			this.streamUri.Port = 554;
			this.streamUri.Scheme = "rtsp";
		}

		public bool Connect(bool wait)
		{
			// ShowError throws, so missing intercom details end Connect here, before the URI is
			// built.
			if (this.intercomDetails == null)
			{
				this.ShowError(LanguageStrings.ConnectionDetailsEmpty("Axis2N: ", new object[]
				{
					this.deviceInfo.Name
				}));
			}
			this.BuildStreamUri();
			// Credentials are set only when a username is configured and the device's RTSP server
			// reports that anonymous access is off; the device is queried on every Connect.
			if (!string.IsNullOrEmpty(this.intercomDetails.OnvifUsername))
			{
				if (!this.configurationClient.GetDeviceConfiguration().RtspServer.AnonymousAccess)
				{
					this.player.SetCredentials(this.intercomDetails.OnvifUsername, this.intercomDetails.OnvifPassword);
				}
			}
			this.player.StartStream(this.streamUri.Uri);
			this.logger.LogVideoViewerConnected(this.deviceInfo);
			return true;
		}
		public bool IsConnected()
		{
			return true;
		}

		public void DestroyConnection()
		{
			// The PTZ controller, which was built on the player, is stopped before the player is
			// disposed.
			this.ptzController.Stop();
			this.player?.Dispose();
			((Component)this.player)?.Dispose();
			this.logger.LogVideoViewerDisconnected(this.deviceInfo);
		}

		/// <summary>
		/// Explicit codecs map straight to fixed paths; Inherit or any other value is resolved from
		/// the device type, for example an intercom with Inherit whose parent codec is Mpeg4 gives
		/// "/mpeg4.sdp".
		/// </summary>
		private string GetCodecPath(StreamCodecSelection codec, DeviceInfo device)
		{
			switch (codec)
			{
				case StreamCodecSelection.H264:
					return "/h264.sdp";
				case StreamCodecSelection.Mpeg4:
					return "/mpeg4.sdp";
				case StreamCodecSelection.Mjpeg:
					return "/mjpeg.sdp";
				case StreamCodecSelection.Inherit:
				default:
					switch (device.Type)
					{
						case DeviceType.Intercom:
							// An inherited intercom codec falls back to the parent's RtspStreamCodec,
							// resolved against the parent device's type.
							return this.GetCodecPath(this.connectionDetails.RtspStreamCodec, device.Parent);
						// An audio device with an inherited codec always uses the H.264 path.
						case DeviceType.Audio:
							return "/h264.sdp";
						// Any other device type returns null, which leaves the stream URI ending
						// at media.amp.
						default:
							return null;
					}
			}
		}

		public void SendPtzCommand(PtzCommand command, int argument)
		{
			this.logger.LogVideoViewerPtzCommand(this.deviceInfo, command, argument);
			this.ptzController.DigitalPtzCommand(command, argument);
		}

		public void GotoPtzPreset(int preset)
		{
			this.logger.LogVideoViewerPtzPreset(this.deviceInfo, preset);
		}

		public void SendAudioCommand(AudioCommand command, int argument)
		{
			// Audio commands are ignored entirely when audio is unavailable (no player yet), and in
			// that case nothing is logged either.
			if (this.player == null)
			{
				return;
			}
			this.logger.LogVideoViewerAudioCommand(this.deviceInfo, command, argument);
			switch (command)
			{
				case AudioCommand.Mute:
					this.player.Mute();
					break;
				case AudioCommand.UnMute:
					this.player.UnMute();
					break;
				case AudioCommand.SetVolume:
					// The percentage is scaled to the player's full int range; for example, 50
					// gives 2147483647 × 0.5 = 1073741823.5, which the cast truncates to
					// 1073741823, and 100 gives MaxVolume.
					this.SetVolume((int)(2.147483647E+09 * ((double)argument / (double)100)));
					break;
				case AudioCommand.VolumeUp:
					// Both steps move the raw player volume by 10 units, and AdjustVolume clamps
					// the result.
					this.AdjustVolume(VolumeStep);
					break;
				case AudioCommand.VolumeDown:
					this.AdjustVolume(-10);
					break;
				default:
					throw new Exception(string.Format("Unhanded AudioCommand '{0}' for device '{1}'", command, this.deviceInfo.Name));
			}
		}

		/// <summary>
		/// Clamps the result to the range 0 to MaxVolume and skips SetVolume and its log entry when
		/// the volume already sits at that bound; for example, volume 5 with delta -10 sets 0, but
		/// volume 0 with delta -10 does nothing.
		/// </summary>
		private void AdjustVolume(int delta)
		{
			int num = this.player.Volume + delta;
			if (num <= 0)
			{
				if (this.player.Volume == 0)
				{
					return;
				}
				num = 0;
			}
			else if (num >= MaxVolume)
			{
				if (this.player.Volume == MaxVolume)
				{
					return;
				}
				num = MaxVolume;
			}
			this.SetVolume(num);
		}

		/// <summary>
		/// Every volume change passes through here, so each one is logged with the value that was
		/// applied.
		/// </summary>
		private void SetVolume(int volume)
		{
			this.player.Volume = volume;
			this.logger.LogVideoViewerAudioVolumeUpdated(this.deviceInfo, volume);
		}

		private LoggingOracle logger;

		private IViewerNotification notifier;

		private DeviceInfo deviceInfo;

		private Axis2NIntercomDetails intercomDetails;

		private IntercomConnectionDetails connectionDetails;

		/// <summary>
		/// Rebuilt on every Connect from the current intercom details.
		/// </summary>
		private UriBuilder streamUri;

		/// <summary>
		/// Null until InitialiseUI runs; SendAudioCommand checks for null here.
		/// </summary>
		private ctlRTSPPlayer player;

		private Integration.Common.VideoErrorControl errorControl;

		private DeviceConfigurationClient configurationClient;

		private DigitalPtzController ptzController;

		private const int VolumeStep = 10;

		/// <summary>
		/// Equals int.MaxValue, the top of the scale that SetVolume percentages are mapped onto.
		/// </summary>
		private const int MaxVolume = 2147483647;
	}
}
