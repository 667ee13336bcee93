/*
 * Builds a fixed 21-byte IR Fast subpacket and renders it as one text message line. The
 * constructors stamp the fixed header bytes, then write in the client code and panel bytes. Every
 * setter that writes into the buffer reruns the CRC, so bytes 19–20 always match bytes 0–18 after
 * such a write. FormatASMessage wraps the subpacket with the RL nibbles, a size and a compressed
 * message time. Subclasses change the interpreter command and how the subpacket is sized and
 * rendered through the virtual members, and static helpers pack a DateTime into 4 bytes and build
 * the 10-byte panel block.
 */
using System;
using IXLAVO.Util;
using System.Globalization;

namespace IXLAVO.Skytunnel.Common.Messages
{

    public class IRFastMessage : BaseASMessage
    {

        /// <summary>
        /// Laid out in Fields enum order, one byte per member; the length 21 equals Fields.Last.
        /// </summary>
        protected byte[] m_irfData = new byte[21];

        public IRFastMessage()
        {
            initializeRawData();
        }

        public IRFastMessage(DateTime messageTime, string rl, string clientCode, byte[] panelData, bool panelReviewFlag = false)
            : base(messageTime, rl, clientCode)
        {
            initializeRawData();
            ClientCode = clientCode;
            PanelData = panelData;
            PanelReviewFlag = panelReviewFlag;
        }

        #region Enums

        /// <summary>
        /// Each member's ordinal is its byte index in m_irfData, e.g. Header is 8 and CRC_1 is 19,
        /// so reordering members moves bytes in the buffer and in the formatted output.
        /// </summary>
        protected enum Fields
        {
            Header2,
            SubPacketSize2,
            Random1,
            Random2,
            InterpreterCommand,
            PanelFlags,
            ClientCode1,
            ClientCode2,
            Header,
            Flags,
            ModuleType,
            ModuleNumber,
            ZoneNumber,
            Area,
            HeaderDateTime1,
            HeaderDateTime2,
            HeaderDateTime3,
            HeaderDateTime4,
            Space,
            CRC_1,
            CRC_2,
            Last
        }

        #endregion


        #region Properties
        /// <summary>
        /// Returns the live buffer rather than a copy, and writes made through it do not update the
        /// CRC.
        /// </summary>
        public byte[] RawData
        {
            get { return m_irfData; }
        }

        /// <summary>
        /// The getter returns a fresh 10-byte copy of indices 8–17, Header through HeaderDateTime4,
        /// which is the same layout CreateSubpacketData builds.
        /// </summary>
        public byte[] PanelData
        {
            get
            {
                var newBuffer = new byte[10];
                Buffer.BlockCopy(m_irfData, (int)Fields.Header, newBuffer, 0, newBuffer.Length);
                return newBuffer;
            }
            set
            {
                // Copies value.Length bytes starting at index 8; Array.Copy throws for a null
                // value or one longer than 13 bytes.
                Array.Copy(value, 0, m_irfData, (int)Fields.Header, value.Length);
                RecalculateCRC();
            }
        }

        public override String ClientCode
        {
            get { return base.ClientCode; }
            set
            {
                base.ClientCode = value;
                // Parses as hex into 16 bits, e.g. "1A2B" gives 0x1A2B, stored high byte first as
                // 0x1A then 0x2B. Non-hex text or a value above FFFF throws, after base.ClientCode
                // has already taken the new value.
                var clientCode = UInt16.Parse(value, NumberStyles.HexNumber);
                m_irfData[(int)Fields.ClientCode1] = (byte)(clientCode >> 8);
                m_irfData[(int)Fields.ClientCode2] = (byte)(clientCode & 0xFF);
                RecalculateCRC();
            }
        }

        protected void RecalculateCRC()
        {
            // The CRC covers the 19 bytes before CRC_1 and is stored high byte first.
            var crc16 = IPFastCRC.CRC16(m_irfData, 0, (int)Fields.CRC_1);
            m_irfData[(int)Fields.CRC_1] = Convert.ToByte((crc16 >> 8) & 0xFF);
            m_irfData[(int)Fields.CRC_2] = Convert.ToByte(crc16 & 0xFF);
        }

        #endregion

        private void initializeRawData()
        {
            m_irfData[(int)Fields.Header2] = 0xB6;      // 182
            // Holds 21, the whole buffer length including the CRC bytes.
            m_irfData[(int)Fields.SubPacketSize2] = (byte)m_irfData.Length;
            m_irfData[(int)Fields.Random1] = 0x00;
            m_irfData[(int)Fields.Random2] = 0x00;
            // This virtual call runs inside the base constructor, so a subclass override, such as
            // 105 in the text message, is the value written here.
            m_irfData[(int)Fields.InterpreterCommand] = InterpreterCommand;
        }

        public override MessageFormat MessageType
        {
            get
            {
                return MessageFormat.IRFast;
            }
        }

        protected virtual byte InterpreterCommand { get { return 104; } }

        protected virtual byte PanelFlags
        {
            get { return m_irfData[(int)Fields.PanelFlags]; }
            set { m_irfData[(int)Fields.PanelFlags] = value; RecalculateCRC(); }
        }

        internal bool PanelTimeFlag
        {
            get { return (PanelFlags & 4) > 0; }
            // True ORs in bit value 4 and updates the CRC through PanelFlags; false leaves the bit
            // as it was.
            set { if (value) PanelFlags |= 4; }
        }

        internal bool PanelCIDFlag
        {
            get { return (PanelFlags & 2) > 0; }
            // True ORs in bit value 2; false leaves the bit as it was.
            set { if (value) PanelFlags |= 2; }
        }

        internal bool PanelReviewFlag
        {
            get { return (PanelFlags & 1) > 0; }
            // True ORs in bit value 1; false leaves the bit as it was.
            set { if (value) PanelFlags |= 1; }
        }

        public override string FormatASMessage()
        {
            // RL is split into its high and low nibbles, e.g. 0x23 gives 2 and 3.
            var major = RL >> 4;
            var minor = RL & 0x0F;

            var subpacketSize = GetSubpacketSize();
            // The subpacket size plus 11, e.g. 21 gives 32, written as "20". The byte cast keeps
            // only the low 8 bits.
            var messageSize = (byte)(subpacketSize + 11);
            var bitWise = (byte)0x0;
            var natRoute = (byte)0x0;
            return String.Format(
            "\n" + "{0:X}{1:X} ir..........F0{2:X02}{3}00{4}{5:X02}{6:X02}{7:X02}{8}\r",
                                major,
                                minor,
                                messageSize,
                                "CA",
                                MakeCompressedTime(MessageTime),
                                bitWise,
                                natRoute,
                                subpacketSize,
                                GetSubpacketData()
                                );
        }

        /// <summary>
        /// Places the six fields in bytes 0–5 and the compressed date in bytes 6–9, matching
        /// indices 8–17 of the message buffer.
        /// </summary>
        public static byte[] CreateSubpacketData(DateTime date,
                                         byte Header,
                                         byte Flags,
                                         byte ModuleType,
                                         byte ModuleNumber,
                                         byte ZoneNumber,
                                         byte Area)
        {
            var buf = new byte[10];
            buf[0] = Header;
            buf[1] = Flags;
            buf[2] = ModuleType;
            buf[3] = ModuleNumber;
            buf[4] = ZoneNumber;
            buf[5] = Area;
            MakeCompressedTime(date, buf, 6);
            return buf;
        }


        protected virtual string GetSubpacketData()
        {
            return HexConverter.ToHex(m_irfData);
        }

        protected virtual byte GetSubpacketSize()
        {
            return (byte)(m_irfData.Length);
        }


        public static int MakeCompressedTime(DateTime dt, byte[] buf, int offset)
        {
            // Tenths of a second (0–9) and the month (1–12) are split into 2-bit pieces that sit
            // in the top two bits of the second, minute, hour and day bytes, whose own values stay
            // below 64. For 12:34:56.789 on 25 November, m is 7, giving seconds 56+64=120 and
            // minutes 34+192=226; month 11 gives hours 12+128=140 and day 25+192=217.
            int m = dt.Millisecond / 100;
            var mon = dt.Month;
            buf[offset] = Convert.ToByte(dt.Second + ((m >> 2) << 6));
            buf[offset + 1] = Convert.ToByte(dt.Minute + ((m & 3) << 6));
            buf[offset + 2] = Convert.ToByte(dt.Hour + ((mon >> 2) << 6));
            buf[offset + 3] = Convert.ToByte(dt.Day + ((mon & 3) << 6));

            // The number of bytes written.
            return 4;
        }

        public static String MakeCompressedTime(DateTime dt)
        {
            var buf = new byte[4];
            MakeCompressedTime(dt, buf, 0);
            return HexConverter.ToHex(buf);
        }

    }
}
