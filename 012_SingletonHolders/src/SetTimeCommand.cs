using System;
using System.Text;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// This class handles the broadcast time set.
    /// </summary>
    public sealed class SetTimeCommand : ProtocolMessage
    {
        private IntegritiPlatformDefinitions.WELLEVIO_SET_TIME_T Data;

        /// <summary>
        /// Constructor which specifies the channel
        /// </summary>
        /// <param name="channel"></param>
        public SetTimeCommand(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channel)
        {
            // The caller chooses the channel, unlike review control, which is fixed to the system
            // channel.
            this.Channel = channel;
            Data = new IntegritiPlatformDefinitions.WELLEVIO_SET_TIME_T();
        }

        /// <summary>
        /// Constructor for when a received command is decoded
        /// </summary>
        /// <param name="c"></param>
        internal SetTimeCommand(Frame c)
        {
            // The decode result is kept in a local that is never read, so a failed validation does
            // not stop construction.
            bool f = Decode(c);
        }

        /// <summary>
        /// Get / Set time
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get
            {
                return PacketCodec.ReadTimestamp(Data.m_tstamp);
            }
            set
            {
                // The success flag from writing the timestamp is discarded; the setter gives no
                // sign of failure.
                bool f = PacketCodec.WriteTimestampStruct(value, ref Data.m_tstamp);
            }
        }

        /// <summary>
        /// is DLST
        /// </summary>
        public bool IsDLST
        {
            get
            {
                return Data.m_setDLSO;
            }
            set
            {
                Data.m_setDLSO = value;
            }
        }
        /// <summary>
        /// is configuration
        /// </summary>
        public bool IsConfiguration
        {
            get
            {
                return Data.m_setIRCconfig;
            }
            set
            {
                Data.m_setIRCconfig = value;
            }
        }
        /// <summary>
        /// is current restart
        /// </summary>
        public bool IsCurrentRestart
        {
            get
            {
                return Data.m_setThisIRCrestart;
            }
            set
            {
                Data.m_setThisIRCrestart = value;
            }
        }

        /// <summary>
        /// Command type
        /// </summary>
        public override IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command
        {
            get
            {
                return IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_CMDT_SET_DATE_TIME;
            }
        }

        private bool Decode(Frame c)
        {
            // The header is rebuilt ahead of the payload so the buffer lines up with the full
            // structure, which starts with a SubPacket.HeaderSize header.
            Byte[] buffer = new Byte[SubPacket.HeaderSize + c.Payload.Length];

            int ofs = 0;
            c.Header.WriteTo(buffer, ref ofs);
            Array.Copy(c.Payload, 0, buffer, ofs, c.Payload.Length);

            Data = IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_SET_TIME_T>(buffer, 0);


            return Validate();
        }


        /// <summary>
        /// Additional validation after the structure has been decoded.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// Encode Command structure into a byte array
        /// </summary>
        /// <returns></returns>
        public override byte[] ToPayload()
        {
            Byte[] buffer = IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_SET_TIME_T>(Data);
            // Only the bytes after the header form the payload; the header is added when the frame
            // is built.
            Byte[] ret = new Byte[buffer.Length - SubPacket.HeaderSize];

            Array.Copy(buffer, SubPacket.HeaderSize, ret, 0, ret.Length);

            return ret;
        }


        /// <summary>
        /// display any content unique to this command
        /// </summary>
        public override string Description
        {
            get
            {
                // The flag texts are appended to the base description, and more than one can
                // appear.
                string Reply = this.ToString();

                if (IsDLST == true)
                {
                    // Each flag shows the same timestamp in a different form: as stored, as local
                    // time, or as UTC.
                    Reply += String.Format(StringTable.GetString(8431), Timestamp);
                }

                if (IsConfiguration == true)
                {
                    Reply += String.Format(StringTable.GetString(8464), Timestamp.LocalDateTime);
                }

                if (IsCurrentRestart == true)
                {
                    Reply += String.Format(StringTable.GetString(8505), Timestamp.UtcDateTime);
                }

                return Reply;
            }
        }
    }
}
