/*
 * Streams a controller's configuration to a packet processor. Subclasses supply one sender per
 * record kind, and Start runs them all in a fixed order, then reports the sync state and ends with
 * a version packet. SendBatchedEntries packs record entries into padded ADD_FDATA sub-packets on
 * the config channel, and SendVersionPacket sends an RCHANNEL delta packet carrying the host's
 * database version. Both bump the same config-channel sequence counter on the processor, so config
 * packets are numbered in send order. Start sets Processor, so it must run before either send
 * helper is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    public abstract class SyncBase
    {
        protected readonly ControllerBase Host;
        protected PacketProcessor Processor;
        /// <summary>
        /// Stored by Start for subclasses through DonotSync; nothing else in this class reads it.
        /// </summary>
        private bool donotsync = false;

        protected abstract void SendControllerModuleRecord();
        protected abstract void SendTerminalModuleRecords();
        protected abstract void SendCommsTaskRecords();
        protected abstract void SendHolidayRecords();
        protected abstract void SendScheduleRecords();

        protected abstract void SendTimePeriodRecords();
        protected abstract void SendUserRecords();
        protected abstract void SendInputRecords();
        protected abstract void SendAuxiliaryRecords();
        protected abstract void SendReaderModuleRecords();
        protected abstract void SendIntelligentReaderModuleRecords();
        protected abstract void SendExpanderModuleRecords();
        protected abstract void SendDoorRecords();
        protected abstract void SendAreaRecords();

        #region Constructor
        public SyncBase(ControllerBase host)
        {
            Host = host;
        }
        #endregion

        #region Properties

        protected bool DonotSync { get => donotsync; set => donotsync = value; }
        #endregion
        #region Generation Methods
        public void Start(PacketProcessor pktProcessor, bool donotsync)
        {
            Processor = pktProcessor;
            DonotSync = donotsync;
            SendAll();


            // Sync state goes out only after every record sender has returned, and the version
            // packet after it.
            Host.SendSyncState(pktProcessor, true);
            SendVersionPacket();
        }
        public void SendVersionPacket()
        {
            WELLEVIO_RCHANNEL_T pkt = new WELLEVIO_RCHANNEL_T
            {
                m_db_version = Host.Dbversion,
                m_low_version = 0,
                m_type = WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_DELTA,
            };
            pkt.m_header.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONFIG;
            pkt.m_header.m_command = WELLEVIO_COMMAND_T.WELLEVIO_PKT_CMD_RCHANNEL;
            // The counter is incremented first and the new value is used, so a counter at 4 stamps
            // this packet 5.
            pkt.m_header.m_sequence = ++Processor.channel_sequences_put[(int)WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONFIG];
            // Size is the byte length of the whole serialized packet, header included.
            pkt.m_header.m_size = (ushort)CommonCodebase.ToBytes(pkt).Length;

            Processor.SendRChannelPkt(pkt);
        }

        protected virtual void SendBatchedEntries(List<WELLEVIO_NORLE_FDATA_T> additionsList, int MAX_ADDITION_SIZE)
        {
            if (additionsList.Count != 0)
            {
                int index = 0;
                while (index < additionsList.Count)
                {
                    byte[] dataBytes = new byte[MAX_ADDITION_SIZE];
                    int dataSize = 0;
                    for (; index < additionsList.Count; index++)
                    {
                        var entry = additionsList[index];
                        // Entries are packed whole until the next one would take the payload past
                        // 1008 bytes; the rest start a new sub-packet on the next pass of the
                        // outer loop.
                        if (dataSize + entry.m_entry_size > 1008) break;
                        Array.Copy(CommonCodebase.ToBytes(entry), 0, dataBytes, dataSize, entry.m_entry_size);
                        dataSize += entry.m_entry_size;
                    }
                    // Rounds up to a multiple of 16 and always leaves at least one spare byte for
                    // the 0x80 marker: 20 data bytes give (23/16+1)*16 = 32, and 12 give
                    // (15/16+1)*16 = 16; bytes after the marker stay zero.
                    byte[] paddedData = new byte[((dataSize + 3) / 16 + 1) * 16];
                    Array.Copy(dataBytes, 0, paddedData, 0, dataSize);
                    paddedData[dataSize] = 0x80;
                    WELLEVIO_SUBPKT_T pkt = new WELLEVIO_SUBPKT_T();
                    pkt.m_sub_hdr.m_channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONFIG;
                    pkt.m_sub_hdr.m_command = WELLEVIO_COMMAND_T.WELLEVIO_PKT_CMD_ADD_FDATA;
                    pkt.Update_m_data(paddedData);
                    pkt.m_sub_hdr.m_sequence = ++Processor.channel_sequences_put[(int)WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONFIG];
                    // The declared size counts only the sub-header and the unpadded data, not the
                    // padding.
                    pkt.m_sub_hdr.m_size = (ushort)(System.Runtime.InteropServices.Marshal.SizeOf(typeof(WELLEVIO_SUBPKT_HDR_T)) + dataSize);

                    Processor.SendSubPkt(pkt);
                    System.Threading.Thread.Sleep(2);
                }
            }
        }
        private void SendAll()
        {
            // Records reach the processor in this order, starting with the controller module
            // record.
            SendControllerModuleRecord();
            SendAreaRecords();
            SendDoorRecords();
            SendReaderModuleRecords();
            SendTerminalModuleRecords();
            SendIntelligentReaderModuleRecords();
            SendExpanderModuleRecords();
            SendAuxiliaryRecords();
            SendInputRecords();
            SendUserRecords();
            SendTimePeriodRecords();
            SendScheduleRecords();
            SendHolidayRecords();
            SendCommsTaskRecords();
        }
        #endregion
    }
}
