namespace IXLAVO.Integriti.WELLEVIO
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    /// <summary>
    /// CommandTypeT P2S
    /// </summary>
    public sealed class CommandTypeT : ProtocolMessage
    {
        private WELLEVIO_CSTATUS_CMD_T m_channel_status;

        /// <summary>
        /// constructor to build a response from the known status of a channel.
        /// </summary>
        /// <param name="totalsize"></param>
        /// <param name="freesize"></param>
        /// <param name="remaining"></param>
        /// <param name="rxseq"></param>
        /// <param name="txseq"></param>
        /// <param name="pseq"></param>
        public CommandTypeT(uint totalsize, uint freesize, uint remaining, ushort rxseq, ushort txseq, ushort pseq)
        {
            // As the constructor maps them, Status holds the total buffer size and Size holds the
            // free size.
            Status = totalsize;
            Size = freesize;
            Remaining = remaining;
            PlaceRXSEQ = rxseq;
            PlaceTXSEQ = txseq;
            ProcessSeq = pseq;
            // A response built locally always reports OK and carries an empty received header.
            Error = WELLEVIO_SUB_ERRORS_T.IR_WELLEVIO_OK;
            RX_HDR = new SubPacket();
        }

        internal CommandTypeT(Frame c)
        {
            bool result = ReadFrame(c);
        }

        /// <summary>
        /// total buffer size
        /// </summary>
        public uint Status
        {
            get
            {
                return m_channel_status.m_status;
            }

            set
            {
                m_channel_status.m_status = value;
            }
        }

        /// <summary>
        /// free memory
        /// </summary>
        public uint Size
        {
            get
            {
                return m_channel_status.m_size;
            }

            set
            {
                m_channel_status.m_size = value;
            }
        }

        /// <summary>
        /// remaining bytes available
        /// </summary>
        public uint Remaining
        {
            get
            {
                return m_channel_status.m_remaining;
            }

            set
            {
                m_channel_status.m_remaining = value;
            }
        }

        /// <summary>
        /// the head position in the queue
        /// </summary>
        public ushort PlaceRXSEQ//rx_seq
        {
            get
            {
                return m_channel_status.m_place_rxseq;
            }

            set
            {
                m_channel_status.m_place_rxseq = value;
            }
        }

        /// <summary>
        /// the tail position in the queue which moves in the put position
        /// </summary>
        public ushort PlaceTXSEQ //tx_seq
        {
            get
            {
                return m_channel_status.m_place_txseq;
            }

            set
            {
                m_channel_status.m_place_txseq = value;
            }
        }

        /// <summary>
        /// if the buffer has been processed by the client side, we use the seq to set the tail head
        /// </summary>
        public ushort ProcessSeq //pseq
        {
            get
            {
                return m_channel_status.m_process_seq;
            }

            set
            {
                m_channel_status.m_process_seq = value;
            }
        }

        /// <summary>
        /// a problem happened to set the queue in the correct position
        /// </summary>
        public WELLEVIO_SUB_ERRORS_T Error
        {
            get
            {
                return m_channel_status.m_error;
            }

            set
            {
                m_channel_status.m_error = value;
            }
        }

        /// <summary>
        /// the command header of the received header
        /// </summary>
        private SubPacket RX_HDR
        {
            get
            {
                // Each read builds a new SubPacket from the stored command field rather than
                // returning a held instance.
                SubPacket hdr = new SubPacket(m_channel_status.m_rx_hdr);
                return hdr;
            }

            set
            {
                // Only the command part of the given header is kept in the status record.
                m_channel_status.m_rx_hdr = value.Header;
            }
        }

        /// <summary>
        /// Overridden object
        /// </summary>
        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.CHANNEL_STATUS_RSP;
            }
        }

        private bool ReadFrame(Frame c)
        {
            // prepare to pull the buffer put this in a class format
            byte[] bytes = new byte[SubPacket.HeaderSize + c.Payload.Length];

            // stick data into this
            int destpos = 0;
            c.Header.WriteTo(bytes, ref destpos);

            // add the output as the bytes
            Array.Copy(c.Payload, 0, bytes, destpos, c.Payload.Length);

            // The record is read from offset 0 of the rebuilt buffer, so the header and body line
            // up with the record fields.
            m_channel_status = CommonCodebase.FromBytes<WELLEVIO_CSTATUS_CMD_T>(bytes, 0);

            // process the rest of the header
            return Validate();
        }

        /// <summary>
        /// Cast the header into a byte array
        /// </summary>
        /// <returns></returns>
        public override byte[] ToPayload()
        {
            // prepare the byte buffer for copy
            byte[] s_bytes = CommonCodebase.ToBytes(m_channel_status);

            // skip the header for now we need to store off the bytes only to really process
            // the command start at the body
            byte[] d_bytes = new byte[s_bytes.Length - SubPacket.HeaderSize];
            // The leading HDR_SIZE bytes are dropped because the frame header is written
            // separately. This mirrors ReadFrame, which puts the header back before reading.
            Array.Copy(s_bytes, SubPacket.HeaderSize, d_bytes, 0, d_bytes.Length);

            return d_bytes;
        }

        /// <summary>
        /// validate this response
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // A zero free size is rejected first. Description divides by Size, so this also keeps
            // its percentages finite for messages that pass validation.
            if (Size == 0)
            {
                // this is a real problem for us we need to make sure that the correct buffer can be used
                Trace.WriteLine(this, string.Format("{0}: invalid free_size {1}", ToString(), Size));
                return false;
            }

            // Remaining must not exceed Size. For example, Size 4096 with Remaining 5000 fails
            // here.
            if (this.Remaining > this.Size)
            {
                // there is a possible problem with the client/agent they cannot communicate
                Trace.WriteLine(this, string.Format("{0}: invalid remainingsize {1} exceeds {2}", ToString(), this.Remaining, this.Size));
                return false;
            }

            // look at the base class and check to make sure that its the right action
            return base.Validate();
        }

        internal void Init()
        {
            // we use this to process some of this stuff on the fly
            Channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_BUFFERED;
            // After Init, Size is zero, so the message fails Validate until Size is set again.
            Size = Remaining = 0;
            Status = 0;
            PlaceTXSEQ = PlaceRXSEQ = ProcessSeq = 0;
        }

        /// <summary>
        /// stringize
        /// </summary>
        public override string Description
        {
            get
            {
                // Sizes are shown in units of 1024. For example, Size 8192 shows as 8. With Size
                // 8192 and Remaining 2048, percent_used is 75 and percent_free is 25.
                return string.Format(
                    "{0}" + "|status={1:8X}" +
                    "|size={2:####.##}" +
                    "|free={3:####.##}" +
                    "|percent_used={4:####.##}" +
                    "|percent_free={5:####.##}" +
                    "|place_rx_seq={6:8X}" +
                    "|place_tx_seq={7:8X}" +
                    "|process_seq={8:8X}" +
                    "|error={9:X}" +
                    "|rxhdr={10}",
                    ToString(),
                    Status,
                    Size / 1024.0,
                    Remaining / 1024.0,
                    ((Size - (double)Remaining) / Size) * 100.0,
                    ((double)Remaining / (double)Size) * 100.0,
                    PlaceRXSEQ,
                    PlaceTXSEQ,
                    ProcessSeq,
                    Error,
                    this.RX_HDR);
            }
        }

        /// <summary>
        /// simple call
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The short form shows only the command and the Status value.
            return string.Format("{0}|status={1}", ToString(), Status);
        }
    }
}
