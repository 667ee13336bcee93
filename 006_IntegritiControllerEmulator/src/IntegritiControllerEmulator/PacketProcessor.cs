/*
 * Emulates the controller end of a WELLEVIO session: incoming sub-packets are answered and
 * outgoing replies are built, encrypted and queued for sending. Callers push decoded packets
 * through Add and AddHeartBeat, and a processing thread runs DoNextPacket in a loop, handling
 * heartbeats before other commands and dispatching on the command code. Replies are framed by
 * BuildNormalPkt and placed on one of two outgoing queues, which a second thread drains through
 * the owning EmulatorController, taking the first-priority queue ahead of the normal one.
 * Per-channel sequence counters in channel_sequences_put and the shared Config object tie replies,
 * database version and directory updates together, and StopProcessing ends both loops by clearing
 * m_bRunning.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase;
using IXLAVO.Logging;
using IXLAVO.Integriti.WELLEVIO;
using Emulator;

namespace IntegritiControllerEmulator
{
    public class PacketProcessor : IDisposable
    {
        /// <summary>
        /// Both events are set before the threads start, so each loop's first wait returns at once
        /// instead of blocking up to 300 ms or 1 s; the thread names carry the serial number so
        /// each emulated controller's threads can be told apart.
        /// </summary>
        public PacketProcessor(EmulatorController serverConnection)
        {
            m_serverConnection = serverConnection;
            mSentEvent.Set();
            mReceiveEvent.Set();
            m_SendThread = new Thread(SendThreadProc);
            m_SendThread.Name = serverConnection.Config.SerialNumber + "Sender";
            m_SendThread.Start();
            m_PkTProcesserThread = new Thread(ProcessPktThread);
            m_PkTProcesserThread.Name = serverConnection.Config.SerialNumber + "PacketProcessor";
            m_PkTProcesserThread.Start();
        }

        public bool isRunning { get { return m_bRunning; } }

        /// <summary>
        /// Next outgoing sequence number for each channel, indexed by the WELLEVIO_CHANNEL_TYPES_T
        /// value cast to int; every reply takes the current value and post-increments it, so a
        /// counter at 9 stamps 9 and is left at 10.
        /// </summary>
        public readonly ushort[] channel_sequences_put = new ushort[6];
        /// <summary>
        /// Sent as the signature of every connect request built by BuildConnectCmd;
        /// IncrementSequence and SetSequence are the only members here that change it.
        /// </summary>
        public uint m_controller_sequence = 0;

        /// <summary>
        /// Read only by ProcessWritePktThread; nothing in this class enqueues to it.
        /// </summary>
        ConcurrentQueue<PacketToProcess> m_WritePackets = new ConcurrentQueue<PacketToProcess>();
        ConcurrentQueue<PacketToProcess> m_currentPackets = new ConcurrentQueue<PacketToProcess>();
        /// <summary>
        /// Heartbeats have their own queue so DoNextPacket can answer them ahead of any backlog of
        /// ordinary packets.
        /// </summary>
        ConcurrentQueue<PacketToProcess> m_currentHeartBeats = new ConcurrentQueue<PacketToProcess>();
        /// <summary>
        /// Normal outgoing queue; the send thread only takes from it when m_packetFirstToSend is
        /// empty.
        /// </summary>
        ConcurrentQueue<SkytunnelEnvelope> m_packetToSend = new ConcurrentQueue<SkytunnelEnvelope>();
        /// <summary>
        /// Priority outgoing queue, filled only by ReplyHeartbeat so heartbeat echoes are not
        /// delayed behind bulk replies.
        /// </summary>
        ConcurrentQueue<SkytunnelEnvelope> m_packetFirstToSend = new ConcurrentQueue<SkytunnelEnvelope>();

        EmulatorController m_serverConnection;

        Thread m_SendThread;
        /// <summary>
        /// Set by PacketSent so the send loop can move to the next packet without waiting the full
        /// 300 ms timeout.
        /// </summary>
        ManualResetEvent mSentEvent = new ManualResetEvent(false);
        Thread m_PkTProcesserThread;
        /// <summary>
        /// Set by Add and AddHeartBeat to wake the processing loop from its idle wait.
        /// </summary>
        ManualResetEvent mReceiveEvent = new ManualResetEvent(false);

        bool m_bRunning = true;

        /// <summary>
        /// At most one upload job at a time; it is created under m_ptsLock only while this is null,
        /// and ClearPTSObject releases the slot.
        /// </summary>
        PacketUploadJob m_panelToServer = null;

        UInt32 m_heartbeatsReceived = 0;
        UInt32 m_packetsReceived = 0;
        /// <summary>
        /// Tick deadline for the next receive-statistics log line; starting at zero makes the first
        /// call log immediately.
        /// </summary>
        long m_lastReceivedLogged = 0;

        UInt32 m_packetsSent = 0;
        long m_lastSentLogged = 0;

        /// <summary>
        /// Despite its name this holds the tick time of the last packet or heartbeat processed, and
        /// it drives the inactivity watchdog in DoNextPacket; zero means the watchdog has already
        /// fired.
        /// </summary>
        long m_lastSentTime = 0;
        /// <summary>
        /// The watchdog and the idle Directory_NewData polling only begin once the first heartbeat
        /// has been handled.
        /// </summary>
        bool m_bheartbeatReceived = false;
        /// <summary>
        /// Set by a CTPACK read so the next Directory_NewData call from the processing loop passes
        /// true once, after which it is cleared.
        /// </summary>
        bool m_bStartReview = false;
        
        
        public void IncrementSequence()
        {
            m_controller_sequence++;
        }

        public void SetSequence(uint value)
        {
            m_controller_sequence = value;
        }

        /// <summary>
        /// Clearing m_bRunning ends both worker loops after their current wait, which takes up to
        /// 300 ms for the sender and up to 1 s for the processor; each loop then empties its
        /// queues.
        /// </summary>
        public void StopProcessing()
        {
            m_bRunning = false;
            mSentEvent.Reset();
            mReceiveEvent.Reset();
            m_serverConnection.Config.Disconnect();
            m_serverConnection.Config.VerifyConnection();
        }

        /// <summary>
        /// Once stopped, packets are dropped, but the event is still set so a waiting processor
        /// thread wakes and sees the flag.
        /// </summary>
        public void Add(PacketToProcess pkt)
        {
            if (m_bRunning)
            {
                m_currentPackets.Enqueue(pkt);
            }
            mReceiveEvent.Set();
        }
        public void AddHeartBeat(PacketToProcess pkt)
        {
            if (m_bRunning)
            {
                m_currentHeartBeats.Enqueue(pkt);
            }
            mReceiveEvent.Set();
        }
        /// <summary>
        /// Sequence of the most recent write command handled on its first pass, and the same for
        /// deletes; a requeued packet compares against these on its second pass to decide whether
        /// to send a stream status.
        /// </summary>
        ushort last = 0;
        ushort lastDel = 0;
        /// <summary>
        /// One iteration of the processing loop: it handles at most one heartbeat or one packet and
        /// returns, otherwise it runs the inactivity watchdog or waits for new work.
        /// </summary>
        void DoNextPacket()
        {
            // Ticks are 100 ns units, so adding 2,000,000,000 below spaces the statistics lines
            // about 200 seconds apart; the counters are reset at each log.
            if (m_lastReceivedLogged < System.DateTime.Now.Ticks)
            {
                Log.Write(LogLevel.DEBUG, "Controller: {4}, Heartbeats received {0}, Packets received: {1}, Heartbeats Queued: {2}, Packets Queued: {3} ", 
                                       m_heartbeatsReceived, m_packetsReceived, m_currentHeartBeats.Count, m_currentPackets.Count, m_serverConnection.Config.SerialNumber);
                m_packetsReceived = 0;
                m_heartbeatsReceived = 0;
                m_lastReceivedLogged = System.DateTime.Now.Ticks + 2000000000;
            }
            PacketToProcess pkt1;
            // Heartbeats are checked first and the method returns after one, so while heartbeats
            // keep arriving, ordinary packets wait.
            if (m_currentHeartBeats.TryDequeue(out pkt1))
            {
                ReplyHeartbeat(pkt1);
                // The periodic log tests the counter before it is incremented, so it fires on the
                // 11th, 21st and later heartbeats (counts 10, 20, …).
                if (!m_bheartbeatReceived) { Log.Write(LogLevel.INFO, "First Heartbeat {0} ", pkt1.Payload.ToString()); }
                else if( m_heartbeatsReceived % 10 == 0)
                {
                    Log.Write(LogLevel.MOREINFO, "handled packet {0} HB: {1} ", pkt1.Payload.ToString(), m_heartbeatsReceived);
                }
                m_serverConnection.Config.Directory_NewData(this, m_bStartReview);
                m_bStartReview = false;
                m_heartbeatsReceived++;
                m_lastSentTime = System.DateTime.Now.Ticks;
                m_bheartbeatReceived = true;
                return;
            }
            PacketToProcess pkt;
            if (m_currentPackets.TryDequeue(out pkt))
            {
                m_lastSentTime = System.DateTime.Now.Ticks;

                // Dispatch on the sub-packet command; the listed directory, reply and three raw
                // numeric codes are deliberately ignored, while any unlisted command triggers a
                // directory data push.
                switch (pkt.Payload.Header.Header.m_command)
                {
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_START_STREAM_READ:
                        SendStatusPkt(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_HEARTBEAT:
                        ReplyHeartbeat(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REQ_INFO: ReplyInfoCommand((InfoRequestCommand)pkt.m_cmd,pkt.Header); break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_READ:
                        ProcessReadCmd(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW:
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_STATUS:
                        ProcessReviewPkt(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_STATUS:
                        ProcessStatusPkt(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DISCONNECT:
                        m_serverConnection.Config.Disconnect();
                        m_serverConnection.RaiseStateChanged(false);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMBO_WRITE_AND_STATUS:
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_WRITE:
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_QWRITE:
                        ProcessWriteRLEPkt(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DELETE:
                        ProcessDeleteRLEPkt(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ACTION:
                        ProcessAction(pkt);
                        break;
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DIRECTORY:
                    case (WELLEVIO_COMMAND_T)29:
                    case (WELLEVIO_COMMAND_T)30:
                    case (WELLEVIO_COMMAND_T)31:
                    case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REQ_INFO_REPLY:
                        break;
                    default:
                        m_serverConnection.Config.Directory_NewData(this, m_bStartReview);
                        m_bStartReview = false;
                        break;
                }
                m_packetsReceived++;
                // A 1 ms sleep after every tenth packet lets other threads run during a long
                // burst.
                if ((m_packetsReceived % 10) == 0)
                {
                    Thread.Sleep(1);
                }
                return;
            }

            if (m_bheartbeatReceived)
            { 
                // 500,000,000 ticks is 50 seconds; after a heartbeat has been seen, that long
                // without any processed packet counts as a lost connection.
                if ((m_lastSentTime + 500000000) < System.DateTime.Now.Ticks)
                {
                    m_serverConnection.RaiseStateChanged(false);
                    // Only the first expiry logs, stops the loop and removes the controller from
                    // the connected list; zeroing m_lastSentTime keeps later passes from repeating
                    // that, since 0 plus 50 s is always in the past.
                    if (m_lastSentTime != 0)
                    {
                        Log.Write(LogLevel.WARN, "Controller {2}: No Packets since {0} to {1}", new DateTime(m_lastSentTime).ToString(), DateTime.Now.ToString(), m_serverConnection.Config.SerialNumber);
                        m_lastSentTime = 0;
                        m_bRunning = false;
                        m_serverConnection.Config.RemoveFromConnectedList();
                    }
                    mReceiveEvent.WaitOne(1000);
                    return;
                }
            }

            // Idle path: with a session up, new directory data is pushed roughly every 300 ms;
            // before the first heartbeat the loop just waits up to 1 s. Resetting after the wait
            // makes the next Add the signal that ends the following wait.
            if (m_bheartbeatReceived)
            {
                m_serverConnection.Config.Directory_NewData(this, m_bStartReview);
                m_bStartReview = false;
                mReceiveEvent.WaitOne(300);
                mReceiveEvent.Reset();
            }
            else
            {
                // waitthread
                mReceiveEvent.WaitOne(1000);
                mReceiveEvent.Reset();
            }
        }

        /// <summary>
        /// Builds the connect request shared by SendFirstPacket and SendInfoPacket; each call
        /// consumes one STATUS-channel sequence number.
        /// </summary>
        WELLEVIO_CONN_REQ_T BuildConnectCmd()
        {
            WELLEVIO_CONN_REQ_T conReq = new WELLEVIO_CONN_REQ_T();
            conReq.m_signature = m_controller_sequence;
            conReq.m_insight_heartbeat_period_ms = 1000;
            conReq.m_panel_heartbeat_period_ms = 1000;
            conReq.m_path = m_serverConnection.Config.UseSkyTunnel ? WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_SKYTUNNEL : WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP;
            conReq.m_reason = (WELLEVIO_CONNECT_REASONS_T)5;    // Initial State
            conReq.m_integriti_model = (INTEGRITI_SOFTWARE_MODEL_T)2;
            conReq.m_insight_server_port = (ushort)m_serverConnection.Config.Port;
            conReq.tel_num = "";

            // One receive window of 16000 per channel, matching the six entries of
            // channel_sequences_put and the size reported in stream status replies.
            uint[] rxsize = new uint[6] { 16000, 16000, 16000, 16000, 16000, 16000 };
            conReq.Update_m_Rx_size(rxsize);

            // The size is taken from a serialization of the request before its header is filled
            // in, so it is the length of the whole struct.
            conReq.m_header.m_size = (ushort)ToBytes(conReq).Length;
            conReq.m_header.m_icf.Req_get = false;
            conReq.m_header.m_icf.Req_put = false;
            conReq.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_CONNECT;
            conReq.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS;
            conReq.m_header.m_sequence = channel_sequences_put[(int)conReq.m_header.m_channel]++;

            conReq.m_device_info.Hware_type = m_serverConnection.Config.ControllerModel;
            conReq.m_device_info.Product_family = m_serverConnection.Config.ControllerFamily == DET_FAMILY_T.DET_FAMILY_ENTERPRISE;
            conReq.m_device_info.CLASS_5 = false;

            conReq.m_icrf.Enable_aurm = false;
            conReq.m_icrf.Erase_ct = false;
            conReq.m_icrf.Permanent = false;
            conReq.m_icrf.Reconnect = false;

            conReq.m_flags.Lost_deletes = false;
            conReq.m_flags.Panel_defaulted = false;
            conReq.m_flags.Panel_reset = false;

            // Takes the Address property of the configured server address, narrowed to 32 bits.
            conReq.m_insight_server_address = (uint)m_serverConnection.Config.ServerAddress.Address;

            return conReq;
        }
        /// <summary>
        /// Sends the opening connect packet. It differs from BuildNormalPkt in three ways: the
        /// crypt type is always AES-CBC, the packet type is outgoing, and the serial number is
        /// appended after the ciphertext in a 16-byte trailer.
        /// </summary>
        public void SendFirstPacket()
        {
            WELLEVIO_CONN_REQ_T conReq = BuildConnectCmd();
            byte[] cmdBody = ToBytes(conReq);

            // Buffer length is rounded to a multiple of 16, the AES block size, and always leaves
            // at least four bytes after header and body; for header plus body of 45 bytes, (45 +
            // 3) / 16 * 16 + 16 gives 64.
            byte[] packet = new byte[(SessionHeader.HeaderSize + cmdBody.Length + 3) / 16 * 16 + 16];
            int ofs = 0;
            SessionHeader esiHdr = new SessionHeader();
            esiHdr.SequenceNumber = conReq.m_header.m_sequence;
            esiHdr.WellevioVersion = 0x10;
            esiHdr.CommunicationPath = m_serverConnection.Config.UseSkyTunnel ? WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_SKYTUNNEL : WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP;
            esiHdr.SubPacketCount = 0x01;
            esiHdr.WriteTo(packet, ref ofs);
            Array.Copy(cmdBody, 0, packet, ofs, cmdBody.Length);
            ofs += cmdBody.Length;
            // Add final end byte 
            packet[ofs] = 0x80;
            // The padding count includes the 0x80 end byte and the zero bytes after it; in the
            // 45-byte example it is 64 - 45 = 19.
            int paddingSize = packet.Length - ofs;
            byte[] encryptedPkt;
            m_serverConnection.Config.GetCryptoContext(WELLEVIO_CRYPT_TYPES_T.Crypt_AES_CBC).TryEncrypt(packet, out encryptedPkt);

            PanelSerialNumber panelSerialNumber = new PanelSerialNumber(m_serverConnection.Config.SerialNumber);
            // The trailer is a fixed 16 bytes; serial bytes are copied into its start and any
            // unused bytes stay zero.
            byte[] arrayWithSerial = new byte[encryptedPkt.Length + 16];
            Array.Copy(encryptedPkt, arrayWithSerial, encryptedPkt.Length);
            Array.Copy(panelSerialNumber.SerialNumberBytes, 0, arrayWithSerial, encryptedPkt.Length, panelSerialNumber.SerialNumberBytes.Length);
            encryptedPkt = arrayWithSerial;

            PacketHeader tcpPktHdr = new PacketHeader();
            tcpPktHdr.CryptType = WELLEVIO_CRYPT_TYPES_T.Crypt_AES_CBC;
            tcpPktHdr.PacketType = TCPIR_PKT_TYPE_T.PacketTypeOutPacket;
            tcpPktHdr.PacketSize = (UInt16)(PacketHeader.HeaderSize + encryptedPkt.Length);
            tcpPktHdr.PaddingByteCount = (ushort)paddingSize;
            tcpPktHdr.SoftwareModel = INTEGRITI_SOFTWARE_MODEL_T.IController;
            SkytunnelEnvelope pkt = new SkytunnelEnvelope(tcpPktHdr, encryptedPkt);
            m_packetToSend.Enqueue(pkt);
        }

        object m_ptsLock = new object();

        /// <summary>
        /// Called to free the upload slot so a later read command can start a new PacketUploadJob.
        /// </summary>
        public void ClearPTSObject()
        {
            lock (m_ptsLock)
            {
                m_panelToServer = null;
            }
        }
        
        /// <summary>
        /// Handles a read-channel command by its type: it records the database version, starts an
        /// upload job, sends the directory, or replies with a read-stream start, and each
        /// upload-starting case does nothing if a job is already running.
        /// </summary>
        private void ProcessReadCmd(PacketToProcess ptp)
        {
            ReadCommand rdCmd = (ReadCommand)ptp.m_cmd;

            switch (rdCmd.m_rc_type)
            {
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_FULL:
                    m_serverConnection.Config.Dbversion = rdCmd.m_file_dbversion ;
                    // An all-ones database version is answered with a read-stream reply instead of
                    // an upload.
                    if (rdCmd.m_file_dbversion == 0xFFFFFFFF)
                    {
                        ProcessStartReadStream(ptp);
                    }
                    else
                    {
                        lock (m_ptsLock)
                        {
                            if (m_panelToServer == null)
                            {
                                m_panelToServer = new PacketUploadJob(ptp, m_serverConnection.Config);
                                m_panelToServer.StartProcessing(this, false);
                            }
                        }
                    }
                    break;
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_INITIAL_SYNCH:
                    SendDirectoryPacket(rdCmd, ptp.Header);
                    break;
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_DOWNLOAD:
                    // A download only starts a partial upload when the command asks for pellets to
                    // be processed; it also clears AllowFileDownload, which changes how a later
                    // CTPACK read is handled.
                    if (rdCmd.m_process_pellets)
                    {
                        m_serverConnection.Config.AllowFileDownload = false;
                        lock (m_ptsLock)
                        {
                            if (m_panelToServer == null)
                            {
                                m_panelToServer = new PacketUploadJob(ptp, m_serverConnection.Config);
                                m_panelToServer.DoFullUpload = false;
                                m_panelToServer.StartProcessing(this, m_serverConnection.Config.DoNotSync);
                            }
                        }
                    }
                    break;
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_BOOTLOG:
                    if (rdCmd.m_file_dbversion != 0xFFFFFFFF)
                    {
                        m_serverConnection.Config.Dbversion = rdCmd.m_file_dbversion;
                        break;
                    }
                    
                    break;
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_CTPACK:
                    // With file download disallowed, a CTPACK read starts a partial upload;
                    // otherwise it gets a read-stream reply. In both cases a review-start
                    // directory push follows, and m_bStartReview makes the next loop push pass
                    // true again.
                    if (!m_serverConnection.Config.AllowFileDownload)
                    {
                        lock (m_ptsLock)
                        {
                            if (m_panelToServer == null)
                            {
                                m_panelToServer = new PacketUploadJob(ptp, m_serverConnection.Config);
                                m_panelToServer.DoFullUpload = false;
                                m_panelToServer.StartProcessing(this, m_serverConnection.Config.DoNotSync);
                            }
                        }
                    }
                    else
                    {
                        ProcessStartReadStream(ptp);
                    }
                    m_serverConnection.Config.Directory_NewData(this, true);
                    m_bStartReview = true;
                    break;
                case WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_TYPE_DELETE_DB_VERSION:
                    ProcessDeleteDBVersion(ptp);
                    break;
            }
        }
        /// <summary>
        /// Action commands of the four listed types go to the zone handler, but every action
        /// command gets a COMPLETE status whether handled or not; misc control commands always get
        /// an error result, and any other command type gets no reply.
        /// </summary>
        void ProcessAction(PacketToProcess pktp)
        {
            if(pktp.m_cmd is ActionCommand)
            {
                ActionCommand action = (ActionCommand)pktp.m_cmd;
                switch (action.ActionType)
                {
                    case ACTION_TYPE_T.ACTION_ACKNOWLEDGE:
                    case ACTION_TYPE_T.ACTION_ARM:
                    case ACTION_TYPE_T.ACTION_DISARM:
                    case ACTION_TYPE_T.ACTION_FORCE_ARM:
                        m_serverConnection.Config.Handle_ZoneAction(this,action);
                        break;                   
                    default:
                        break;
                }
                sendActionStatus(pktp);
                return;
            }
            if(pktp.m_cmd is MiscControlCommand)
            {
                WELLEVIO_MISC_RESULT result = WELLEVIO_MISC_RESULT.WELLEVIO_MISC_ERROR_PROCESSING_CMD;
                var misc = ((MiscControlCommand)pktp.m_cmd).type;
                ReplyMiscCmd(pktp, result, misc);
                return;
            }

        }
        /// <summary>
        /// The reply goes out on the request's channel and takes that channel's next sequence for
        /// both the sub-header and the session header.
        /// </summary>
        void ReplyMiscCmd(PacketToProcess pktp, WELLEVIO_MISC_RESULT result, WELLEVIO_MISC_CONTROL_TYPE miscType)
        {
            WELLEVIO_MISC_CONTROL_CMD_T Astatus = new WELLEVIO_MISC_CONTROL_CMD_T();
            Astatus.m_header.m_size = (ushort)ToBytes(Astatus).Length;
            Astatus.m_header.m_icf.Req_get = false;
            Astatus.m_header.m_icf.Req_put = false;
            Astatus.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_MISC_CONTROL;
            Astatus.m_header.m_channel = pktp.Payload.Header.Header.m_channel;
            Astatus.m_header.m_sequence = channel_sequences_put[(int)(pktp.Payload.Header.Header.m_channel)]++;
            Astatus.m_result = result;
            Astatus.m_current_osdp_addr = 0;
            Astatus.m_current_osdp_addr = 0;
            Astatus.m_type = miscType;

            byte[] cmdBody = ToBytes(Astatus);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, Astatus.m_header.m_sequence, pktp.Header);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Echoes the received heartbeat back unchanged, its sub-header rebuilt field by field plus
        /// the original payload; the session sequence comes from the ALARMS counter whatever
        /// channel the heartbeat used, and the result goes on the priority queue.
        /// </summary>
        void ReplyHeartbeat(PacketToProcess pktToProcess)
        {
            byte[] body = pktToProcess.Payload.Payload;
            byte[] hdr = ToBytes(new WELLEVIO_SUBPKT_HDR_T()
            {
                m_channel = pktToProcess.Payload.Header.Header.m_channel,
                m_command = pktToProcess.Payload.Header.Header.m_command,
                m_icf = pktToProcess.Payload.Header.Header.m_icf,
                m_sequence = pktToProcess.Payload.Header.Header.m_sequence,
                m_size = pktToProcess.Payload.Header.Header.m_size
            });
            byte[] cmdbody = new byte[hdr.Length + body.Length];
            Array.Copy(hdr, 0, cmdbody, 0, hdr.Length);
            Array.Copy(body, 0, cmdbody, hdr.Length, body.Length);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdbody, 1,channel_sequences_put[(int)WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_ALARMS]++, pktToProcess.Header);
            m_packetFirstToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Frames a command body as a session packet with the same 16-byte sizing and 0x80 end byte
        /// as SendFirstPacket, encrypts it with the context for the incoming header's crypt type,
        /// and marks it as an incoming packet with that header's software model.
        /// </summary>
        SkytunnelEnvelope BuildNormalPkt(byte[] cmdBody, int numSubPackets, UInt32 nSequence, PacketHeader uhdr)
        {
            byte[] packet = new byte[(SessionHeader.HeaderSize + cmdBody.Length + 3) / 16 * 16 + 16];
            int ofs = 0;
            SessionHeader esiHdr = new SessionHeader();
            esiHdr.SequenceNumber = nSequence;
            esiHdr.WellevioVersion = 0x10;
            esiHdr.CommunicationPath = m_serverConnection.Config.UseSkyTunnel ? WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_SKYTUNNEL : WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP;
            esiHdr.SubPacketCount = (byte)numSubPackets;
            esiHdr.WriteTo(packet, ref ofs);
            Array.Copy(cmdBody, 0, packet, ofs, cmdBody.Length);
            ofs += cmdBody.Length;
            // Add final end byte 
            packet[ofs] = 0x80;

            int paddingSize = packet.Length - ofs;
            byte[] encryptedPkt;
            m_serverConnection.Config.GetCryptoContext(uhdr.CryptType).TryEncrypt(packet, out encryptedPkt);
            PacketHeader tcpPktHdr = new PacketHeader();
            tcpPktHdr.CryptType = uhdr.CryptType;
            tcpPktHdr.PacketType = TCPIR_PKT_TYPE_T.PacketTypeInPacket;
            tcpPktHdr.PacketSize = (UInt16)(PacketHeader.HeaderSize + encryptedPkt.Length);
            tcpPktHdr.PaddingByteCount = (ushort)paddingSize;
            tcpPktHdr.SoftwareModel = uhdr.SoftwareModel;

            return new SkytunnelEnvelope(tcpPktHdr, encryptedPkt);
        }
        /// <summary>
        /// Confirms an action as complete, quoting the action's own sequence so it can be matched
        /// to the request.
        /// </summary>
        void sendActionStatus(PacketToProcess pktToProcess)
        {
            WELLEVIO_ASTATUS_CMD_T Astatus = new WELLEVIO_ASTATUS_CMD_T();
            Astatus.m_header.m_size = (ushort)ToBytes(Astatus).Length;
            Astatus.m_header.m_icf.Req_get = false;
            Astatus.m_header.m_icf.Req_put = false;
            Astatus.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ASTATUS;
            Astatus.m_header.m_channel = pktToProcess.Payload.Header.Header.m_channel;
            Astatus.m_header.m_sequence = channel_sequences_put[(int)(pktToProcess.Payload.Header.Header.m_channel)]++;
            Astatus.m_status = ACTION_PRESULT_T.ACTION_PSTATUS_COMPLETE;
            Astatus.m_action_seq = pktToProcess.m_cmd.Sequence;

            byte[] cmdBody = ToBytes(Astatus);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, Astatus.m_header.m_sequence, pktToProcess.Header);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Sends a stream status reply that echoes the received sub-header. With a counter at 9,
        /// the header gets 9, the place rx/tx fields read 10, and the process sequence is 10 unless
        /// a non-zero lastProcessed is passed in to report instead.
        /// </summary>
        void SendStatusPkt(PacketToProcess pktToProcess, ushort lastProcessed = 0)
        {
            WELLEVIO_CSTATUS_CMD_T reply = new WELLEVIO_CSTATUS_CMD_T();
            reply.m_header.m_size = (ushort)ToBytes(reply).Length;
            reply.m_header.m_icf.Req_get = false;
            reply.m_header.m_icf.Req_put = false;
            reply.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_CSTATUS;
            reply.m_header.m_channel = pktToProcess.Payload.Header.Header.m_channel;
            reply.m_header.m_sequence = channel_sequences_put[(int)(pktToProcess.Payload.Header.Header.m_channel)]++;
            reply.m_status = 0;
            reply.m_size = 16000;
            reply.m_remaining = 16000;
            reply.m_place_rxseq = channel_sequences_put[(int)pktToProcess.Payload.Header.Header.m_channel];
            reply.m_place_txseq = channel_sequences_put[(int)pktToProcess.Payload.Header.Header.m_channel];
            reply.m_process_seq = (lastProcessed == 0) ? channel_sequences_put[(int)pktToProcess.Payload.Header.Header.m_channel] : lastProcessed;
            reply.m_error = WELLEVIO_SUB_ERRORS_T.WELLEVIO_SUB_ERRORS_OK;
            reply.m_rx_hdr.m_channel = pktToProcess.Payload.Header.Header.m_channel;
            reply.m_rx_hdr.m_command = pktToProcess.Payload.Header.Header.m_command;
            reply.m_rx_hdr.m_icf = pktToProcess.Payload.Header.Header.m_icf;
            reply.m_rx_hdr.m_sequence = pktToProcess.Payload.Header.Header.m_sequence;
            reply.m_rx_hdr.m_size = pktToProcess.Payload.Header.Header.m_size;
            

            byte[] cmdBody = ToBytes(reply);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, reply.m_header.m_sequence, pktToProcess.Header);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Every directory batch goes on the ALARMS channel with its own sequence number; size is
        /// passed in because the caller measures it once for all batches.
        /// </summary>
        void BuildAndSendDirCmd(WELLEVIO_DIRECTORY_CMD_T dirPkt, UInt16 size, PacketHeader uhdr)
        {
            dirPkt.m_header.m_size = size;
            dirPkt.m_header.m_sequence = channel_sequences_put[(int)(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_ALARMS)]++;
            dirPkt.m_header.m_icf.Req_get = false;
            dirPkt.m_header.m_icf.Req_put = false;
            dirPkt.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_ALARMS;
            dirPkt.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DIRECTORY;
            byte[] cmdBody = ToBytes(dirPkt);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, dirPkt.m_header.m_sequence, uhdr);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Walks every STRUCT_TYPE_T value and adds a directory entry for each non-empty
        /// descriptor. A batch is sent once it holds 83 entries, which is when i exceeds 82, so 100
        /// non-empty descriptors go out as batches of 83 and 17, and nothing is sent if all are
        /// empty.
        /// </summary>
        void SendDirectoryPacket(ReadCommand pktC, PacketHeader uhdr)
        {
            WELLEVIO_DIRECTORY_CMD_T dirPkt = new WELLEVIO_DIRECTORY_CMD_T();
            int i = 0;
            // Measured on an empty command, so every batch reports the full struct size whatever
            // number of entries it holds.
            UInt16 sizeone = (UInt16)ToBytes(dirPkt).Length;
            foreach (STRUCT_TYPE_T channel in Enum.GetValues(typeof(STRUCT_TYPE_T)))
            {
                var time = m_serverConnection.Config.Directory.GetDescriptor(channel);
                if (time != null && (time.Length != 0))
                {
                    WELLEVIO_DIRECTORY_T dirRecord = dirPkt.m_directory[i];
                    dirRecord.m_dirty = 0;
                    dirRecord.m_file = time.FileType;
                    dirRecord.m_length = time.Length;
                    dirRecord.m_nrecords = time.RecordCount;
                    dirRecord.m_type = time.EntryType;
                    dirRecord.m_version = time.Version;
                    dirPkt.m_directory[i] = dirRecord;
                    i++;
                }
                if (i > 82)
                {
                    BuildAndSendDirCmd(dirPkt, sizeone, uhdr);
                    dirPkt = new WELLEVIO_DIRECTORY_CMD_T();
                    i = 0;
                }
            }
            if (i != 0)
            {
                BuildAndSendDirCmd(dirPkt, sizeone, uhdr);
            }
        }

        void ProcessDeleteDBVersion(PacketToProcess pktToProcess)
        {
        }
        /// <summary>
        /// Replies on the request's channel, echoing its command, with the current Config database
        /// version; the method is also called from outside this class.
        /// </summary>
        public void ProcessStartReadStream(PacketToProcess pktToProcess)
        {
            ReadCommand pktC = (ReadCommand)pktToProcess.m_cmd;
            WELLEVIO_RCHANNEL_T reply = new WELLEVIO_RCHANNEL_T();
            reply.m_db_version = m_serverConnection.Config.Dbversion;
            reply.m_type = (WELLEVIO_RCHANNEL_TYPE_T)2;
            reply.m_dirty_file = STRUCT_TYPE_T.STRUCT_T_NONE;
            reply.m_low_version = 0;
            reply.m_flags_to_clear.Lost_deletes = false;
            reply.m_flags_to_clear.Panel_defaulted = false;
            reply.m_flags_to_clear.Panel_reset = false;
            reply.m_header.m_channel = pktToProcess.Payload.Header.Header.m_channel;
            reply.m_header.m_command = pktToProcess.Payload.Header.Header.m_command;
            reply.m_header.m_size = (ushort)ToBytes(reply).Length;
            reply.m_header.m_sequence = channel_sequences_put[(int)(pktToProcess.Payload.Header.Header.m_channel)]++;
            byte[] cmdBody = ToBytes(reply);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, reply.m_header.m_sequence, pktToProcess.Header);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Handles a write in two passes through the packet queue. On the first pass a non-zero
        /// sequence is stored in m_lastProcessed, the packet is requeued, the records are marked
        /// dirty, Dbversion grows by the record count and a write status is sent. When the requeued
        /// packet comes back it only produces a stream status and returns.
        /// </summary>
        private void ProcessWriteRLEPkt(PacketToProcess ptp)
        {
            if (ptp.Payload.Header.Header.m_icf.Req_get)
            {
               
                // Second pass with a get request: the reported processed sequence is the later of
                // last and this packet's sequence; for example, with last at 7 and this packet's
                // sequence 5, it reports 7, and last is then cleared.
                if (ptp.m_lastProcessed != 0)
                {
                    
                    if (last > ptp.m_lastProcessed)
                    {
                        SendStatusPkt(ptp, last);
                    }
                    else
                    {
                        SendStatusPkt(ptp, ptp.m_lastProcessed);
                    }
                    last = 0;
                    return;
                }
                if (ptp.m_cmd.Sequence != 0)
                {
                    ptp.m_lastProcessed = ptp.m_cmd.Sequence;
                    m_currentPackets.Enqueue(ptp);
                }
            }
            else
            {
                // Second pass without a get request: a status is sent only if no other write was
                // handled in between, meaning last still equals this packet's sequence.
                if (ptp.m_lastProcessed != 0)
                {
                    if (last == ptp.m_lastProcessed)
                    {
                        SendStatusPkt(ptp, ptp.m_lastProcessed);
                        last = 0;
                    }
                    return;
                }
                // A write with sequence zero is never requeued, so it gets its write status but no
                // stream status later.
                if (ptp.m_cmd.Sequence != 0)
                {
                    ptp.m_lastProcessed = ptp.m_cmd.Sequence;
                    m_currentPackets.Enqueue(ptp);
                }
            }
            last = ptp.m_cmd.Sequence; 
            EntityRecordCommand pktC = (EntityRecordCommand)ptp.m_cmd;
            pktC.Records.ForEach((ent) =>
            {
                m_serverConnection.Config.MarkRecordDirty(new SortedEntityRecord(ent));                
            });

            var EntityUpdateCount = pktC.Records.Count;
            
            // The database version advances by one per written record; for example, three records
            // take it from 40 to 43, and the write status then reports the new value.
            m_serverConnection.Config.Dbversion += ((uint)EntityUpdateCount);

            SendWriteStatus( ptp.Header, ptp.Payload.Header.Header.m_channel, ptp.m_cmd.Sequence, ptp.Payload.Header.Header.m_icf);
        }
        /// <summary>
        /// Mirrors ProcessWriteRLEPkt for deletes, using lastDel, except that a second pass with a
        /// get request always sends a status with this packet's own sequence.
        /// </summary>
        void ProcessDeleteRLEPkt(PacketToProcess ptp)
        {
            if (ptp.Payload.Header.Header.m_icf.Req_get)
            {             
                if (ptp.m_lastProcessed != 0)
                {                    
                    SendStatusPkt(ptp, ptp.m_lastProcessed);
                    return;
                }

                if (ptp.m_cmd.Sequence != 0)
                {
                    ptp.m_lastProcessed = ptp.m_cmd.Sequence;
                    m_currentPackets.Enqueue(ptp);
                }
            }
            else
            {
                if (ptp.m_lastProcessed != 0)
                {
                    if (lastDel == ptp.m_lastProcessed)
                    {
                        SendStatusPkt(ptp, ptp.m_lastProcessed);
                        lastDel = 0;
                    }
                    return;
                }
                if (ptp.m_cmd.Sequence != 0)
                {
                    ptp.m_lastProcessed = ptp.m_cmd.Sequence;
                    m_currentPackets.Enqueue(ptp);
                }
            }
            lastDel = ptp.m_cmd.Sequence; 
            DeleteEntitiesCommand pktC = (DeleteEntitiesCommand)ptp.m_cmd;
            // Deleting a system entity with the default module type advances the database version
            // by 2; any other delete, including an empty entity list, advances it by 1.
            if (pktC.Entities.Count > 0 && pktC.Entities[0].EntityType == ENTITY_ENUM_T.ENTITY_SYSTEM &&
                pktC.Entities[0].ModuleType == default(MOD_TYPES_T))
            {
                m_serverConnection.Config.Dbversion += 2;
            }
            else
            {
                m_serverConnection.Config.Dbversion += 1;
            }
            SendWriteStatus( ptp.Header, ptp.Payload.Header.Header.m_channel, ptp.m_cmd.Sequence, ptp.Payload.Header.Header.m_icf);
        }

        /// <summary>
        /// Acknowledges a write or delete by its command sequence and reports the already-updated
        /// Dbversion as both last-good and flash versions. The sub-header and session header each
        /// take a counter value, so a counter at 4 gives 4 and 5 and is left at 6.
        /// </summary>
        void SendWriteStatus( PacketHeader h, WELLEVIO_CHANNEL_TYPES_T c, UInt32 nSeq, IC_FLAGS_T f)
        {
            WELLEVIO_WCHANNEL_T Wchan = new WELLEVIO_WCHANNEL_T();
            Wchan.m_error = GEN_RET_T.RET_OK;
            Wchan.m_collision_data = GL_CLASH_T.GL_CLASH_NONE;
            Wchan.m_ack_sequence = nSeq;
            Wchan.m_error_item_index = 255;
            Wchan.m_fail_sequence = 0xFFFFFFFF;
            Wchan.m_last_ok_db_version = m_serverConnection.Config.Dbversion;
            Wchan.m_item_number = 0;
            Wchan.m_flash_db_version = m_serverConnection.Config.Dbversion;
            Wchan.m_header.m_channel = c;
            Wchan.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_WRITE_STATUS;
            Wchan.m_header.m_icf = f;
            Wchan.m_header.m_sequence = channel_sequences_put[(int)(c)]++;
            Wchan.m_header.m_size = (ushort)ToBytes(Wchan).Length;
            byte[] cmdBody = ToBytes(Wchan);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, channel_sequences_put[(int)(c)]++, h);
            m_packetToSend.Enqueue(pkt);
        }

        /// <summary>
        /// Answers an information request with fixed values, the configured serial number as ASCII
        /// bytes, and all 16 schema entries marked uninitialised, on the request's channel.
        /// </summary>
        void ReplyInfoCommand(InfoRequestCommand pktC, PacketHeader uhdr)
        {
            WELLEVIO_PANEL_INFO_T reply = new WELLEVIO_PANEL_INFO_T();
            reply.m_flags.Pro_been_connected = true;
            reply.hware_string = "1.1.1.0";
            reply.m_version = 201234;
            reply.m_build = 100;
            reply.m_ffs_version = 0x108;
            reply.m_nmodules = 6;
            reply.m_dongle_sn = 9;
            reply.Update_m_serial_num(Encoding.ASCII.GetBytes(m_serverConnection.Config.SerialNumber));
            reply.m_language = 0;
            reply.m_disty = 0;
            reply.m_license = 0;
            reply.m_ct_number = 1;
            reply.m_wellevio_session = 1;
            PacketCodec.WriteTimestampStruct(new DateTimeOffset(new DateTime(2000, 1, 01), new TimeSpan(1, 0, 0)), ref reply.m_start_tstamp);
            PacketCodec.WriteTimestampStruct(new DateTimeOffset(new DateTime(2000, 1, 01), new TimeSpan(1, 0, 0)), ref reply.m_tstamp);
            uint[] rxsize = new uint[6] { 16000, 16000, 16000,
                16000, 16000, 16000 };
            reply.Update_m_Rx_size(rxsize);
            for (int i = 0; i < 16; i++)
            {
                reply.m_schema[i] = GLOBAL_STATES_T.GLW_UNINIT;
            }
            reply.m_header.m_sequence = channel_sequences_put[(int)(((ProtocolMessage)pktC).Channel)]++;
            reply.m_header.m_size = (ushort)ToBytes(reply).Length;
            reply.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REQ_INFO;
            reply.m_header.m_icf.Req_get = false;
            reply.m_header.m_icf.Req_put = false;
            reply.m_header.m_channel = ((ProtocolMessage)pktC).Channel;
            byte[] cmdBody = ToBytes(reply);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, reply.m_header.m_sequence, uhdr);
            m_packetToSend.Enqueue(pkt);
        }
        /// <summary>
        /// Only a status command in CONTINUE mode has an effect, requesting directory handling from
        /// Config; every other mode is ignored without a reply.
        /// </summary>
        void ProcessStatusPkt(PacketToProcess ptp)
        {
            if (ptp.Payload.Header.Header.m_command == WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_STATUS)
            {
                switch (((ControlStatusMessage)ptp.m_cmd).Mode)
                {
                    case WELLEVIO_STATUS_MODE_T.WELLEVIO_STATUS_CONTINUE:
                        break;
                    default:
                        return;
                }
                m_serverConnection.Config.Directory_Request(this);
            }
        }
        /// <summary>
        /// REVIEW commands carry WELLEVIO_REVIEW_CONTROL_T and REVIEW_STATUS commands carry
        /// WELLEVIO_REVIEW_CONTROL2_T. In both, function value zero disconnects and MODE_SEQUENCE
        /// sets the next print sequence and sends the sync state with the text-mode flag.
        /// </summary>
        void ProcessReviewPkt(PacketToProcess ptp)
        {
            if (ptp.Payload.Header.Header.m_command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW)
            {
                var rw2 = (PayloadMessage<WELLEVIO_REVIEW_CONTROL_T>)ptp.m_cmd;
                switch (rw2.Payload.m_function)
                {
                    case (WELLEVIO_REVIEW_FUNCTION_T)0:
                        m_serverConnection.Config.Disconnect();
                        break;
                    case WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_MODE_SEQUENCE:
                        m_serverConnection.Config.next_print_sequence = rw2.Payload.m_sequence;
                        bool v = rw2.Payload.m_irc.Text_mode;
                        m_serverConnection.Config.SendSyncState(this, v);
                        break;
                    default:
                        break;
                }
               
                return;
            }
            // review
            var rw = (PayloadMessage<WELLEVIO_REVIEW_CONTROL2_T>)ptp.m_cmd;
            switch (rw.Payload.m_function)
            {
                case (WELLEVIO_REVIEW_FUNCTION_T)0:
                    m_serverConnection.Config.Disconnect();
                    break;
                case WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_MODE_SEQUENCE:
                    // Unlike the REVIEW form, a zero sequence here keeps the existing next print
                    // sequence.
                    if (rw.Payload.m_sequence != 0)
                    {
                        m_serverConnection.Config.next_print_sequence = rw.Payload.m_sequence;
                    }
                    bool x = rw.Payload.m_irc.Text_mode;
                    m_serverConnection.Config.SendSyncState(this, x);
                    break;
                default:
                    break;
            }
           
        }

        public void SendReview2(WELLEVIO_REVIEW2_CMD_T r)
        {
            byte[] cmdBody = ToBytes(r);
            SendArray(r.m_header.m_sequence, cmdBody);
        }
        public void SendReview(WELLEVIO_REVIEW_CMD_T r)
        {
            byte[] cmdBody = ToBytes(r);
            SendArray(r.m_header.m_sequence, cmdBody);
        }
        /// <summary>
        /// With no incoming header to copy, the packet is always AES-CBC and IController, the same
        /// defaults used by SendArray.
        /// </summary>
        public void SendReviewStatus(WELLEVIO_REVIEW_STAT_CMD_T r)
        {
            PacketHeader uhdr = new PacketHeader();
            uhdr.CryptType = WELLEVIO_CRYPT_TYPES_T.Crypt_AES_CBC;
            uhdr.SoftwareModel = INTEGRITI_SOFTWARE_MODEL_T.IController;
            byte[] cmdBody = ToBytes(r);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, r.m_header.m_sequence, uhdr);
            m_packetToSend.Enqueue(pkt);
        }
        

        /// <summary>
        /// Throws unless the frame carries the last sequence handed out on its channel, which is
        /// the counter minus one, so a counter of 5 expects 4; the connect request that follows
        /// then takes the next STATUS sequence.
        /// </summary>
        public void SendInfoPacket(Frame pktC, PacketHeader uhdr)
        {
            int checkNounce = channel_sequences_put[(int)(pktC.Header.Header.m_channel)] - 1;
            if (pktC.Header.Header.m_sequence != checkNounce)
            {
                throw new Exception(string.Format("Incorrect nounce: expected {0} got {1}.", 
                                                    checkNounce, pktC.Header.Header.m_sequence));
            }
            WELLEVIO_CONN_REQ_T conReq = BuildConnectCmd();
            // While file download is allowed, the connect request reports the panel as defaulted.
            if (m_serverConnection.Config.AllowFileDownload)
            {
                conReq.m_flags.Panel_defaulted = true;
            }
            byte[] cmdBody = ToBytes(conReq);
            SkytunnelEnvelope pkt = BuildNormalPkt(cmdBody, 1, conReq.m_header.m_sequence, uhdr);
            m_packetToSend.Enqueue(pkt);
        }

        public void SendStatus(WELLEVIO_STREAM_STATUS_T s)
        {
            byte[] cmdBody = ToBytes(s);
            SendArray(s.m_common.m_header.m_sequence, cmdBody);
        }

        public void SendBigStatus(WELLEVIO_STREAM_BIG_STATUS_T s)
        {
            byte[] cmdBody = ToBytes(s);
            SendArray(s.m_common.m_header.m_sequence, cmdBody);
        }

        /// <summary>
        /// The struct is serialized in full and cut to the size in its sub-header; a size larger
        /// than the serialized length makes Array.Copy throw.
        /// </summary>
        public void SendSubPkt(WELLEVIO_SUBPKT_T subPkt)
        {
            byte[] hdr = ToBytes(subPkt);
            byte[] hdrBody = new byte[subPkt.m_sub_hdr.m_size];
            Array.Copy(hdr, hdrBody, subPkt.m_sub_hdr.m_size);
            hdr = hdrBody;
            SendArray(subPkt.m_sub_hdr.m_sequence, hdr);
        }
        internal void SendRChannelPkt(WELLEVIO_RCHANNEL_T pkt)
        {
            byte[] cmdBody = ToBytes(pkt);
            SendArray(pkt.m_header.m_sequence, cmdBody);
        }
        /// <summary>
        /// Shared path for packets sent on this controller's own initiative, with fixed crypt type
        /// and software model and the given sequence in the session header.
        /// </summary>
        private void SendArray(UInt16 seq, byte[] body)
        {
            PacketHeader uhdr = new PacketHeader();
            uhdr.CryptType = WELLEVIO_CRYPT_TYPES_T.Crypt_AES_CBC;
            uhdr.SoftwareModel = INTEGRITI_SOFTWARE_MODEL_T.IController;
            SkytunnelEnvelope pkt = BuildNormalPkt(body, 1, seq, uhdr);
            m_packetToSend.Enqueue(pkt);
        }

        /// <summary>
        /// Called when a packet has gone out, so the sender loop stops waiting and takes the next
        /// queued packet.
        /// </summary>
        public void PacketSent()
        {
            mSentEvent.Set();
        }

        /// <summary>
        /// Sends at most one packet per iteration, always taking the priority queue first, then
        /// waits up to 300 ms or until PacketSent signals. Statistics are logged about every 10.1 s
        /// (101,000,000 ticks).
        /// </summary>
        private void SendThreadProc()
        {
            SkytunnelEnvelope pktToSend;
            SkytunnelEnvelope pktFirstToSend;

            while (m_bRunning)
            {
                if (m_lastSentLogged < DateTime.Now.Ticks)
                {
                    Log.Write(LogLevel.DEBUG, "Controller: {0}, Packets sent: {1}, Packets Queued: {2} ", m_serverConnection.Config.SerialNumber, m_packetsSent, m_packetFirstToSend.Count + m_packetToSend.Count);
                    m_packetsSent = 0;
                    m_lastSentLogged = DateTime.Now.Ticks + 101000000;
                }
                if (m_packetFirstToSend.TryDequeue(out pktFirstToSend))
                {
                    m_serverConnection.SendPacket(pktFirstToSend, true);
                    m_packetsSent++;
                }
                else
                {
                    if (m_packetToSend.TryDequeue(out pktToSend))
                    {
                        m_serverConnection.SendPacket(pktToSend, true);                       

                        m_packetsSent++;
                        // As in the receive loop, a 1 ms sleep after every tenth normal packet
                        // stops a large backlog from monopolising the CPU.
                        if ((m_packetsSent % 10) == 0)
                        {
                            Thread.Sleep(1);
                        }
                    }
                }
                mSentEvent.WaitOne(300);
                mSentEvent.Reset();
            }

            // After stopping, anything still queued is discarded, not sent.
            do { } while (m_packetFirstToSend.TryDequeue(out pktFirstToSend));
            do { } while (m_packetToSend.TryDequeue(out pktToSend));
        }
        /// <summary>
        /// Runs DoNextPacket until stopped, then discards any unprocessed heartbeats and packets.
        /// </summary>
        private void ProcessPktThread()
        {
            while (m_bRunning)
            {
                DoNextPacket();
            }
            // empty the list.
            PacketToProcess pkt1;
            do { } while (m_currentHeartBeats.TryDequeue(out pkt1));
            PacketToProcess pkt;
            do { } while (m_currentPackets.TryDequeue(out pkt));
        }
        /// <summary>
        /// Processes writes from m_WritePackets while running; Thread.Yield returns false when no
        /// other thread was ready to run, and the loop then sleeps 100 ms.
        /// </summary>
        private void ProcessWritePktThread()
        {
            while (m_bRunning)
            {
                PacketToProcess pkt;
                if (m_WritePackets.TryDequeue(out pkt))
                {
                    ProcessWriteRLEPkt(pkt);
                }
                if (!Thread.Yield())
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Disposal stops both loops and disconnects through StopProcessing; it does not wait for
        /// the threads to finish.
        /// </summary>
        public void Dispose()
        {
            StopProcessing();
        }
    }
}
