/*
 * Holds one framed serial packet, either parsed from received bytes or built from two sequence
 * numbers and a data payload. Both constructors produce the same unescaped layout: start byte,
 * length byte, transmit and acknowledge sequences at offsets 2 and 4, the data after the header,
 * then a two-byte CRC. WriteTo byte-stuffs that buffer onto the port, and ReadFrom refills the
 * data region afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO.Ports;
using IXLAVO.Util;
using IXLAVO.Logging;

namespace Holders
{
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;


  
    /// <summary>
    /// A single packet response.
    /// </summary>
    public sealed class SerialFrame
    {
        //WELLEVIO_SERIAL_HDR_T = 5 Bytes
        public static int HeaderLength = Marshal.SizeOf(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_SERIAL_HDR_T));
        private ushort _TxSequence;
        private ushort _AckSequence;
        private ushort _Crc;

        /// <summary>
        /// Whole unescaped frame, always HeaderLength plus the data length plus two CRC bytes.
        /// </summary>
        private byte[] _buf;
        public SerialFrame(byte[] bufrx)
        {
            // Byte 1 is the data length, so a length of 3 gives HeaderLength + 5 bytes; bufrx must
            // hold that many or Array.Copy throws.
            _buf = new byte[HeaderLength + bufrx[1] + 2];
            //Copy the header and actual packet data 
            Array.Copy(bufrx, 0, _buf, 0, _buf.Length);

            this.TxSequence = ByteConvert.ToUInt16(_buf, 2);
            this.AckSequence = ByteConvert.ToUInt16(_buf, 4);

            Log.LogAt(LogLevel.DEBUG, IKeyService.LOG_WELLEVIO_PROCESSING, this.TxSequence, this.AckSequence, _buf);

            //Read CRC
            this.Crc = ByteConvert.ToUInt16(_buf, HeaderLength + _buf[1]);
        }


    
		/// <summary>
		/// The data length goes into a single byte, so buffer is expected to hold at most 255
		/// bytes.
		/// </summary>
		public SerialFrame (ushort TxSeq, ushort AckSeq, byte[] buffer) 
		{
            this.TxSequence = TxSeq;
            this.AckSequence = AckSeq;

			// total length = dataBuff16 in bytes + headerlength + tail 
            _buf = new byte[HeaderLength + buffer.Length + 2];

            // starting byte
            _buf[0] = 0x7E;                         //HDR_SOP

            //Length
            _buf[1] = (byte) buffer.Length;         //HDR_SIG

            //TxSeq
            ByteConvert.GetBytes(TxSeq).CopyTo(_buf,2); //HDR_TX_SEQ

            //AckSeq
            ByteConvert.GetBytes(AckSeq).CopyTo(_buf,4); //HDR_ACK_SEQ

            //Data
            Array.Copy( buffer, 0, _buf, HeaderLength, buffer.Length);

            //CRC
            this.Crc = IntegritiPlatformDefinitions.IP_CRC_calc(_buf, 0, _buf.Length - 2, 0xFFFF);
            // The CRC covers the start byte through the data and fills the last two bytes, where
            // the receiving constructor reads it back.
            ByteConvert.GetBytes(this.Crc).CopyTo(_buf, HeaderLength + buffer.Length); //HDR_DATA
		}

        public ushort TxSequence
        {
            get
            {
                return _TxSequence;
            }
            set
            {
                this._TxSequence = value;
            }
        }

        public ushort AckSequence
        {
            get
            {
                return _AckSequence;
            }
            set
            {
                this._AckSequence = value;
            }
        }

        public ushort Crc
        {
            get
            {
                return _Crc;
            }
            set
            {
                this._Crc = value;
            }
        }

        public byte FrameLength
        {
            get
            {
                // The cast keeps only the low eight bits of the buffer length.
                return (byte) this._buf.Length;
            }
        }


        /// <summary>
        /// Sends out the WELLEVIO package.
        /// </summary>
        /// <param name="mPort">State.Serial</param>
        public void WriteTo(SerialPort mPort )
        {
            // The first chunk already counts the start byte, so it goes out unescaped with any
            // plain bytes after it.
            int chunkStart = 0;
            int chunkSize = 1;
            Log.LogAt(LogLevel.DEBUG, IKeyService.LOG_WELLEVIO_PROCESSING, this._TxSequence, _AckSequence, _buf);
                        
            //1st byte is the '~' SOP and is never escaped
            for (int loop = 1; loop < _buf.Length; loop++)
            {
                // Each later 0x7E or 0x7D is sent as 0x7D then the byte XOR 0x20, so 0x7E becomes
                // 0x7D 0x5E.
                byte b = _buf[loop];

                //check for a special case here. escape all normal data messages
                if (b == '~' || b == '}')
                {
                    //Send out previous chunk
                    mPort.Write(_buf, chunkStart, chunkSize);

                    //next chunk starts after this character
                    chunkStart = loop + 1;
                    // Two adjacent special bytes make the next flush a zero-length write.
                    chunkSize = 0;

                    //escape it
                    mPort.Write(new byte[]{ 0x7D , (byte) (b ^ 0x20) } , 0, 2);
                }
                else
                {
                    //continue pointing to next unsent character
                    chunkSize++;
                }
            }

            //Send out any remaining chunks
            if (chunkSize > 0)
            {
                // Sends the plain bytes after the last escape, or the whole frame if nothing was
                // escaped.
                mPort.Write(_buf, chunkStart, chunkSize);
            }
        }

        public bool IsCrcValid()
        {
            // Compares with the stored Crc, so data later copied in by ReadFrom is checked against
            // the received value.
            return ( IntegritiPlatformDefinitions.IP_CRC_calc(_buf, 0, _buf.Length - 2, 0xFFFF ) == this.Crc );
        }


        internal bool IsEmptyFrame()
        {
            if (this.TxSequence == 0xFFFF)
                return (this.AckSequence == 0xFFFF);
            else
                return false;
        }



        internal void ReadFrom(CircularBuffer packet)
        {
            // Overwrites only the data region, using the length byte as the count; header and CRC
            // bytes stay unchanged.
            int cnt = packet.Read(_buf, HeaderLength /*skip header*/, (byte)_buf[1] /*read only data much*/);
        }

        internal void ReadFrom(CircularBuffer packet , byte skip)
        {
            // Starts skip bytes into the data and reads length minus skip bytes, leaving the first
            // skip bytes as they were.
            int cnt = packet.Read( _buf , HeaderLength + skip , _buf[1] - skip );
        }


    }
}
