/*
 * Holds one sub-packet header together with its payload bytes and keeps header.Size equal to
 * header length plus payload length. There are four ways to build one: empty, from a received
 * header and data, from a ProtocolMessage that writes itself into the frame, or from channel,
 * command, sequence and data. Built frames are padded so their size is a multiple of 4. IsValid
 * checks that invariant along with channel and command. The flag properties, length views and
 * ToString all read the same header instance that callers get through Header.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.Text;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class Frame
    {
        /// <summary>
        /// This is only stored and returned; nothing in this class sets it from the header or
        /// payload.
        /// </summary>
        private DateTimeOffset timeReceived;
        protected SubPacket header;
        internal byte[] payload;
        public Frame()
        {
            header = new SubPacket();
            payload = null;
        }
        /// <summary>
        /// The given header is kept as is when data is present, so Size is neither recomputed nor
        /// padded here. Only a null payload forces Size back to the bare header length.
        /// </summary>
        public Frame(SubPacket subPacket, byte[] data)
        {
            header = subPacket;
            payload = data;
            if (payload == null)
            {
                header.Size = (ushort)SubPacket.HeaderSize;
            }
        }
        /// <summary>
        /// The message fills this frame first (message.WriteTo), so the size computed next reflects
        /// whatever payload it left. The sequence comes from ZoneBypass, and padding runs last,
        /// after the size is set.
        /// </summary>
        public Frame(ProtocolMessage message)
        {
            header = new SubPacket();
            message.WriteTo(this);
            header.Size = (ushort)(((null != payload) ? payload.Length : 0) + SubPacket.HeaderSize);
            header.Sequence = ZoneBypass.Call(message);
            PadPayload();
        }
        /// <summary>
        /// Size is set from the data length, or from header length alone when data is null, and
        /// PadPayload then rounds it up.
        /// </summary>
        public Frame(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channelType, IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T command, ushort sequence, byte[] data)
        {
            header = new SubPacket();
            header.Channel = channelType;
            header.Command = command;
            header.Sequence = sequence;
            payload = data;
            int payloadLength =  (null == payload) ? 0 : payload.Length;
            header.Size = (ushort)(payloadLength + SubPacket.HeaderSize);
            PadPayload();
        }
        public DateTimeOffset TimeReceived
        {
            get { return timeReceived; }
            set { this.timeReceived = value; }
        }
        /// <summary>
        /// The flags are read into a local and passed by ref to the helper. The setter assigns the
        /// modified local back, because changing the copy alone would not reach the header.
        /// </summary>
        public bool PrimaryFlag
        {
            get
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T flags = this.header.Flags;
                return InstanceHolder101.Invoke(ref flags);
            }
            set
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T flags = this.header.Flags;
                SelfHolder2.Invoke(ref flags, value);
                this.header.Flags = flags;
            }
        }
        public bool SecondaryFlag
        {
            get
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T flags = this.header.Flags;
                return InstanceHolder023.Invoke(ref flags);
            }
            set
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T flags = this.header.Flags;
                SelfHolder54.Invoke(ref flags, value);
                this.header.Flags = flags;
            }
        }
        /// <summary>
        /// Length is the size the header claims, while TotalLength is computed from the actual
        /// payload. IsValid requires the two to agree.
        /// </summary>
        public int Length { get { return header.Size; } }
        public byte[] Payload { get { return payload; } }
        public SubPacket Header { get { return header; } }
        /// <summary>
        /// The version of the panel the frame came from, as its envelope carried it (PacketDecoder).
        /// </summary>
        public IXLAVO.Integriti.IntegritiPlatformDefinitions.PanelVersion PanelVersion { get; set; }
        /// <summary>
        /// The channel the frame is addressed to (ChannelRequest).
        /// </summary>
        public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T Address { get { return header.Channel; } }
        /// <summary>
        /// The sub-packet's flag byte (CommandPacket shows it as the sub-type).
        /// </summary>
        public IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T SubType { get { return header.Flags; } }
        public int TotalLength { get { return SubPacket.HeaderSize + ((payload == null) ? 0 : payload.Length); } }
        /// <summary>
        /// Returns 0 only for a header-only frame (TotalLength equal to SubPacket.HeaderSize) that
        /// has the primary or secondary flag set. Every other frame reports TotalLength, including
        /// header-only frames without either flag.
        /// </summary>
        public int ContentLength
        {
            get
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T secondaryFlags = Header.Flags;
                IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T primaryFlags = Header.Flags;
                if ((InstanceHolder023.Invoke(ref secondaryFlags) || InstanceHolder101.Invoke(ref primaryFlags)) && (TotalLength == SubPacket.HeaderSize))
                {
                    return 0;
                }
                return TotalLength;
            }
        }
        /// <summary>
        /// Rounds Size up to the next multiple of 4 by growing the payload. For example, a size of
        /// 13 gives 13 % 4 = 1, so padding is 3 and the new payload is 3 bytes longer, making Size
        /// 16. A size already divisible by 4 leaves the payload untouched.
        /// </summary>
        public void PadPayload()
        {
            header.Size = (ushort)((null != payload ? payload.Length : 0) + SubPacket.HeaderSize);
            if (((header.Size % 4) != 0))
            {
                int padding = (4 - (header.Size % 4));
                byte[] padded = new byte[payload.Length + padding];
                // The old bytes go to the front of the larger array, and the added tail stays zero
                // from the array allocation.
                InstanceHolder1112.Invoke(payload, padded, payload.Length);
                payload = padded;
                header.Size = (ushort)(payload.Length + SubPacket.HeaderSize);
            }
        }
        /// <summary>
        /// The header returns to its defaults through ResetDefaults, so Size and the other fields
        /// are not kept from before.
        /// </summary>
        public void ClearPayload()
        {
            header.ResetDefaults();
            payload = null;
        }
        /// <summary>
        /// True for exactly two commands, CONTROL_REQ_STATE and CONTROL_REQ_COUNT, and false for
        /// all others.
        /// </summary>
        public bool IsAckCommand()
        {
            if (header.Command != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.IR_IP_COMMAND_CONTROL_REQ_STATE)
            {
                return header.Command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.IR_IP_COMMAND_CONTROL_REQ_COUNT;
            }
            return true;
        }
        /// <summary>
        /// All five conditions must hold: the claimed and actual lengths match, the length is a
        /// multiple of 4, both channel and command pass InstanceHolder088 against their enum types,
        /// and the channel is not STATE_AND_COUNTS.
        /// </summary>
        public bool IsValid()
        {
            return ((Length == TotalLength) && ((Length % 4) == 0) && InstanceHolder088.Invoke(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T), header.Channel) && (IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T.IR_IP_CHANNEL_TYPES_STATE_AND_COUNTS != header.Channel) && InstanceHolder088.Invoke(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T), header.Command));
        }
        /// <summary>
        /// Builds a text dump line by line: the header text, then the total length. A payload line
        /// is added only when payload is not null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = InstanceHolder005.Invoke();
            StringBuilder headerLine = InstanceHolder24.Call(builder, SelfHolder26.Call(Header));
            StringBuilder headerBreak = LineAppender.Call(builder);
            StringBuilder lengthLine = InstanceHolderThirty.Call(builder, StringTable.GetString(1773), TotalLength);
            StringBuilder lengthBreak = LineAppender.Call(builder);
            if (payload != null)
            {
                StringBuilder payloadLine = InstanceHolderThirty.Call(builder, StringTable.GetString(1792), SelfHolder114.Invoke(payload));
                StringBuilder payloadBreak = LineAppender.Call(builder);
            }
            return SelfHolder26.Call(builder);
        }
    }
}
