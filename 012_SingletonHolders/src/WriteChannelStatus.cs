/*
 * Holds the status record returned for a write channel: error code, acknowledged and failed
 * sequence numbers, failing item index and database versions. Received frames are decoded in Parse
 * and checked only by the base Validate, and ToPayload turns ChannelData back into payload bytes.
 * Each property reads or writes a field of the public ChannelData struct directly. Description
 * reports either the success fields or the failure fields, depending on the error code.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Text;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class WriteChannelStatus : ProtocolMessage
    {
        /// <summary>
        /// Public, so callers may set fields directly; the properties below are thin views over
        /// this same storage.
        /// </summary>
        public WELLEVIO_WCHANNEL_T ChannelData;
        public WriteChannelStatus(WELLEVIO_CHANNEL_TYPES_T c)
            : base(c)
        {
        }
        internal WriteChannelStatus(Frame c)
            : base(c)
        {
            Parse(c);
        }
        public GEN_RET_T Error
        {
            get { return ChannelData.m_error; }
            set { ChannelData.m_error = value; }
        }
        public uint FlashDbVersion
        {
            get { return ChannelData.m_flash_db_version; }
            set { ChannelData.m_flash_db_version = value; }
        }
        public uint FailSequence
        {
            get { return ChannelData.m_fail_sequence; }
            set { ChannelData.m_fail_sequence = value; }
        }
        public byte ErrorItemIndex
        {
            get { return ChannelData.m_error_item_index; }
            set { ChannelData.m_error_item_index = value; }
        }
        public uint AckSequence
        {
            get { return ChannelData.m_ack_sequence; }
            set { ChannelData.m_ack_sequence = value; }
        }
        public uint LastOkDbVersion
        {
            get { return ChannelData.m_last_ok_db_version; }
            set { ChannelData.m_last_ok_db_version = value; }
        }
        /// <summary>
        /// Fixed for the class: every instance reports the watchdog response command whatever its
        /// channel.
        /// </summary>
        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.WDOG_RESPONSE;
            }
        }
        /// <summary>
        /// The struct layout starts with the sub-packet header, so the header is written back in
        /// front of the payload before decoding; without it every field would be read
        /// SubPacket.HeaderSize bytes early.
        /// </summary>
        private bool Parse(Frame c)
        {
            byte[] array;
            // Buffer length is header plus payload, e.g. a 16-byte payload gives SubPacket.HeaderSize +
            // 16 bytes.
            array = new byte[SubPacket.HeaderSize + c.Payload.Length];
            int num;
            num = 0;
            // WriteTo advances num by the header length, so the payload copy begins right after
            // the header bytes.
            c.Header.WriteTo(array, ref num);
            Array.Copy(c.Payload, 0, array, num, c.Payload.Length);
            ChannelData = CommonCodebase.FromBytes<WELLEVIO_WCHANNEL_T>(array, 0);
            return Validate();
        }
        public override bool Validate()
        {
            return base.Validate();
        }
        /// <summary>
        /// Inverse of Parse: the struct is serialised whole, then the leading SubPacket.HeaderSize header
        /// bytes are dropped so only the payload remains.
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] array;
            byte[] array2;
            array = CommonCodebase.ToBytes<WELLEVIO_WCHANNEL_T>(ChannelData);
            array2 = new byte[array.Length - SubPacket.HeaderSize];
            Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
            return array2;
        }
        public override string Description
        {
            get
            {
                string text;
                text = base.Description;
                // Only RET_OK counts as success; any other code switches to the failure fields and
                // leaves out the ack sequence and last good version.
                if (ChannelData.m_error == GEN_RET_T.RET_OK)
                {
                    text = text + string.Format(StringTable.GetString(9331), ChannelData.m_ack_sequence);
                    text = text + string.Format(StringTable.GetString(9386), ChannelData.m_last_ok_db_version);
                }
                else
                {
                    // On failure the text gives the error, the sequence that failed and the index
                    // of the item that caused it.
                    text = text + string.Format(StringTable.GetString(9441), ChannelData.m_error, ChannelData.m_error);
                    text = text + string.Format(StringTable.GetString(9524), ChannelData.m_fail_sequence);
                    text = text + string.Format(StringTable.GetString(9567), ChannelData.m_error_item_index);
                }
                // The flash database version is appended in both cases.
                text = text + string.Format(StringTable.GetString(9604), ChannelData.m_flash_db_version);
                return text;
            }
        }
    }
}
