/*
 * Emulates the controller end of a session. Connect builds either a SkyTunnel or a plain socket
 * transport, hooks its four events to this class and starts it. When the connection event reports
 * success, a PacketProcessor sends the first packet and the receive loop starts. Each received
 * envelope is dispatched by packet type, decoded with the crypt context its header selects, and
 * its objects are queued on the processor; replies go out through SendPacket. mLock guards mSend
 * and mIsConnected in Connect, Disconnect and SendPacket, and Disconnect unhooks the events before
 * closing the transport.
 */
namespace Emulator
{
    using System;
    using IXLAVO.Integriti.WELLEVIO;
    using System.Diagnostics;
    using System.Net.Sockets;
    using IXLAVO.Logging;

    using System.Security.Cryptography;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Util;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using IXLAVO.Skytunnel.Common;
    using Newtonsoft.Json;
    using System.Runtime.Remoting.Channels;
    using IntegritiControllerEmulator;

    using System.Collections.Concurrent;

    public sealed class EmulatorController
    {
        public ControllerBase Config;
        private ControllerConnectionBase mSend = null;
        /// <summary>
        /// Created in Connect for the socket transport but only in OnConnectionComplete for
        /// SkyTunnel, so on the SkyTunnel path it is null until the connection succeeds; every use
        /// goes through ?. and tolerates that.
        /// </summary>
        private PacketProcessor mProcessor = null;
        private bool mIsConnected = false;
        /// <summary>
        /// Guards mSend and mIsConnected in Connect, Disconnect and SendPacket; the event handlers
        /// read mSend without taking it.
        /// </summary>
        private readonly object mLock = new object();

        public EmulatorController(ControllerBase baseC)
        {
            this.Config = baseC;
        }

        public event EventHandler<SessionContext> StateChanged;
        public bool UsesSkyTunnel { get { return Config.UseSkyTunnel; } }
        public string SerialNumber { get { return Config.SerialNumber; } }
        /// <summary>
        /// With a StateChanged subscriber the outcome is left to it; with none, a false flag
        /// disconnects at once and a true flag does nothing.
        /// </summary>
        public void RaiseStateChanged(bool triggerConnect)
        {
            if (StateChanged != null)
            {
                StateChanged?.Invoke(this, new SessionContext(Config, triggerConnect));
                return;
            }
            if (!triggerConnect)
            {
                Disconnect();
            }
        }
        public bool IsConnected()
        {
            // Both must hold; mIsConnected is set as soon as mSend.Connect returns, not when
            // OnConnectionComplete reports success.
            return mSend != null && mIsConnected;
        }

        public void Connect()
        {
            // An existing transport is torn down first; Disconnect takes mLock itself, and this
            // call happens before the lock is entered here.
            if(IsConnected())
            {
                Disconnect();
            }
            lock (mLock)
            {
                if (UsesSkyTunnel)
                {
                    mSend = new PacketSendReceiveSkyTunnel(SerialNumber, Config.SkyTunnelPath, Config.Port);
                }
                else
                {
                    // Only the socket path creates the processor here; SkyTunnel creates it in
                    // OnConnectionComplete.
                    mProcessor = new PacketProcessor(this);
                    mSend = new PacketSendReceiveSocket(Config.ServerAddress, Config.Port);
                }
                // Handlers are attached before Connect is called, so no event raised while
                // connecting is missed.
                mSend.PacketReceived += OnPacketReceived;
                mSend.AmountChanged += OnWriteComplete;
                mSend.ConnectionChanged += OnConnectionComplete;
                mSend.MessageReceived += OnConnectionMessage;

                mSend.Connect();
                mIsConnected = true;
            }

        }

        public void Disconnect()
        {
            // These two steps run on every call, even when already disconnected; the transport
            // teardown below runs only while IsConnected is true.
            Config.ResetAllSessions();
            mProcessor?.StopProcessing();
            if (IsConnected())
            {
                lock (mLock)
                {
                    mIsConnected = false;
                    if (mSend != null)
                    {
                        // Events are unhooked before mSend.Disconnect, so callbacks raised while
                        // the transport closes do not reach this instance.
                        mSend.PacketReceived -= OnPacketReceived;
                        mSend.AmountChanged -= OnWriteComplete;
                        mSend.ConnectionChanged -= OnConnectionComplete;
                        mSend.MessageReceived -= OnConnectionMessage;
                        mSend.Disconnect();
                        mSend = null;
                    }
                    mProcessor = null;
                }
            }
        }

        private void OnConnectionComplete(object sender, ConnectionStateEventArgs e)
        {
            if (e.Connected)
            {
                if (UsesSkyTunnel)
                {
                    mProcessor = new PacketProcessor(this);
                }
                // The first packet goes out before listeners hear of the connection, and receiving
                // starts last.
                mProcessor?.SendFirstPacket();
                RaiseStateChanged(true);
                mSend?.ReceivePacket();
            }
            else
            {
                // With no StateChanged subscriber, this ends in Disconnect through
                // RaiseStateChanged.
                RaiseStateChanged(false);
            }
        }

        private void OnConnectionMessage(object sender, MessageEventArgs e)
        {
            // Any non-empty message counts as a connection error; an empty one is ignored.
            if (e.Message.Length != 0)
            {
                Log.Write(LogLevel.Debug, "Connection Error: {0}", e.Message);
                RaiseStateChanged(false);
            }
        }

        private void OnWriteComplete(object sender, AmountChangedEventArgs e)
        {
            // Each completed write is passed on to the processor, if one exists.
            mProcessor?.PacketSent();
        }

        private void OnPacketReceived(object sender, WELLEVIODataReceivedEventArgs e)
        {
            SkytunnelEnvelope tpkt = e.Packet;
            // Packet types not listed below fall through with no action.
            switch (tpkt.Header.PacketType)
            {
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_DATA_REQUEST:
                    ParseDataRequestPacket(tpkt);
                    break;
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_KEEP_ALIVE:
                    //don't bother sending, this is a pass
                    break;
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_CONNECT:
                    ParseConnectPKT(tpkt);
                    break;
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_INFO_REQUEST:
                    ParseInfoRequestPKT(tpkt);
                    break;
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_DUPLICATE_CONNECT:
                    ParseDupConnectPacket(tpkt);
                    break;
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_CONNECTION_INFORMATION:
                    //don't bother sending, this is a pass
                    break;
            }

            // Re-arms the receive after every envelope, including ignored types, so the loop keeps
            // running until Disconnect clears mSend.
            mSend?.ReceivePacket();
        }

        private void ParseDupConnectPacket(SkytunnelEnvelope tpkt)
        {
            if (tpkt.Header.PacketType == IXLAVO.Integriti.IntegritiPlatformDefinitions.TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_DUPLICATE_CONNECT)
            {
                if (tpkt.Data == null || tpkt.Data.Length < 16)
                {
                    return;
                }
                // The controller GUID comes from the last 16 raw bytes, before any decoding; for
                // example, 40 bytes of data give startIndex 24 and copy bytes 24 through 39.
                // Shorter data returns above and leaves the GUID unchanged.
                var cKey = new byte[16];
                var startIndex = tpkt.Data.Length - 16;
                Array.Copy(tpkt.Data, startIndex, cKey, 0, 16);
                Config.ControllerGuid = new Guid(cKey);

                // The GUID has already been replaced even if decoding below fails.
                PacketDecoder pktParser = ParsePacket(tpkt);
                if (!string.IsNullOrEmpty(pktParser.ErrorMessage))
                {
                    return;
                }

                // Exactly one decoded object is required; it is sent back as the info packet,
                // after the sequence is set from the decoded file header.
                if (pktParser.ObjectsInDataStore.Count != 1)
                {
                    return;
                }

                mProcessor?.SetSequence(pktParser.FileHeader.SequenceNumber);
                mProcessor?.SendInfoPacket(pktParser.ObjectsInDataStore[0], tpkt.Header);
            }
        }

        /// <summary>
        /// Decodes a packet of any type; the crypt context is chosen by the
        /// packet's crypt type.
        /// </summary>
        private PacketDecoder ParsePacket(SkytunnelEnvelope tpkt)
        {
            // A failed decode is logged, but the decoder is still returned; callers test
            // ErrorMessage.
            PanelCipher crypt = Config.GetCryptoContext(tpkt.Header.CryptType);
            PacketDecoder parser = new PacketDecoder("Emulator " + Config.SerialNumber, crypt);
            if (!parser.TryDecodeResponse(tpkt))
            {
                Log.Write(LogLevel.Warn, "Parser error {0} ", parser.ErrorMessage ?? "");
            }
            return parser;
        }

        private void ParseConnectPKT(SkytunnelEnvelope tpkt)
        {
            PacketDecoder pktParser = ParsePacket(tpkt);

            // Without a processor nothing is queued and the sequence is not advanced, although the
            // envelope has already been decoded.
            if (mProcessor == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(pktParser.ErrorMessage))
            {
                return;
            }

            // Here the sequence advances before the objects are queued, whereas the info and data
            // request paths advance it afterwards.
            mProcessor?.IncrementSequence();
            foreach(var pkt in pktParser.ObjectsInDataStore)
            {
                var cmdPkt = ProtocolMessage.Create(pkt, null);
                // Uptime queries go to the heartbeat queue and every other command to the normal
                // queue; each entry keeps the decoded object and the envelope header.
                if (cmdPkt.Command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMD_UPTIME_QUERY)
                {
                    mProcessor?.AddHeartBeat(new PacketToProcess(cmdPkt, pkt, tpkt.Header));
                }
                else
                {
                    mProcessor?.Add(new PacketToProcess(cmdPkt, pkt, tpkt.Header));
                }

            }
        }

        private void ParseInfoRequestPKT(SkytunnelEnvelope tpkt)
        {
            PacketDecoder pktParser = ParsePacket(tpkt);
            if (!string.IsNullOrEmpty(pktParser.ErrorMessage))
            {
                return;
            }

            foreach (var pkt in pktParser.ObjectsInDataStore)
            {
                Log.Write(LogLevel.Verbose, "received packet {0} ", pkt.ToString());

                var cmdPkt = ProtocolMessage.Create(pkt, null);
                mProcessor?.Add(new PacketToProcess(cmdPkt, pkt, tpkt.Header));
            }

            // The sequence advances once per envelope, not per object, and only after a successful
            // decode.
            mProcessor?.IncrementSequence();
        }

        private void ParseDataRequestPacket(SkytunnelEnvelope tpkt)
        {
            PacketDecoder pktParser = ParsePacket(tpkt);
            if (!string.IsNullOrEmpty(pktParser.ErrorMessage))
            {
                return;
            }

            foreach (var pkt in pktParser.ObjectsInDataStore)
            {
                Log.Write(LogLevel.Verbose, "received packet {0} ", pkt.ToString());

                var cmdPkt = ProtocolMessage.Create(pkt, null);
                mProcessor?.Add(new PacketToProcess(cmdPkt, pkt, tpkt.Header));
            }

            // As with info requests, there is one increment per successfully decoded envelope.
            mProcessor?.IncrementSequence();
        }

        public void SendPacket(SkytunnelEnvelope tpkt, bool flushTrafficTimer = true)
        {
            // Holding mLock stops Disconnect from clearing mSend during the send; when not
            // connected, the envelope is dropped without notice.
            lock (mLock)
            {
                if (mIsConnected)
                {
                    // A local copy is checked for null because mIsConnected and mSend are set
                    // separately.
                    ControllerConnectionBase conn = mSend;
                    if (conn == null)
                    {
                        return;
                    }
                    conn.Send(tpkt, flushTrafficTimer);
                }
            }
        }
    }
}
