/*
 * Runs controller discovery and connection requests for a server, with HandleRequest dispatching
 * scan, listen-mode and connect messages. A scan request becomes the single pending request.
 * Depending on its discovery type, it either starts the address listener, whose Refreshed event
 * then scans the ranges it gathered, or feeds explicit IPv4 targets to the scanner. Scanner and
 * listener events become progress or controller-found replies on that pending request. A request
 * arriving mid-scan is queued, the running discovery is stopped on a background task, and the
 * Refreshed or ScanCompleted handler then starts the queued request through TryHandleWaitingScan.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.Controller;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Holders
{
	public sealed class ControllerDiscovery2 : IDisposable
	{
		//the max number of concurrent connections that can be handled at the same time.
		private const int MaxConcurrentConnections = 32;
		/// <summary>
		/// Limit used instead of MaxConcurrentConnections when the process is 64-bit; see the
		/// constructor.
		/// </summary>
		private const int ReducedConcurrentConnections = 5;

		private ControllerScanner m_discoveryScanner;
		private IpAddressFilter m_discoveryListener;
		
		/// <summary>
		/// The scan request being served; progress, controller-found and completion replies go to
		/// it, and it is null when no scan is active.
		/// </summary>
		private MsgRequestScan m_pendingDiscoveryScanRequestMessage = null;
		/// <summary>
		/// Holds at most one request queued behind the current scan; a newer request overwrites it,
		/// and it is started and cleared once the running discovery reports its end.
		/// </summary>
		private MsgRequestScan m_pendingDiscoveryScanRequestMessage_waitingForAsync = null;
		/// <summary>
		/// While set, Refreshed and ScanCompleted events are treated as the end of a stopped
		/// discovery rather than as normal results; only StartScan and TryHandleWaitingScan clear
		/// it.
		/// </summary>
		private bool m_waitingForPreviousScanToFinish = false;
		private int m_concurrentConnections = 0;

		/// <summary>
		/// Shared by both progress handlers and cancelled before final replies, so listener and
		/// scanner progress share a single one-second throttle.
		/// </summary>
		private IXLAVO.Util.ThrottledAction m_throttledRefreshAction = new IXLAVO.Util.ThrottledAction(TimeSpan.FromSeconds(1));

		public ControllerDiscovery2()
		{
			// A 32-bit process scans with 32 concurrent connections and a 64-bit one with 5; the
			// value is passed to every scanner call.
			NumConcurrentConnections = !Environment.Is64BitProcess ? MaxConcurrentConnections : ReducedConcurrentConnections;

			m_discoveryScanner = new ControllerScanner();
			m_discoveryListener = new IpAddressFilter();

			// The handlers are wired once here, and their replies go to whichever request is
			// pending when they run.
			m_discoveryListener.Refreshed += new EventHandler(DiscoveryListener_Refreshed);
			m_discoveryListener.AddressFiltered += new EventHandler<ProgressEventArgs>(DiscoveryListener_AddressFiltered);

			m_discoveryScanner.ControllerFound += new EventHandler<ControllerFoundEventArgs>(DiscoveryScanner_OnControllerFound);
			m_discoveryScanner.ScanProgress += new EventHandler<ProgressEventArgs>(DiscoveryScanner_OnScanProgress);
			m_discoveryScanner.ScanCompleted += new EventHandler(DiscoveryScanner_ScanCompleted);
		}
		public int NumConcurrentConnections { get { return m_concurrentConnections; } private set { m_concurrentConnections = value; } }

		public void Dispose()
		{
			m_throttledRefreshAction.Dispose();
		}
		private void DiscoveryListener_AddressFiltered(object sender, ProgressEventArgs e)
		{
			// The lambda reads m_pendingDiscoveryScanRequestMessage when it runs, not when the
			// event fired; the description reports how many masked ranges the listener has
			// gathered so far.
			m_throttledRefreshAction.Debounce(() =>
				{
					var progress = new MsgControllerDiscoveryProgress();
					progress.ServerID = Singletons.MachineSettings.MachineId;
					progress.Total = e.Total;
					progress.Completed = e.Completed;
					progress.Description = string.Format(StringResources.GetString(51035), m_discoveryListener.MaskedAddresses.Count);
					m_pendingDiscoveryScanRequestMessage.Reply(progress);
				}, false);
		}
		private void DiscoveryListener_Refreshed(object sender, EventArgs e)
		{
			// Any throttled progress reply still waiting is cancelled first. When a stop was
			// requested, the refresh only marks the end of the stopped listener and hands over to
			// the queued request or goes idle.
			m_throttledRefreshAction.Cancel();
			if (TryHandleWaitingScan())
				return;

			// Otherwise every gathered range is scanned, and the scanner's completion later
			// finishes the request; the log joins the ranges with no separator.
			ScanAddresses(m_discoveryListener.MaskedAddresses);
			var addresses = new StringBuilder();
			foreach (MaskedIPV4Address address in m_discoveryListener.MaskedAddresses)
			{
				addresses.Append(address.ToString());
			}
			Logger.Log(LogLevel.Info, StringResources.GetString(10450), m_discoveryListener.MaskedAddresses.Count, addresses);
		}
		private void DiscoveryScanner_ScanCompleted(object sender, EventArgs e)
		{
			// A completion after a stop request belongs to the stopped scan, so no final progress
			// is sent for it.
			if (TryHandleWaitingScan())
				return;

			m_throttledRefreshAction.Cancel();
			var progress = new MsgControllerDiscoveryProgress();
			progress.ServerID = Singletons.MachineSettings.MachineId;
			// A 1-of-1 reply tells the requester the scan is done; CompleteScan then frees the
			// slot and starts any request queued meanwhile.
			progress.Total = 1;
			progress.Completed = 1;
			progress.Description = StringResources.GetString(10507);
			m_pendingDiscoveryScanRequestMessage.Reply(progress);
			CompleteScan();
		}
		/// <summary>
		/// Returns false when no stop is pending, so the caller handles the event normally. With a
		/// stop pending, a queued request is started, and StartScan clears the flag; without one,
		/// the pending request and flag are reset so the next scan starts at once. True means the
		/// event was consumed.
		/// </summary>
		private bool TryHandleWaitingScan()
		{
			if (!m_waitingForPreviousScanToFinish)
				return false;

			MsgRequestScan waitingRequest = m_pendingDiscoveryScanRequestMessage_waitingForAsync;
			if (waitingRequest != null)
			{
				m_pendingDiscoveryScanRequestMessage_waitingForAsync = null;
				StartScan(waitingRequest);
			}
			else
			{
				m_pendingDiscoveryScanRequestMessage = null;
				m_waitingForPreviousScanToFinish = false;
			}
			return true;
		}
		/// <summary>
		/// Clearing the pending request first lets StartScan install the queued request as the new
		/// pending one; with nothing queued the class returns to idle.
		/// </summary>
		private void CompleteScan()
		{
			m_pendingDiscoveryScanRequestMessage = null;
			MsgRequestScan waitingRequest = m_pendingDiscoveryScanRequestMessage_waitingForAsync;
			if (waitingRequest != null)
			{
				m_pendingDiscoveryScanRequestMessage_waitingForAsync = null;
				StartScan(waitingRequest);
			}
		}
		private void DiscoveryScanner_OnScanProgress(object sender, ProgressEventArgs e)
		{
			m_throttledRefreshAction.Debounce(() =>
				{
					var progress = new MsgControllerDiscoveryProgress();
					progress.ServerID = Singletons.MachineSettings.MachineId;
					progress.Total = e.Total;
					progress.Completed = e.Completed;
					progress.Description = e.Description;
					m_pendingDiscoveryScanRequestMessage.Reply(progress);
				}, false);
		}
		private void DiscoveryScanner_OnControllerFound(object sender, ControllerFoundEventArgs e)
		{
			// IP and MAC are sent as null when the panel info lacks them.
			var controllerFound = new MsgControllerFound();
			controllerFound.ServerID = Singletons.MachineSettings.MachineId;
			controllerFound.ControllerFoundName = e.SocketInfo.ControllerName;
			controllerFound.ControllerIPAddress = e.PanelInfo.LocalIPAddress == null ? null : e.PanelInfo.LocalIPAddress.ToString();
			controllerFound.MACAddress = e.PanelInfo.MACAddress != null ? e.PanelInfo.MACAddress.ToString() : null;
			controllerFound.SerialNumber = e.PanelInfo.SerialNumber;
			controllerFound.HardwareRevision = e.PanelInfo.HwRevision;
			controllerFound.Version = e.PanelInfo.SWVersion;

			m_pendingDiscoveryScanRequestMessage.Reply(controllerFound);
		}
		public void HandleRequest(MsgControllerDiscoveryRequestBase messageReq)
		{
			// Unknown request types are ignored; the as casts give null when a message's Type does
			// not match its runtime class.
			switch (messageReq.Type)
			{
				default:
					break;
				case MsgControllerDiscoveryRequestBase.RequestType.RequestScan:
					process_MsgRequestScan(messageReq as MsgRequestScan);
					break;
				case MsgControllerDiscoveryRequestBase.RequestType.RequestUnsolicitedMode:
					process_MsgRequestListenMode();
					break;
				case MsgControllerDiscoveryRequestBase.RequestType.RequestConnect:
					process_MsgConnectRequest(messageReq as MsgConnectRequest);
					break;
			}
		}
		private void process_MsgRequestListenMode()
		{
			m_waitingForPreviousScanToFinish = true;
			// Stopping runs on a background task so the caller returns at once; the flag set above
			// stays on until a later Refreshed or ScanCompleted reaches TryHandleWaitingScan.
			new Task(StopDiscovery).Start();
		}
		/// <summary>
		/// Expands each range into Hosts consecutive addresses from its base, advancing the byte
		/// array with IncrementValue, and scans all of them in one call; ranges of 254 and 14 hosts
		/// give 268 targets.
		/// </summary>
		private void ScanAddresses(List<MaskedIPV4Address> maskedAddresses)
		{
			var targets = new List<IPAddress>();
			foreach (MaskedIPV4Address maskedAddress in maskedAddresses)
			{
				byte[] addressBytes = maskedAddress.BaseAddress.GetAddressBytes();
				for (int i = 0; i < maskedAddress.Hosts; i++)
				{
					targets.Add(new IPAddress(addressBytes));
					MaskedIPV4Address.IncrementValue(addressBytes);
				}
			}
			m_discoveryScanner.ScanAddresses(targets, NumConcurrentConnections);
		}
		/// <summary>
		/// Same expansion for a start address and an explicit count; the exact-IP scan passes 1, so
		/// only that address is probed.
		/// </summary>
		private void ScanAddresses(IPAddress startAddress, int count)
		{
			var targets = new List<IPAddress>();
			byte[] addressBytes = startAddress.GetAddressBytes();
			for (int i = 0; i < count; i++)
			{
				targets.Add(new IPAddress(addressBytes));
				MaskedIPV4Address.IncrementValue(addressBytes);
			}
			m_discoveryScanner.ScanAddresses(targets, NumConcurrentConnections);
		}
		private void process_MsgRequestScan(MsgRequestScan msgReq)
		{
			try
			{
				// Only when no stop is pending and no scan is active does the request start at
				// once, skipping the Operating reply below.
				if (!m_waitingForPreviousScanToFinish && m_pendingDiscoveryScanRequestMessage == null)
				{
					StartScan(msgReq);
					return;
				}

				//if we are currently waiting for a scan to stop, cache the request to be queued up after.
				//the previous request will always be completed first.
				if (m_waitingForPreviousScanToFinish)
				{
					// A later request overwrites one already queued, so only the newest waiting
					// request runs.
					m_pendingDiscoveryScanRequestMessage_waitingForAsync = msgReq;
				}
				else if (m_pendingDiscoveryScanRequestMessage != null)
				{
					// The active scan is stopped so the queued request can follow once its end
					// reaches TryHandleWaitingScan.
					m_pendingDiscoveryScanRequestMessage_waitingForAsync = msgReq;
					//start the scan after this one finishes.
					process_MsgRequestListenMode();
				}

				// The waiting request is told it is operating at 0 of 1.
				var progressMsg = new MsgControllerDiscoveryProgress();
				progressMsg.ServerID = Singletons.MachineSettings.MachineId;
				progressMsg.Status = AsyncOperationState.Operating;
				progressMsg.Completed = 0;
				progressMsg.Total = 1;
				progressMsg.Description = IXLAVO.Util.TS.Translate(StringResources.GetString(10536));
				msgReq.Reply(progressMsg);
			}
			catch (Exception ex)
			{
				// Errors such as an unparsable IPAddress thrown from StartScan get a 1-of-1 error
				// reply. CompleteScan then clears the pending request and starts any queued one,
				// which can be this same request if it was queued before the throw.
				Logger.Log(LogLevel.Error, ex, StringResources.GetString(10615));
				var progressMsg = new MsgControllerDiscoveryProgress();
				progressMsg.ServerID = Singletons.MachineSettings.MachineId;
				progressMsg.Status = AsyncOperationState.AsyncError;
				progressMsg.Completed = 1;
				progressMsg.Total = 1;
				progressMsg.Description = string.Format(StringResources.GetString(10686), ex.Message);
				msgReq.Reply(progressMsg);
				CompleteScan();
			}
		}
		private void StartScan(MsgRequestScan msgReq)
		{
			// The request becomes pending and the stop flag is cleared before scanning, so events
			// raised from here on reply to this request.
			this.m_pendingDiscoveryScanRequestMessage = msgReq;
			m_waitingForPreviousScanToFinish = false;

			var progressMsg = new MsgControllerDiscoveryProgress();
			progressMsg.ServerID = Singletons.MachineSettings.MachineId;
			progressMsg.Completed = 0;
			progressMsg.Total = 1;
			progressMsg.Description = IXLAVO.Util.TS.Translate(StringResources.GetString(10769));
			msgReq.Reply(progressMsg);

			switch (msgReq.DiscoveryType)
			{
				default:
					break;
				case MsgRequestScan.DiscoveryTypes.UNSOLICITED_BROADCAST:
					// With ListenOnly the listener is started, and its Refreshed event later scans
					// what it gathered; otherwise the ranges from GetBoundIPV4Addresses are
					// scanned directly.
					if (m_pendingDiscoveryScanRequestMessage.ListenOnly)
					{
						m_discoveryListener.Start();
						break;
					}
					ScanAddresses(QueryLocalEnvironment.GetBoundIPV4Addresses());
					break;
				case MsgRequestScan.DiscoveryTypes.CONTROLLER_EXACT_IP:
					// IPAddress.Parse throws on a malformed string, which process_MsgRequestScan
					// turns into an error reply when it made the call.
					IPAddress single = IPAddress.Parse(msgReq.IPAddress);
					int port = msgReq.ControllerTcpPort;
					ScanAddresses(single, 1);
					break;
				case MsgRequestScan.DiscoveryTypes.CONTROLLER_IP_RANGE:
					IPAddress start = IPAddress.Parse(msgReq.IPAddress);
					// SubnetMask is parsed as the second MaskedIPV4Address argument; that range's
					// Hosts count decides how many addresses are scanned from IPAddress.
					IPAddress end = IPAddress.Parse(msgReq.SubnetMask);
					ScanAddresses(new List<MaskedIPV4Address>(new[] { new MaskedIPV4Address(start, end) }));
					break;
			}
		}
		private void process_MsgConnectRequest(MsgConnectRequest connRequest)
		{
			try
			{
				if (connRequest.Path != ConnectionTypes.Blaze)
					return;//another handler will take care of this.

				var startProgressMessage = new MsgEnrolmentProgress();
				startProgressMessage.State = AsyncOperationState.Operating;
				startProgressMessage.Response = string.Format(StringResources.GetString(10816), connRequest.ControllerIPAddress);
				connRequest.Reply(startProgressMessage);

				// True makes CreateIrpCmd set the unsolicited-not-programmed flag in whichever
				// command form it builds.
				SkytunnelEnvelope connectPacket = BuildConnectPacket(connRequest, true);

				IPAddress ip = IPAddress.Parse(connRequest.ControllerIPAddress);

				// The controller's response text goes into the success reply; a
				// ControllerRequestException from here is handled by the first catch.
				string response = m_discoveryScanner.SendRequest(IPAddress.Parse(connRequest.ControllerIPAddress), connectPacket);

				var enrolmentProgressMesage = new MsgEnrolmentProgress();
				enrolmentProgressMesage.State = AsyncOperationState.Operating;
				enrolmentProgressMesage.ServerID = Singletons.MachineSettings.MachineId;

				string ApplicationResultMessage;
				// A failed address check replaces the response text with the validator's message,
				// but the state stays Operating in both cases.
				if (!ControllerCoordinator.Instance.AddressValidator.IsValidRunningAddress(connRequest.ControllerAddress, out ApplicationResultMessage))
				{
					enrolmentProgressMesage.Response = string.Format(StringResources.GetString(10915), connRequest.ControllerIPAddress, ApplicationResultMessage);
				}
				else
				{
					enrolmentProgressMesage.Response = string.Format(StringResources.GetString(11093), connRequest.ControllerIPAddress, response);
				}
				
				connRequest.Reply(enrolmentProgressMesage);
			}
			catch (ControllerRequestException tce)
			{
				string resultMessage = tce.Message;
				// Any exception while decoding the response, such as a missing inner exception, is
				// swallowed and tce.Message is reported unchanged.
				try
				{
					// The code is taken from a named regex group and read as hexadecimal, so a
					// captured 1F gives 31.
					uint errorCode = Convert.ToUInt32(Regex.Match(tce.Response, StringResources.GetString(11190)).Groups[StringResources.GetString(11277)].Value, 16);
					// Codes defined in GEN_RET_T are reported by name, with a connection timeout
					// getting its own translated text; other codes are reported as a number.
					if (Enum.IsDefined(typeof(GEN_RET_T), errorCode))
					{
						GEN_RET_T val = (GEN_RET_T)errorCode;
						if (val == GEN_RET_T.CONN_REQ_TIME_OUT)
							resultMessage = IXLAVO.Util.TS.Translate(StringResources.GetString(11296));
						else
							resultMessage = string.Format(StringResources.GetString(11650), tce.InnerException.Message, val.ToString());
					}
					else
					{
						resultMessage = string.Format(StringResources.GetString(11693), tce.InnerException.Message, errorCode);
					}
				}
				catch (Exception)
				{
				}

				Logger.Log(LogLevel.Error, StringResources.GetString(11736), resultMessage, connRequest.ControllerIPAddress);

				var progressMessage = new MsgEnrolmentProgress(resultMessage);
				progressMessage.ServerID = Singletons.MachineSettings.MachineId;
				progressMessage.State = AsyncOperationState.AsyncError;
				connRequest.Reply(progressMessage);
			}
			catch (Exception e)
			{
				// Other failures, including a malformed ControllerIPAddress, are reported as an
				// error carrying the exception message.
				Logger.Log(LogLevel.Error, e, StringResources.GetString(11823), connRequest.ControllerIPAddress);
				var enrolmentProgressMessage = new MsgEnrolmentProgress();
				enrolmentProgressMessage.ServerID = Singletons.MachineSettings.MachineId;
				enrolmentProgressMessage.State = AsyncOperationState.AsyncError;
				enrolmentProgressMessage.Response = string.Format(StringResources.GetString(11878), connRequest.ControllerIPAddress, e.Message);
				connRequest.Reply(enrolmentProgressMessage);
			}
		}
		/// <summary>
		/// Both command forms carry the server endpoint only when ServerIPAddress parses, and both
		/// use a 90-second server heartbeat and a 30-second panel heartbeat, in milliseconds.
		/// </summary>
		private static ProtocolMessage CreateIrpCmd(MsgConnectRequest connRequest, bool isUnsolicitedNotProgrammedCommand)
		{
			IPAddress serverIpAddr = default(IPAddress);
			WELLEVIO_PATH_TYPES_T path_type = DbObject.Parse<WELLEVIO_PATH_TYPES_T>(connRequest.Path);
			// Standard authentication, or an Insight3SecureServer connection, builds an
			// authenticate command. Every other case uses ConnectionRequest.
			if ((connRequest.AuthenticationType == MsgConnectRequest.AuthenticationType.Standard) || connRequest.Path == ConnectionTypes.Insight3SecureServer)
			{
				var irp_path_cmd = new WELLEVIO_CONN_REQ_AUTHENTICATE_T();
				irp_path_cmd.m_path = path_type;
				if (IPAddress.TryParse(connRequest.ServerIPAddress ?? "", out serverIpAddr))
				{
					irp_path_cmd.m_insight_server_address = BitConverter.ToUInt32(serverIpAddr.GetAddressBytes(), 0);
					irp_path_cmd.m_insight_server_port = TryParseServerPort(connRequest.Port);
				}
				IntegritiTool.Common.Methods.SetFlag(ref irp_path_cmd.m_icrf, isUnsolicitedNotProgrammedCommand);
				irp_path_cmd.m_insight_heartbeat_period_ms = 90 * 1000;
				irp_path_cmd.m_panel_heartbeat_period_ms = 30 * 1000;
				IntegritiTool.Common.Methods.SetIntervalTimeout(ref irp_path_cmd, connRequest.IntervalTimeout);
				IntegritiTool.Common.Methods.SetBlazeIrpConnectionRequestSecureConfig(ref irp_path_cmd, connRequest.SecureConfig);
				// Unlike the TryParse above, Parse throws on a null or malformed ServerIPAddress,
				// so this branch needs a valid server address; the exception reaches the caller of
				// BuildConnectPacket.
				IntegritiTool.Common.Methods.SetBlazeIrpConnectionRequestConnectNetwork(ref irp_path_cmd, BitConverter.ToUInt32(IPAddress.Parse(connRequest.ServerIPAddress).GetAddressBytes(), 0));
				
				var connCmd = new PayloadMessage<WELLEVIO_CONN_REQ_AUTHENTICATE_T>(WELLEVIO_COMMAND_T.CMD_CONN_REQ_AUTHENTICATE, irp_path_cmd);
				connCmd.SetChannel(WELLEVIO_CHANNEL_TYPES_T.CH_TYPE_WELLEVIO);
				return connCmd;
			}
			else
			{
				var unsolicitedIpCmd = new ConnectionRequest(WELLEVIO_CHANNEL_TYPES_T.CH_TYPE_WELLEVIO);
				if (IPAddress.TryParse(connRequest.ServerIPAddress ?? "", out serverIpAddr))
				{
					unsolicitedIpCmd.InsightServerEndPoint = new IPEndPoint(serverIpAddr, TryParseServerPort(connRequest.Port));
				}
				unsolicitedIpCmd.invoking_command_result = isUnsolicitedNotProgrammedCommand;
				unsolicitedIpCmd.Path = DbObject.Parse<WELLEVIO_PATH_TYPES_T>(connRequest.Path);
				unsolicitedIpCmd.InsightHeartbeatPeriodMs = 90 * 1000;
				unsolicitedIpCmd.PanelHeartbeatPeriodMs = 30 * 1000;
				return unsolicitedIpCmd;
			}
		}

		private static ushort TryParseServerPort(string val)
		{
			ushort res;
			if (!string.IsNullOrEmpty(val))
			{
				// Non-digits are stripped first, so "port 5000" gives 5000; null, empty,
				// digit-free or out-of-range input such as 70000 falls back to 4711.
				if (ushort.TryParse(new string(val.Where(c => char.IsDigit(c)).ToArray()), out res))
					return res;
			}
			return 4711;
		}

		/// <summary>
		/// Internal, so other classes in the assembly can build the same envelope. The path is
		/// parsed here for the envelope and again inside CreateIrpCmd for the command.
		/// </summary>
		internal static SkytunnelEnvelope BuildConnectPacket(MsgConnectRequest connRequest, bool isUnsolicitedNotProgrammedCommand)
		{
			WELLEVIO_PATH_TYPES_T path_type = DbObject.Parse<WELLEVIO_PATH_TYPES_T>(connRequest.Path);
			ProtocolMessage cmd = CreateIrpCmd(connRequest, isUnsolicitedNotProgrammedCommand);
			return BlazeIrpMessage(path_type, cmd);
		}
		private static SkytunnelEnvelope BlazeIrpMessage(WELLEVIO_PATH_TYPES_T path_type, ProtocolMessage cmd)
		{
			// Each call requests a crypto session of the user-config crypt type; the cast to
			// IPanelCrypto throws if the returned settings do not implement it.
			ControllerSettings crypt_type = ControllerCoordinator.Instance.CreateCryptoSession(WELLEVIO_CRYPT_TYPES_T.EXCRYPT_TYPE_USER_CONFIG, true);
			var IRP_commandReq = new PacketBuilder(path_type, (IPanelCrypto)crypt_type);
			bool sendOk = IRP_commandReq.TryAddBlock(new Frame(cmd));
			// The command goes into a single frame, and the packet is marked as a data request
			// before the envelope is taken.
			IRP_commandReq.PacketType = TCPIR_PKT_TYPE_T.TCP_IR_PACKET_DATA_REQUEST;
			return IRP_commandReq.GetEnvelope();
		}
		/// <summary>
		/// Runs on the task started by process_MsgRequestListenMode; the listener is stopped before
		/// the scanner is finished.
		/// </summary>
		private void StopDiscovery()
		{
			m_discoveryListener.Stop();
			m_discoveryScanner.Finish();
		}
	}
}
