/*
 * Assembles queued frames into one encrypted packet wrapped in a SkytunnelEnvelope. Callers add
 * frames with TryAddBlock, which enforces a size limit and a count limit and discards any cached
 * envelope. GetEnvelope then builds lazily: it writes a session header and each frame into a
 * 16-byte-aligned buffer, marks where padding starts, passes the buffer through the crypto object
 * and, for two packet types, appends 16 more bytes. The result is then wrapped with a packet
 * header and cached until another block is added or ResetDefaults runs.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class PacketBuilder
    {
        private WELLEVIO_PATH_TYPES_T pathType;
        IPanelCrypto crypto;
        List<Frame> blocks;
        SessionHeader sessionHeader;
        System.DateTime startTime;
        SkytunnelEnvelope envelope;
        INTEGRITI_SOFTWARE_MODEL_T softwareModel;
        uint sequenceNumber;
        TCPIR_PKT_TYPE_T packetType;
        public PacketBuilder(WELLEVIO_PATH_TYPES_T pathType, IPanelCrypto crypto)
        {
            this.PacketType = TCPIR_PKT_TYPE_T.TCPIR_PKT_ACK_REQ;
            this.pathType = pathType;
            this.crypto = crypto;
            this.blocks = new List<Frame>();
            // The software model is fixed once at construction, so later changes to the platform
            // or product context do not affect this builder.
            this.softwareModel = GetSoftwareModel();
        }
        public uint SequenceNumber
        {
            get
            {
                return this.sequenceNumber;
            }
            set
            {
                this.sequenceNumber = value;
            }
        }
        public TCPIR_PKT_TYPE_T PacketType
        {
            get
            {
                return this.packetType;
            }
            set
            {
                this.packetType = value;
            }
        }
        public List<Frame> Blocks
        {
            get
            {
                return this.blocks;
            }
        }
        /// <summary>
        /// Stays null until the first Build and is replaced on every rebuild.
        /// </summary>
        public SessionHeader Header
        {
            get
            {
                return this.sessionHeader;
            }
        }
        /// <summary>
        /// Legacy Windows is checked first and wins over the product context. A missing context or
        /// a non-core server falls through to the last value.
        /// </summary>
        public static INTEGRITI_SOFTWARE_MODEL_T GetSoftwareModel()
        {
            if (PlatformCheck.IsLegacyWindows())
                return INTEGRITI_SOFTWARE_MODEL_T.INTEGRITI_SOFTWARE_IW_PREVISTA;
            if (ProductContext.Current != null)
            {
                if (ProductContext.Current.IsCoreServer())
                    return INTEGRITI_SOFTWARE_MODEL_T.INTEGRITI_SOFTWARE_INTEGRITI_CORE;
            }
            return INTEGRITI_SOFTWARE_MODEL_T.INTEGRITI_SOFTWARE_INTEGRITI_PRIME;
        }
        public bool HasBlocks()
        {
            return this.blocks.Count > 0;
        }
        public DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
        }
        /// <summary>
        /// Predicts the final size with no extra frame, using the same rounding as the size check
        /// in TryAddBlock.
        /// </summary>
        public int PacketLength
        {
            get
            {
                return this.ComputePacketLength(0);
            }
        }
        public SkytunnelEnvelope GetEnvelope()
        {
            // Build returns at once when an envelope is already cached. The cache is cleared only
            // by TryAddBlock and ResetDefaults.
            this.Build();
            return this.envelope;
        }
        public bool TryAddBlock(Frame frame)
        {
            int maxSize = 1048;
            // Frames with no content skip the size check and are limited only by the count of 126
            // blocks.
            if (frame.ContentLength > 0)
            {
                if (this.ComputePacketLength(frame.TotalLength) > maxSize)
                    return false;
            }
            if (this.blocks.Count >= 126)
                return false;
            // The time is taken only when the first block goes into an empty list, so StartTime
            // reflects the oldest queued block.
            if (!HasBlocks())
                this.startTime = DateTime.Now;
            this.blocks.Add(frame);
            // Adding a block makes any earlier envelope stale, so the next GetEnvelope rebuilds.
            this.Invalidate();
            return true;
        }
        public void ResetDefaults()
        {
            this.envelope = null;
            // A new list is assigned rather than clearing the old one, so a list obtained earlier
            // through Blocks keeps its frames.
            this.blocks = new List<Frame>();
            this.PacketType = TCPIR_PKT_TYPE_T.TCPIR_PKT_ACK_REQ;
            this.SequenceNumber = 0;
        }
        int ComputePacketLength(int extra)
        {
            int n;
            n = SessionHeader.HeaderSize + this.TotalBlockSize + extra;
            // Always rounds up to the next multiple of 16, even when already aligned: a total of
            // 40 gives 48, and a total of 48 gives 64.
            n = 16 * (n / 16 + 1);// adding the 16 bytes for mac at the end of the packet;

            if (TCPIR_PKT_TYPE_T.TCPIR_PKT_INIT_ENCRYPTED == this.PacketType)
                n += 16; // for extra padding
            if (TCPIR_PKT_TYPE_T.TCPIR_PKT_INTEGRITY_APP == this.PacketType)
                n += 16; // for extra padding
            n += PacketHeader.HeaderSize;
            return n;

        }
        /// <summary>
        /// Exceptions from the crypto object become a false result with the message in reason. A
        /// plain false from TryEncrypt leaves reason unchanged.
        /// </summary>
        bool TryMac(byte[] data, out byte[] result, ref string reason)
        {
            bool ok = false;
            result = null;
            try
            {
                ok = this.crypto.TryEncrypt(data, out result);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                ok = false;
            }
            return ok;
        }
        SessionHeader BuildSessionHeader()
        {
            SessionHeader header;
            header = new SessionHeader();
            header.SequenceNumber = this.SequenceNumber;
            header.WellevioVersion = 16;
            header.CommunicationPath = this.pathType;
            // The byte cast fits because TryAddBlock caps the list at 126 frames.
            header.SubPacketCount = (byte)this.blocks.Count;
            return header;
        }
        PacketHeader BuildPacketHeader(ushort payloadLength, int paddingLength)
        {
            PacketHeader header;
            header = new PacketHeader();
            header.SoftwareModel = this.softwareModel;
            header.CryptType = this.crypto.CryptType;
            header.PacketType = this.PacketType;
            header.PacketSize = (ushort)(PacketHeader.HeaderSize + payloadLength);
            header.PaddingByteCount = (ushort)paddingLength;
            return header;
        }
        void Invalidate()
        {
            this.envelope = null;
        }
        void Build()
        {
            if (this.envelope != null)
                return;

            byte[] buffer;
            int offset;
            // Rounds the header plus block bytes, with 3 added, up to the next multiple of 16. For
            // 45 bytes this gives (48/16+1)*16 = 64, so there is always room for the marker byte.
            buffer = new byte[((SessionHeader.HeaderSize + this.TotalBlockSize + 3) / 16 + 1) * 16];
            offset = 0;
            this.sessionHeader = this.BuildSessionHeader();
            this.sessionHeader.WriteTo(buffer, ref offset);
            foreach (Frame frame in this.Blocks)
            {
                frame.Header.WriteTo(buffer, ref offset);
                if (frame.Payload != null)
                {
                    Buffer.BlockCopy(frame.Payload, 0, buffer, offset, frame.Payload.Length);
                    offset += frame.Payload.Length;
                }
            }
            buffer[offset] = 128; //here will be the beginning of the padding start

            // Padding counts from the marker byte to the end of the buffer: with 45 bytes written
            // into 64, padding is 19.
            int padding = buffer.Length - offset;
            byte[] packet;
            string reason = "";
            if (!this.TryMac(buffer, out packet, ref reason))
                throw new Exception(string.Format(StringTable.GetString(19328), reason));
            if (TCPIR_PKT_TYPE_T.TCPIR_PKT_INTEGRITY_APP == this.PacketType)
            {
                byte[] extended = new byte[packet.Length + 16];
                Array.Copy(packet, extended, packet.Length);
                // Copies at most 16 bytes of the session key. A shorter key leaves the remaining
                // bytes zero.
                Array.Copy(this.crypto.SessionKey.ToArray(), 0, extended, packet.Length, Math.Min(this.crypto.SessionKey.ToArray().Length, 16));
                packet = extended;
            }
            if (TCPIR_PKT_TYPE_T.TCPIR_PKT_INIT_ENCRYPTED == this.PacketType)
            {
                byte[] extended = new byte[packet.Length + 16];
                Array.Copy(packet, extended, packet.Length);
                // Guid.ToByteArray yields 16 bytes, so the appended block is always fully filled.
                Array.Copy(this.crypto.SessionId.ToByteArray(), 0, extended, packet.Length, Math.Min(this.crypto.SessionId.ToByteArray().Length, 16));
                packet = extended;
            }
            PacketHeader p;
            // The packet header gets the length after encryption and any appended 16 bytes, but
            // the padding count measured on the unencrypted buffer.
            p = this.BuildPacketHeader((ushort)packet.Length, padding);
            this.envelope = new SkytunnelEnvelope(p, packet);

        }
        internal int TotalBlockSize
        {
            get
            {
                int tot;
                tot = 0;
                foreach (Frame frame in this.blocks)
                    tot += frame.TotalLength;
                return tot;
            }
        }
    }
    // PacketBuilder
}
