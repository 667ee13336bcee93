/*
 * Turns a SkytunnelEnvelope into a SessionHeader and a list of Frame objects. TryDecodeResponse
 * drives the whole path: it validates the envelope, decrypts its data through the injected
 * IPanelCrypto, and reads the session header. It then reads SubPacketCount sub-packets, each made
 * of a header and a body, and finally checks the trailing padding. Failures return false with a
 * formatted ErrorMessage instead of throwing. Reading the header overwrites FileHeader, and a
 * valid header also replaces ObjectsInDataStore, even if a later step fails.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// The data store that stores decrypted information
    /// </summary>
    public sealed class PacketDecoder
    {
        private readonly string fileName;
        private readonly IPanelCrypto panelCrypto;

        /// <summary>
        /// Stays null until TryDecodeResponse reads a valid session header. ObjectsInDataStore
        /// returns this list itself, not a copy.
        /// </summary>
        private List<Frame> frames;
        private SessionHeader sessionHeader;

        /// <summary>
        /// Cleared at the start of each TryDecodeResponse and passed by ref or out to the helpers.
        /// The sub-packet loop counts as successful only if it is still empty afterwards.
        /// </summary>
        public string ErrorMessage;
        private static bool decodingAllowed;

        /// <summary>
        /// Initializes the Data store
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="panelCrypto">panelCrypto</param>
        public PacketDecoder(string filename,
            IPanelCrypto panelCrypto)
        {
            fileName = filename;
            this.panelCrypto = panelCrypto;
        }

        /// <summary>
        /// Gets the objects in the DataStore
        /// </summary>
        public List<Frame> ObjectsInDataStore => frames;

        /// <summary>
        /// Gets the file header
        /// </summary>
        public SessionHeader FileHeader => sessionHeader;

        public static PacketHeader Parse(byte[] bytes, int position)
        {
            var header = new PacketHeader();
            header.ReadFrom(bytes, position);
            return header;
        }

        /// <summary>
        /// For V4 packets the serial number is the 8 bytes that begin 16 bytes before the end of
        /// Data. With 100 data bytes, it is read from indices 84 to 91. Other packet types return
        /// null.
        /// </summary>
        public static PanelSerialNumber ExtractSerialNumber(SkytunnelEnvelope envelope)
        {
            if(envelope.Header.PacketType == TCPIR_PKT_TYPE_T.V4)
            {
                var length = envelope.Data.Length - 16;
                var toCollect = new byte[8];
                Array.Copy(envelope.Data, length, toCollect, 0, toCollect.Length);
                return PanelSerialNumber.GetSerialNumber(toCollect, 0);
            }
            return null; 
        }

        public bool TryDecodeResponse(SkytunnelEnvelope envelope)
        {
            ErrorMessage = "";
            // When InstanceHolder1352.IsActive() returns true, decoding continues only if the
            // static decodingAllowed flag, shared by all instances, is set. Otherwise a warning is
            // logged and false is returned.
            if(InstanceHolder1352.IsActive())
            {
                if(!decodingAllowed)
                {
                    InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(LogLevel.Warning, StringTable.GetString(19910));
                    return false;
                }
            }
            if(!envelope.TryValidate(ref ErrorMessage))
            {
                ErrorMessage = string.Format(StringTable.GetString(20025),
                    fileName, ErrorMessage);
                return false;
            }           
            if(!TryDecrypt(envelope.Header, envelope.Data,
                out byte[] bytes, ref ErrorMessage))
            {
                ErrorMessage = string.Format(StringTable.GetString(20110),
                    fileName, ErrorMessage);
                return false;

            }
            var position = 0;
            // On success the out message from TryReadHeader is empty, and the check after the loop
            // relies on that.
            if(!TryReadHeader(bytes, ref position, out sessionHeader, out ErrorMessage))
            {
                return false;
            }
            frames = new List<Frame>();

            // Each pass reads a sub-packet header, which advances position past it, then copies a
            // body of Size minus HeaderSize bytes into a new Frame and advances past that body.
            // Any failure breaks out with ErrorMessage set, so frames already added stay in the
            // list while the method returns false.
            while(frames.Count < sessionHeader.SubPacketCount)
            {
                if(!TryReadRecord(bytes, ref position, out SubPacket subPacket, out ErrorMessage)) break;
                int objectSizeInBytes = subPacket.Size - SubPacket.HeaderSize;
                // A body longer than the remaining bytes ends decoding here instead of reading
                // past the buffer.
                if(bytes.Length - position < objectSizeInBytes)
                {
                    ErrorMessage = string.Format(StringTable.GetString(20189), bytes.Length - position,
                        subPacket.Command, subPacket.Size, fileName);
                    break;
                }
                byte[] collectedBytes = new byte[objectSizeInBytes];
                Array.Copy(bytes, position, collectedBytes, 0, objectSizeInBytes);

                Frame frame = new Frame(subPacket, collectedBytes);
                frame.PanelVersion = envelope.PanelVersion;
                frames.Add(frame);
                position += objectSizeInBytes;
            }
            if("" != ErrorMessage)
            {
                return false;
            }
            if(bytes.Length - position < 4)
            {
                ErrorMessage = string.Format(StringTable.GetString(20373),
                    fileName, frames.Count);
                return false;
            }
            var startPosition = position;
            // The padding must start with 0x80 and contain only zeros up to the checked end.
            if(bytes[position] != 0X80)
            {
                ErrorMessage = string.Format(StringTable.GetString(20583),
                    fileName, bytes[position], frames.Count);
                return false;
            }
            ++position;
            // For V3 and V4, the last 16 bytes are the block that TryDecrypt appended unchanged
            // after the decrypted data, so the zero check leaves them out.
            int panelMasterKeyLengthToCheck = bytes.Length;
            if(envelope.Header.PacketType == TCPIR_PKT_TYPE_T.V3)
                panelMasterKeyLengthToCheck -= 16;
            if(envelope.Header.PacketType == TCPIR_PKT_TYPE_T.V4)
                panelMasterKeyLengthToCheck -= 16;
            for(; position < panelMasterKeyLengthToCheck; ++position)
            {
                if(bytes[position] != 0)
                {
                    ErrorMessage = string.Format(StringTable.GetString(20813),
                        fileName, position - startPosition + 1, bytes[position], frames.Count);
                    return false;
                }
            }
            return true;
        }

        private static bool ValidateHeader(SessionHeader fileHeader, ref string msg)
        {
            return fileHeader.Validate(ref msg);
        }

        private static bool ValidateRecord(SubPacket subPacket, ref string msg)
        {
            if(!subPacket.Validate(ref msg)) return false;

            return true;
        }

        /// <summary>
        /// For V3 and V4, the last 16 bytes of fileData are withheld from panelCrypto and then
        /// appended unchanged to its output. Offsets counted from the end, such as the padding
        /// limit and ExtractSerialNumber, therefore still line up. Data of 16 bytes or fewer is
        /// rejected for those types. Any exception becomes msg with a false return.
        /// </summary>
        private bool TryDecrypt(PacketHeader header, byte[] fileData, out byte[] decryptedFileData, ref string msg)
        {
            decryptedFileData = null;

            byte[] encryptedBytes = fileData;
            if(header.PacketType == TCPIR_PKT_TYPE_T.V4)
            {
                if (fileData.Length <= 16)
                {
                    msg = StringTable.GetString(21047);
                    return false;
                }
                var bytesNoIV = new byte[fileData.Length - 16];
                // This Array.Copy overload copies from index 0, so only the trailing 16 bytes are
                // dropped.
                Array.Copy(fileData, bytesNoIV, bytesNoIV.Length);
                encryptedBytes = bytesNoIV;
            }

            if(header.PacketType == TCPIR_PKT_TYPE_T.V3)
            {
                if (fileData.Length <= 16)
                {
                    msg = StringTable.GetString(21047);
                    return false;
                }
                var bytesNoIV = new byte[fileData.Length - 16];
                Array.Copy(fileData, bytesNoIV, bytesNoIV.Length);
                encryptedBytes = bytesNoIV;
            }

            try
            {
                // The output of TryEncryptSegment is used as the decoded payload, and
                // header.PaddingByteCount is passed along with the input.
                if (!panelCrypto.TryEncryptSegment(encryptedBytes, out byte[] decryptedBytes, header.PaddingByteCount))
                {
                    msg = StringTable.GetString(21080);
                    return false;
                }

                decryptedFileData = decryptedBytes;
                if(header.PacketType == TCPIR_PKT_TYPE_T.V4)
                {
                    var appendedBytes = new byte[decryptedBytes.Length + 16];
                    Array.Copy(decryptedBytes, appendedBytes, decryptedBytes.Length);
                    Array.Copy(fileData, encryptedBytes.Length, appendedBytes, decryptedBytes.Length, 16);
                    decryptedFileData = appendedBytes;
                }

                if(header.PacketType == TCPIR_PKT_TYPE_T.V3)
                {
                    var appendedBytes = new byte[decryptedBytes.Length + 16];
                    Array.Copy(decryptedBytes, appendedBytes, decryptedBytes.Length);
                    Array.Copy(fileData, encryptedBytes.Length, appendedBytes, decryptedBytes.Length, 16);
                    decryptedFileData = appendedBytes;
                }
                return true;
            }
            catch(Exception ex)
            {
                msg = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Advances position by SessionHeader.HeaderSize only on success. Exceptions from ReadFrom
        /// and validation failures are both returned through msg.
        /// </summary>
        internal static bool TryReadHeader(byte[] manyBytes, ref int position, out SessionHeader fileHeader, out string msg)
        {
            fileHeader = new SessionHeader();
            msg = "";
            try
            {
                fileHeader.ReadFrom(manyBytes, position);
            }
            catch(Exception ex)
            {
                msg = string.Format(StringTable.GetString(21125), ex.ToString());
                return false;
            }

            if(!ValidateHeader(fileHeader, ref msg))
            {
                msg = string.Format(StringTable.GetString(21202), msg);
                return false;
            }


            position = position + SessionHeader.HeaderSize;
            return true;
        }

        /// <summary>
        /// Checks that a complete sub-packet header remains before reading it, then validates it.
        /// position advances past the header only, and the caller consumes the body.
        /// </summary>
        internal static bool TryReadRecord(byte[] manyBytes, ref int position, out SubPacket subPacket, out string msg)
        {
            subPacket = new SubPacket();
            msg = "";
            if(manyBytes.Length - position < SubPacket.HeaderSize)
            {
                msg = StringTable.GetString(21301);
                return false;
            }

            subPacket.ReadFrom(manyBytes, position);

            string infomsg = "";
            if(!ValidateRecord(subPacket, ref infomsg))
            {
                msg = string.Format(StringTable.GetString(21394), infomsg);
                return false;
            }

            position = position + SubPacket.HeaderSize;
            return true;
        }
    }
}
