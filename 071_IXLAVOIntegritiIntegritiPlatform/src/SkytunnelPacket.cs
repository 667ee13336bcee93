/*
 * Builds, parses, encrypts and transmits framed tunnel packets. Each packet is a 4-byte header
 * carrying type, flags and total size, then the payload. Encrypted packets add a CRC32 and zero
 * padding so the part after the header is a multiple of 16 bytes. Outgoing packets are laid out in
 * m_decryptedBuffer, and the send methods write the CRC, encrypt everything after the header with
 * the given provider, and write Header.m_size bytes in optional segments. Incoming packets are
 * read header first, checked with HasValidSize, read into a buffer of m_size + 16 bytes and handed
 * to the private constructor, which decrypts and verifies the CRC before extracting the payload.
 * AddExtension and RemoveExtension rebuild the plaintext buffer around an extension block at
 * offset 4 and refresh the cached payload.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Logging;
using System.Runtime.InteropServices;


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
	public class SkytunnelPacket
	{
		/// <summary>
		/// Parsed or built header. The send methods serialize it again from this field, but the CRC
		/// covers the header bytes already stored at the start of m_decryptedBuffer.
		/// </summary>
		public SKY_PACKET_HDR_T Header;

        /// <summary>
        /// Plaintext packet: header at offsets 0 to 3, payload from offset 4, then CRC and padding
        /// when encrypted. Buffers from the receive methods carry 16 extra bytes past m_size.
        /// </summary>
        protected byte[] m_decryptedBuffer;

		/// <summary>
		/// Wire form of an encrypted packet: either the received bytes or the buffer filled by the
		/// last send that had a provider.
		/// </summary>
		private byte[] m_encryptedBuffer;

		/// <summary>
		/// Copy of the PayloadLength bytes starting at offset 4; stays null on a freshly built
		/// packet until LoadPayload runs.
		/// </summary>
		public byte[] PayloadData;

		/// <summary>
		/// Payload byte count, excluding header, CRC and padding; after AddExtension it includes
		/// the extension block.
		/// </summary>
		public int PayloadLength;

		/// <summary>
		/// Shared counter that tags the debug log lines of ReceiveFromSocketAsync; it is
		/// incremented atomically through Interlocked.
		/// </summary>
		private static int m_identifier;

        /// <summary>
        /// Used by the receive methods, where data holds the whole packet including the header. The
        /// payload size comes from the header: an encrypted packet with m_size 20 and padding 2 has
        /// 20 - 4 - 4 - 2 = 10 payload bytes. A CRC mismatch during decryption throws before any
        /// payload is extracted.
        /// </summary>
        private SkytunnelPacket(SKY_PACKET_HDR_T header, byte[] data, ISkytunnelCryptoProvider cryptoProvider)
        {
            Header = header;
			int payloadSize = CalculatePayloadSize();
			//
			// IF this one had encryption, we need to copy the encrypted data.
            // We keep the unencrypted version in m_decryptedBuffer.
            //
            if (header.m_flags.Encrypted == true)
            {
                m_encryptedBuffer = data;
                DecryptReceivedPacket(cryptoProvider, payloadSize);
            }
            else
            {
                m_decryptedBuffer = data;
            }

			PayloadData = new byte[payloadSize];
			PayloadLength = payloadSize;
            // The payload starts right after the 4 header bytes; for encrypted packets
            // m_decryptedBuffer was already replaced by the decrypted copy.
            Buffer.BlockCopy(m_decryptedBuffer, 4, this.PayloadData, 0, this.PayloadData.Length);
			SetPayload(PayloadData);
			// m_payload is set here for every payload type, XML included, so Payload needs no lazy
			// load on received packets.
			m_payload = IXLAVO.Util.Marshal.BytesToStruct<SKY_PAYLOAD_T>(PayloadData);
        }

        /// <summary>
        /// Wraps plaintext data without decrypting or checking a CRC, even if the Encrypted flag is
        /// set; the array itself becomes m_decryptedBuffer, not a copy.
        /// </summary>
        public SkytunnelPacket(SKY_PACKET_HDR_T header, byte[] data)
        {
            Header = header;

            int payloadSize = CalculatePayloadSize();
            m_decryptedBuffer = data;

			PayloadData = new byte[payloadSize];
			// store the length for the case of when we let it compute the length based on buffer size and padding
			PayloadLength = payloadSize;
            Buffer.BlockCopy(m_decryptedBuffer, 4, PayloadData, 0, PayloadData.Length);
			SetPayload(PayloadData);
			m_payload = IXLAVO.Util.Marshal.BytesToStruct<SKY_PAYLOAD_T>(PayloadData);
        }


		/// <summary>
		/// When making a packet that you plan on sending, you need to set the payload type and payload data
		/// </summary>
		public SkytunnelPacket(SKY_PACKET_PAYLOAD_T payloadType, byte[] payloadData_notIncludingHeader, bool encrypted) : this (payloadType, payloadData_notIncludingHeader, payloadData_notIncludingHeader.Length, encrypted)
		{
		}

		/// <summary>
		/// Creates a packet carrying an XML payload
		/// </summary>
		public SkytunnelPacket(string xmlDoc, bool encrypted) :  this (SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_XML, ASCIIEncoding.UTF8.GetBytes(xmlDoc), encrypted)
		{
			// Set after the chained constructor, which only stores the UTF-8 bytes.
			XmlPayload = xmlDoc;
		}

		/// <summary>
		/// Lays out a plaintext buffer ready for sending. Example, encrypted with 10 payload bytes:
		/// 10 + 4 header + 4 CRC = 18; the 14 bytes after the header pad by 2 to 16, so m_size and
		/// the buffer are 20 bytes. The CRC slot and padding stay zero until a send method fills
		/// the CRC. Unencrypted, m_size is just payload + 4.
		/// </summary>
		public SkytunnelPacket(SKY_PACKET_PAYLOAD_T payloadType, byte[] payloadData_notIncludingHeader, int payloadDataLength, bool encrypted)
		{
			Header.m_type = payloadType;
			Header.m_flags.Encrypted = encrypted;
			PayloadLength = payloadDataLength;
			int payloadSize = payloadDataLength + 4; // header data is 4 bytes

            if (encrypted == true)
            {
                payloadSize += 4; // encrypted package has 4 bytes at the end of the CRC
                // Padding aligns payload plus CRC, which is everything that gets encrypted after
                // the header.
                int addBytesToFixMod16 = payloadSize - 4;

                Header.m_flags.Padding = CalculatePadding(addBytesToFixMod16);

                payloadSize += Header.m_flags.Padding;
            }

            // m_size is a ushort; the cast keeps only the low 16 bits of the total.
            Header.m_size = (ushort)payloadSize;
			m_decryptedBuffer = new byte[payloadSize];
            Array.Copy(Header.ToByteArray(), m_decryptedBuffer, 4);
            // Copies only PayloadLength bytes, so payloadDataLength may be shorter than the array
            // passed in.
            Array.Copy(payloadData_notIncludingHeader, 0, m_decryptedBuffer, 4, PayloadLength);
		}

        /// <summary>
        /// Cached parsed payload; null means LoadPayload has not parsed it yet. AddExtension and
        /// RemoveExtension reset it.
        /// </summary>
        SKY_PAYLOAD_T? m_payload = null;
		public SKY_PAYLOAD_T Payload
		{
			get
			{
				// If the buffer is empty or PayloadLength is 0, LoadPayload leaves m_payload null
				// and Value throws InvalidOperationException.
				LoadPayload();
                return m_payload.Value;
			}
		}

		/// <summary>
		/// Parses the payload once: copies PayloadLength bytes from offset 4 into PayloadData,
		/// allocating it when null, and converts them to SKY_PAYLOAD_T. Does nothing if the payload
		/// is already parsed, or if there is no buffer or no payload.
		/// </summary>
		void LoadPayload()
		{
            if (m_payload.HasValue == false)
            {
                if ((m_decryptedBuffer != null) && (m_decryptedBuffer.Length != 0) && (this.PayloadLength > 0))
                {
                    if (PayloadData == null)
                    {
                        this.PayloadData = new byte[this.PayloadLength];
                    }
                    Buffer.BlockCopy(m_decryptedBuffer, 4, this.PayloadData, 0, this.PayloadData.Length);
                    m_payload = IXLAVO.Util.Marshal.BytesToStruct<SKY_PAYLOAD_T>(this.PayloadData);
                }
            }
		}


        /// <summary>
        /// Provides the payload data
        /// </summary>
        public byte[] GetPayloadData()
        {
			// Loads first so a freshly built packet returns its payload bytes rather than null;
			// the result stays null if PayloadLength is 0.
			LoadPayload();
            return this.PayloadData;
        }
		/// <summary>
		/// Filled by SetPayload for XML packets and by the XML constructor; stays null for other
		/// types.
		/// </summary>
		string m_xmlPayload;
		public string XmlPayload
		{
			get
			{
				return m_xmlPayload;
			}
			set
			{
				m_xmlPayload = value;
			}
		}

        /// <summary>
        /// Length of the whole plaintext buffer, not Header.m_size, so for received packets it
        /// includes the 16 extra bytes.
        /// </summary>
        public int ReceivedSizeBytes
        {
            get
            {
                return m_decryptedBuffer.Length;
            }
        }

        /// <summary>
        /// Returns the same value as ReceivedSizeBytes.
        /// </summary>
        public int PacketBufferSize
        {
            get
            {
                return m_decryptedBuffer.Length;
            }
        }

        /// <summary>
        /// Returns the live array, not a copy, so writes through it change this packet.
        /// </summary>
        public byte[] DecryptedBuffer
        {
            get
            {
                return this.m_decryptedBuffer;
            }
        }

		/// <summary>
		/// Call after editing Header so the header bytes that the send methods checksum match the
		/// field.
		/// </summary>
		public void UpdateHeaderInDecryptedBuffer()
		{
			Buffer.BlockCopy(Header.ToByteArray(), 0, m_decryptedBuffer, 0, 4);
		}

        /// <summary>
        /// XML payloads are decoded as UTF-8 into XmlPayload; every other type is marshalled into
        /// m_payload.
        /// </summary>
        void SetPayload(byte[] buffer)
        {
            if (Header.m_type == SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_XML)
            {
                var str = ASCIIEncoding.UTF8.GetString(buffer);
                this.XmlPayload = str;
            }
            else
            {
                this.m_payload = IXLAVO.Util.Marshal.BytesToStruct<SKY_PAYLOAD_T>(buffer);
            }
        }

        /// <summary>
        /// Control and message packets also name their inner type, which reads Payload and so
        /// parses it if needed.
        /// </summary>
        public string LogDescription()
        {
            switch (this.Header.m_type)
			{
				case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_CONTROL: return string.Format("Packet {0} ({1}); Size {2} ", Header.m_type.ToString(), this.Payload.m_control.m_generic.m_type.ToString(), Header.m_size);
				case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_MESSAGE: return string.Format("Packet {0} ({1}); Size {2} ", Header.m_type.ToString(), this.Payload.m_message.m_type.ToString(), Header.m_size);
			}
			return string.Format("Packet {0}; Size {1} ", Header.m_type.ToString(), Header.m_size);
        }
		/// <summary>
		/// Returns the bytes needed to reach the next multiple of 16: 14 gives 2, 39 gives 9, and
		/// 32 gives 0.
		/// </summary>
		private byte CalculatePadding(int unpaddedSize)
		{
			return (byte)(unpaddedSize % 16 == 0 ? 0 : (16 - (unpaddedSize % 16))); // size is always aligned to 16 bytes
		}

		// the header size must at least cover the header itself, the CRC (when encrypted) and the padding
		private static bool HasValidSize(SKY_PACKET_HDR_T header)
		{
			// Example: an encrypted packet with padding 2 needs m_size of at least 10. Passing
			// this check keeps CalculatePayloadSize from going negative.
			int minimumSize = 4 + (header.m_flags.Encrypted ? 4 : 0) + header.m_flags.Padding;
			return header.m_size >= minimumSize;
		}

        /// <summary>
        /// Decrypt Received Packet
        /// </summary>
        /// <param name="cryptoProvider">uses the crypto provider as per the node</param>
        private void DecryptReceivedPacket(ISkytunnelCryptoProvider cryptoProvider, int payloadDataLength)
        {
            // we already have the first 4 bytes, that will be the same
            m_decryptedBuffer = new byte[m_encryptedBuffer.Length];
            Buffer.BlockCopy(m_encryptedBuffer, 0, m_decryptedBuffer, 0, 4);

            // Decrypts everything after the header. For buffers from the receive methods, that
            // includes the 16 extra bytes, so the span is (m_size - 4) + 16 bytes.
            cryptoProvider.Decrypt(m_encryptedBuffer, 4, m_encryptedBuffer.Length - 4, m_decryptedBuffer, 4);

            // The CRC sits right after the payload and before the padding; with 10 payload bytes
            // it is read at offset 14.
            uint recvCRC32 = BitConverter.ToUInt32(m_decryptedBuffer, payloadDataLength + 4);

            // The checksum covers header plus payload, the same span that the send methods
            // checksum.
            uint computedCRC32 = PanelCRC32.ComputeChecksum(m_decryptedBuffer, uint.MaxValue, 0x0, payloadDataLength + 4);
			if(recvCRC32 != computedCRC32)
			{
				Log.Write(LogLevel.Error,"Decryption Error (Header-CRC: {0} Computed-CRC {1} PayloadDataLength {2})", recvCRC32, computedCRC32, payloadDataLength);
				// This exception propagates out of the constructor. ReceiveFromSocketAsync catches
				// it, while the other receive methods let it through.
				throw new Exception();
			}
        }


        /// <summary>
        /// Payload bytes implied by the header: m_size minus 4 header bytes, minus 4 CRC bytes if
        /// encrypted, minus padding. Example: 20 - 4 - 4 - 2 = 10.
        /// </summary>
        public int CalculatePayloadSize()
        {
			int headerByteSize = 4; // first 4 bytes of header

			int encryptedAddBytes = Header.m_flags.Encrypted ? 4 : 0; // encyrpted have a CRC at the end

			int paddingSize = Header.m_flags.Padding;

            return (Header.m_size - (headerByteSize + encryptedAddBytes + paddingSize));
        }



		/// <summary>
		/// Sends the packet buffer to a Socket Stream
		/// </summary>
		/// <param name="s"></param>
		/// <param name="txCrypto"></param>
		/// <param name="maximumSegmentSize"></param>
		/// <returns>returns number of bytes written</returns>
		public int SendToSocket(Socket s, ISkytunnelCryptoProvider txCrypto = null, int maximumSegmentSize = 0)
		{
			// Without a provider, the plaintext buffer is sent as it is, even when the Encrypted
			// flag is set.
			var hBytes = Header.ToByteArray();
			byte[] dataWriteBuffer;
			if (Header.m_flags.Encrypted && txCrypto != null)
			{
				// Writes the CRC of header plus payload into the slot after the payload; the
				// header bytes used are those already in m_decryptedBuffer, not hBytes.
				Array.Copy(BitConverter.GetBytes(PanelCRC32.ComputeChecksum(m_decryptedBuffer, uint.MaxValue, 0x0, 4 + PayloadLength)), 0, m_decryptedBuffer, 4 + this.PayloadLength, 4);

				m_encryptedBuffer = new byte[m_decryptedBuffer.Length];
				// Everything after the header is encrypted, CRC and padding included; the header
				// itself goes out in plain form.
				txCrypto.Encrypt(m_decryptedBuffer, 4, m_decryptedBuffer.Length - 4, m_encryptedBuffer, 4);

				// COPY header back into encrypted packet buffer
				Buffer.BlockCopy(hBytes, 0, m_encryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_encryptedBuffer;
			}
			else
			{
				Buffer.BlockCopy(hBytes, 0, m_decryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_decryptedBuffer;
			}
 
			var bytesWritten = 0;
			// Sends exactly Header.m_size bytes, so the 16 extra bytes of a received buffer are
			// never sent.
			while (bytesWritten < Header.m_size)
			{
				// Example: m_size 100 and maximumSegmentSize 40 send 40, 40, then 20; a value of 0
				// sends everything at once.
				int segmentSize = (maximumSegmentSize > 0 && maximumSegmentSize < Header.m_size - bytesWritten) ? maximumSegmentSize : Header.m_size - bytesWritten;
				// A false result here, which means the socket was closed, stops the loop.
				if (!SendAllBytes(s, dataWriteBuffer, bytesWritten, segmentSize, SocketFlags.None))
					return bytesWritten;
				bytesWritten += segmentSize;
			}

			return bytesWritten;
		}

		/// <summary>
		/// Sends the packet buffer to a Data Stream
		/// </summary>
		/// <param name="s"></param>
		/// <param name="txCrypto"></param>
		/// <param name="maximumSegmentSize"></param>
		/// <returns>returns number of bytes written</returns>
		public int SendToStream(Stream s, ISkytunnelCryptoProvider txCrypto = null, int maximumSegmentSize = 0)
		{
			// Prepares the buffer exactly as SendToSocket does; write failures surface as
			// exceptions from Stream.Write rather than as a short count.
			var hBytes = Header.ToByteArray();
			byte[] dataWriteBuffer;
			if (Header.m_flags.Encrypted && txCrypto != null)
			{
				Array.Copy(BitConverter.GetBytes(PanelCRC32.ComputeChecksum(m_decryptedBuffer, uint.MaxValue, 0x0, 4 + PayloadLength)), 0, m_decryptedBuffer, 4 + this.PayloadLength, 4);

				m_encryptedBuffer = new byte[m_decryptedBuffer.Length];
				txCrypto.Encrypt(m_decryptedBuffer, 4, m_decryptedBuffer.Length - 4, m_encryptedBuffer, 4);

				// COPY header back into encrypted packet buffer
				Buffer.BlockCopy(hBytes, 0, m_encryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_encryptedBuffer;
			}
			else
			{
				Buffer.BlockCopy(hBytes, 0, m_decryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_decryptedBuffer;
			}
 
			var bytesWritten = 0;
			while (bytesWritten < Header.m_size)
			{
				int segmentSize = (maximumSegmentSize > 0 && maximumSegmentSize < Header.m_size - bytesWritten) ? maximumSegmentSize : Header.m_size - bytesWritten;
				s.Write(dataWriteBuffer, bytesWritten, segmentSize);
				bytesWritten += segmentSize;
			}

			return bytesWritten;
		}

		// helper function to send all requested bytes, retrying with a growing delay when nothing was sent
		static bool SendAllBytes(Socket s, byte[] buffer, int offset, int size, SocketFlags flags)
		{
			// Counts consecutive zero-byte sends, and any progress resets the count. After ten in
			// a row, with sleeps of 10, 20 ... 100 ms (550 ms in all), the next pass closes the
			// socket and returns false whatever it sent. A socket error does the same at once.
			int retries = 0;
			int bytesSent = 0;
			while (bytesSent < size)
			{
				SocketError errorCode;
				int sent = s.Send(buffer, offset + bytesSent, size - bytesSent, flags, out errorCode);
				bytesSent += sent;
				if (errorCode != SocketError.Success || retries >= 10)
				{
					s.Close();
					return false;
				}
				if (sent == 0)
				{
					retries++;
					Thread.Sleep(10 * retries);
				}
				else
				{
					retries = 0;
				}
			}
			return true;
		}

        // helper function to ensure we receive the same number of bytes as requested
        static bool ReceivePacket(Socket s, byte[] packetbuffer, int offset, int size, out SocketError errorCode, out int returnBytesAssigned)
        {
            // Loops until size bytes arrive. A zero-byte receive, meaning the peer closed, or any
            // socket error closes the socket and returns false; returnBytesAssigned then says how
            // many bytes did arrive.
            errorCode = SocketError.Success;
            returnBytesAssigned = 0;
            while (returnBytesAssigned < size)
            {
                int bytesReturned = s.Receive(packetbuffer, offset + returnBytesAssigned, size - returnBytesAssigned, SocketFlags.None, out errorCode);
                returnBytesAssigned += bytesReturned;

                if (errorCode != SocketError.Success || bytesReturned == 0)
                {
                    s.Close();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the 4-byte header, validates it, then reads the rest of the packet. Every failure
        /// throws with sTaskDescription, or "Unknown Task" when it is null; decryption errors also
        /// throw from the constructor.
        /// </summary>
        public static SkytunnelPacket ReceiveFromSocketOrThrow(Socket s, ISkytunnelCryptoProvider cryptoTransform, string sTaskDescription)
        {
            var headerSize = 4;
            SocketError errorCode;
            int bytesReturned;
            byte[] headerbuf = new byte[headerSize];

            if (ReceivePacket(s, headerbuf, 0, headerSize, out errorCode, out bytesReturned) == false)
            {
                throw new Exception(string.Format("Failed to receive header in {0}. Socket errorcode {1}, bytes returned {2}", sTaskDescription ?? "Unknown Task", errorCode.ToString(), bytesReturned));
            }
            var h = IXLAVO.Util.Marshal.BytesToStruct<SKY_PACKET_HDR_T>(headerbuf);
            if (!HasValidSize(h))
            {
                s.Close();
                throw new Exception(string.Format("Invalid packet size {1} received in {0}", sTaskDescription ?? "Unknown Task", h.m_size));
            }
            // Array.Resize keeps the 4 header bytes and adds room for the body plus 16 extra
            // bytes, which decryption also runs over.
            Array.Resize(ref headerbuf, h.m_size + 16);
            int bytesReturned2;
            // m_size includes the header, so only m_size - 4 bytes remain.
            if (ReceivePacket(s, headerbuf, 4, h.m_size - 4, out errorCode, out bytesReturned2) == false)
            {
                throw new Exception(string.Format("Failed to receive payload in {0}. Errorcode {1}, Header Bytes {2}, Payload Bytes {3}", sTaskDescription ?? "Unknown Task", errorCode.ToString(), bytesReturned, bytesReturned2));
            }
            return new SkytunnelPacket(h, headerbuf, cryptoTransform);
        }

        /// <summary>
        /// Same flow as ReceiveFromSocketOrThrow, but returns null on socket or size failures; a
        /// CRC mismatch still throws from the constructor.
        /// </summary>
        public static SkytunnelPacket ReceiveFromSocket(Socket s, ISkytunnelCryptoProvider cryptoTransform = null)
        {
            var headerSize = 4;
            SocketError errorCode;
			int bytesReturned;
            byte[] headerbuf = new byte[headerSize];

			if (ReceivePacket(s, headerbuf, 0, headerSize, out errorCode, out bytesReturned) == false)
            {
                return null;
            }
            var h = IXLAVO.Util.Marshal.BytesToStruct<SKY_PACKET_HDR_T>(headerbuf);
            if (!HasValidSize(h))
            {
                s.Close();
                return null;
            }
            Array.Resize(ref headerbuf, h.m_size + 16);
			int bytesReturned2;
			if (ReceivePacket(s, headerbuf, 4, h.m_size - 4, out errorCode, out bytesReturned2) == false)
            {
                return null;
            }
            return new SkytunnelPacket(h, headerbuf, cryptoTransform);
        }

        /// <summary>
        /// Stream version of ReceiveFromSocket. On an invalid size it returns null without closing
        /// the stream, and the body loop accepts partial reads.
        /// </summary>
        public static SkytunnelPacket ReceiveFromStream(Stream s, ISkytunnelCryptoProvider cryptoTransform = null)
        {
            var headerSize = 4;
            byte[] headerbuf = new byte[headerSize];
            // Returns null when the header comes short, or when the stream ends before the body is in.
            if (s.Read(headerbuf, 0, headerbuf.Length) != headerbuf.Length)
            {
                return null;
            }
            var h = IXLAVO.Util.Marshal.BytesToStruct<SKY_PACKET_HDR_T>(headerbuf);
            if (!HasValidSize(h))
            {
                return null;
            }
            Array.Resize(ref headerbuf, h.m_size + 16);
            int dataSize = h.m_size - 4;
            int dataRead = 0;
            while (dataRead < dataSize)
            {
                int n = s.Read(headerbuf, 4 + dataRead, dataSize - dataRead);
                // A read of 0 means the stream has ended.
                if (n <= 0)
                {
                    return null;
                }
                dataRead += n;
            }
            return new SkytunnelPacket(h, headerbuf, cryptoTransform);
        }

		/// <summary>
		/// Creates a packet from Decrypted Data.
		/// </summary>
		public static SkytunnelPacket CreateFromDecryptedData(byte[] data)
		{
			// data must start with the header and be plaintext; no CRC is checked, and the array
			// is used directly as the packet buffer.
			var headerSize = 4;
			byte[] headerbuf = new byte[headerSize];
			Buffer.BlockCopy(data, 0, headerbuf, 0, 4);
			return new SkytunnelPacket(headerbuf.ByteArrayToStructure<SKY_PACKET_HDR_T>(), data);
		}

		/// <summary>
		/// Inserts a 25-byte extension block at offset 4 and moves the old body to offset 29.
		/// Encrypted example: m_size 20 with padding 2 gives 14 body bytes; adding the block makes
		/// 39, padding 9, new m_size 52 and PayloadLength 35. PayloadLength covers the block, so
		/// Payload and PayloadData start at the block after this call.
		/// </summary>
		public void AddExtension(SkytunnelPacketExtension packetExtension)
		{
			int origLength = m_decryptedBuffer.Length;
			Header.m_flags.HasPacketExtension = true;

			int newLength = -1;
			int nonEncryptedLength = -1;
			if (Header.m_flags.Encrypted == true)
			{
				// Body without padding, meaning payload plus the old CRC, whose value the next
				// send recomputes.
				nonEncryptedLength = Header.m_size - 4 - Header.m_flags.Padding;
				int newNonEncryptedLength = nonEncryptedLength + 25;
				Header.m_flags.Padding = CalculatePadding(newNonEncryptedLength);
				newLength = newNonEncryptedLength + Header.m_flags.Padding + 4;
				PayloadLength = newLength - 4 - Header.m_flags.Padding - 4;
			}
			else
			{
				// Unencrypted: the body is m_size - 4 and grows by 25 with no padding.
				newLength = Header.m_size + 25;
				nonEncryptedLength = Header.m_size - 4;
				PayloadLength = newLength - 4;
			}

			Header.m_size = (ushort)newLength;

			var tempCopy = new byte[origLength];
			Array.Copy(this.m_decryptedBuffer, tempCopy, origLength);
			m_decryptedBuffer = new byte[newLength];
			// The header is rewritten with HasPacketExtension set and the new size and padding.
			Array.Copy(Header.ToByteArray(), this.m_decryptedBuffer, 4);
			Array.Copy(tempCopy, 4, this.m_decryptedBuffer, 29, nonEncryptedLength);

			// Block layout: byte 4 holds 25, byte 5 the extension length, then its bytes from
			// offset 6; up to 23 bytes fit before the moved body at 29.
			m_decryptedBuffer[4] = 25;

			var ext = packetExtension.GetBytesWithoutPadding();
			m_decryptedBuffer[5] = (byte)ext.Length;
			Array.Copy(ext, 0, this.m_decryptedBuffer, 6, ext.Length);


			// Payload state is reset only if it had been loaded, and is then reloaded from the new
			// layout.
			if ((this.PayloadData != null) || this.m_payload.HasValue)
			{
				this.PayloadData = null;
				this.m_payload = null;
				// need to refresh the payload since we changed the data
				this.LoadPayload();
			}
		}
		/// <summary>
		/// Reverses AddExtension, using the block size read from offset 4. Encrypted example:
		/// m_size 52, padding 9 and block 25 give 14 body bytes, padding 2, m_size 20 and
		/// PayloadLength 10. Returns the parsed extension.
		/// </summary>
		public SkytunnelPacketExtension RemoveExtension()
		{
			Header.m_flags.HasPacketExtension = false;

			int origLength = m_decryptedBuffer.Length;

			// The extension is parsed from the current buffer before that buffer is replaced.
			var packetExtension = new SkytunnelPacketExtension(m_decryptedBuffer, 4);

			int newLength = -1;
			if (Header.m_flags.Encrypted == true)
			{
				int newNonEncryptedLength = Header.m_size - 4 - Header.m_flags.Padding - packetExtension.BlockSizeInBytes;
				Header.m_flags.Padding = CalculatePadding(newNonEncryptedLength);
				newLength = newNonEncryptedLength + Header.m_flags.Padding + 4;
				PayloadLength = newLength - 4 - Header.m_flags.Padding - 4;
			}
			else
			{
				newLength = Header.m_size - packetExtension.BlockSizeInBytes;
				PayloadLength = newLength - 4;
			}
			Header.m_size = (ushort)newLength;
			var tempCopy = new byte[origLength];
			Array.Copy(this.m_decryptedBuffer, tempCopy, origLength);
			m_decryptedBuffer = new byte[newLength];
			Array.Copy(Header.ToByteArray(), this.m_decryptedBuffer, 4);
			// Everything after the block moves back to offset 4. The copy length is the smaller of
			// the new buffer size and the old data left, which drops the old trailing bytes.
			Array.Copy(tempCopy, 4 + packetExtension.BlockSizeInBytes, this.m_decryptedBuffer, 4, Math.Min(m_decryptedBuffer.Length - 4, origLength - 4 - packetExtension.BlockSizeInBytes));

			if ((this.PayloadData != null) || this.m_payload.HasValue)
			{
				this.PayloadData = null;
				this.m_payload = null;
				// need to refresh the payload since we changed the data
				this.LoadPayload();
			}


			return packetExtension;
		}

		/// <summary>
		/// Prepares the buffer like SendToSocket, then copies the whole buffer into
		/// socketArgs.Buffer and sends from there. That buffer must be at least as long, otherwise
		/// ArgumentException is thrown. For received packets the checked length includes the 16
		/// extra bytes, though only m_size bytes are sent.
		/// </summary>
		public async Task<int> SendToSocketAsync(Socket s, SocketAsyncEventArgs socketArgs, ISkytunnelCryptoProvider txCrypto, int maximumSegmentSize = 0)
		{
			var hBytes = Header.ToByteArray();

			byte[] dataWriteBuffer;
			if (Header.m_flags.Encrypted && txCrypto != null)
			{
				Array.Copy(BitConverter.GetBytes(PanelCRC32.ComputeChecksum(m_decryptedBuffer, uint.MaxValue, 0x0, 4 + PayloadLength)), 0, m_decryptedBuffer, 4 + this.PayloadLength, 4);

				m_encryptedBuffer = new byte[m_decryptedBuffer.Length];
				txCrypto.Encrypt(m_decryptedBuffer, 4, m_decryptedBuffer.Length - 4, m_encryptedBuffer, 4);

				// COPY header back into encrypted packet buffer
				Buffer.BlockCopy(hBytes, 0, m_encryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_encryptedBuffer;
			}
			else
			{
				Buffer.BlockCopy(hBytes, 0, m_decryptedBuffer, 0, hBytes.Count());
				dataWriteBuffer = m_decryptedBuffer;
			}

			if(dataWriteBuffer.Length > socketArgs.Buffer.Length)
				throw new ArgumentException(string.Format("Socket's provided socketArgs has a buffer with size {0} which is insufficient for packet size {1}", socketArgs.Buffer.Length, dataWriteBuffer.Length));
			Buffer.BlockCopy(dataWriteBuffer, 0, socketArgs.Buffer, 0, dataWriteBuffer.Length);

			var bytesWritten = 0;
			while (bytesWritten < Header.m_size)
			{
				int segmentSize = (maximumSegmentSize > 0 && maximumSegmentSize < Header.m_size - bytesWritten) ? maximumSegmentSize : Header.m_size - bytesWritten;
				if (!await SendAllBytesAsync(s, socketArgs, bytesWritten, segmentSize, SocketFlags.None))
					return bytesWritten;
				bytesWritten += segmentSize;
			}
			return bytesWritten;
		}

		/// <summary>
		/// Same retry scheme as SendAllBytes, using Task.Delay; here only zero-byte sends count as
		/// failure, since no error code is checked.
		/// </summary>
		static async Task<bool> SendAllBytesAsync(Socket s, SocketAsyncEventArgs socketArgs, int offset, int size, SocketFlags flags)
		{
			int retries = 0;
			int bytesSent = 0;
			while (bytesSent < size)
			{
				var sent = await s.SendBytesAsync(socketArgs, offset + bytesSent, size - bytesSent);
				bytesSent += sent;
				if (retries >= 10)
				{
					s.Close();
					return false;
				}
				if (sent == 0)
				{
					retries++;
					await Task.Delay(10 * retries);
				}
				else
				{
					retries = 0;
				}
			}
			return true;
		}

		/// <summary>
		/// Fills socketArgs.Buffer from offset until size bytes arrive; a zero-byte read closes the
		/// socket and returns false.
		/// </summary>
		static async Task<bool> ReceiveBytes(Socket s, SocketAsyncEventArgs socketArgs, int offset, int size)
		{
			int returnBytesAssigned = 0;
			while (returnBytesAssigned < size)
			{
				var bytesRead = await s.ReceiveBytesAsync(socketArgs, offset + returnBytesAssigned, size - returnBytesAssigned);
				returnBytesAssigned += bytesRead;
				if (bytesRead == 0)
				{
					s.Close();
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Receives straight into socketArgs.Buffer, header at 0 and body at 4. The size check also
		/// rejects packets larger than that buffer.
		/// </summary>
		public static async Task<SkytunnelPacket> ReceiveFromSocketOrThrowAsync(Socket s, SocketAsyncEventArgs socketArgs, ISkytunnelCryptoProvider cryptoTransform, string sTaskDescription)
		{
			var responseReceived = await ReceiveBytes(s, socketArgs, 0, 4);
			if (responseReceived == false)
				throw new Exception(string.Format("Failed to receive header in {0}", sTaskDescription ?? "Unknown Task"));
			var h = socketArgs.Buffer.ByteArrayToStructure<SKY_PACKET_HDR_T>();
			if (!HasValidSize(h) || h.m_size > socketArgs.Buffer.Length)
			{
				s.Close();
				throw new Exception(string.Format("Invalid packet size {1} received in {0}", sTaskDescription ?? "Unknown Task", h.m_size));
			}
			responseReceived = await ReceiveBytes(s, socketArgs, 4, h.m_size - 4);
			if (responseReceived == false)
				throw new Exception(string.Format("Failed to receive header in {0}", sTaskDescription ?? "Unknown Task"));

			// Take copies m_size + 16 bytes, or up to the end of the buffer if it is shorter;
			// bytes past m_size are whatever the shared buffer already held.
			return new SkytunnelPacket(h, socketArgs.Buffer.Take(h.m_size + 16).ToArray(), cryptoTransform);
		}



		/// <summary>
		/// Same flow as ReceiveFromSocketOrThrowAsync, but returns null on every failure;
		/// exceptions, including a CRC mismatch, are logged and turned into null.
		/// </summary>
		public static async Task<SkytunnelPacket> ReceiveFromSocketAsync(Socket s, SocketAsyncEventArgs socketArgs, ISkytunnelCryptoProvider cryptoTransform = null, bool debug = false)
        {
            try
            {
                var count = Interlocked.Increment(ref m_identifier);
				int bytesReceived = 0;
                do
                {
					// Header reads loop until 4 bytes are in, since a receive may return fewer.
					var bytesRead = await s.ReceiveBytesAsync(socketArgs, bytesReceived, 4 - bytesReceived);
					if (bytesRead == 0)
                    {
						s.Close();
						return null;
                    }
					bytesReceived += bytesRead; 
                }
                while (bytesReceived < 4);

				var h = socketArgs.Buffer.ByteArrayToStructure<SKY_PACKET_HDR_T>();
				if (!HasValidSize(h) || h.m_size > socketArgs.Buffer.Length)
				{
					s.Close();
					return null;
				}
				if(debug)
					Log.Write(LogLevel.Info, "[{0}]: Starting for packet type {1}", count, h.m_type.ToString());

				// bytesReceived already counts the 4 header bytes, so the body lands in the shared
				// buffer right after them.
				while (bytesReceived < h.m_size)
				{
					var bytesRead = await s.ReceiveBytesAsync(socketArgs, bytesReceived, h.m_size - bytesReceived);
					if (bytesRead == 0)
					{
						s.Close();
						return null;
					}
					bytesReceived += bytesRead;
					if (debug && bytesReceived < h.m_size)
						Log.Write(LogLevel.Info, "[{0}]: Continue surpassed initial read: {1}. Size {2}", count, bytesReceived, h.m_size);
				}

				if (debug)
					Log.Write(LogLevel.Info, "[{0}]: Completed", count, bytesReceived);

                // ToArray copies out of the shared buffer, so the packet does not change when
                // socketArgs is reused.
                var b = socketArgs.Buffer.Take(h.m_size + 16).ToArray();

                return new SkytunnelPacket(h, b, cryptoTransform);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "ReceiveFromSocketAsync");
            }
            return null;
        }
    }
}
