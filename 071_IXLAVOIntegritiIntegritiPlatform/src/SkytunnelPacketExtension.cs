/*
 * Parses and builds a packet extension block carrying an ASCII serial string. The buffer
 * constructor reads a block-size byte, then a data-length byte, then that many ASCII bytes. The
 * string constructor only stores the serial, which GetBytesWithoutPadding encodes back to bytes.
 */
using System;
using System.Text;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public sealed class SkytunnelPacketExtension
    {
        public const int DefaultBlockSizeInBytes = 25;

        public SkytunnelPacketExtension(string strRedSquareSerialNumber)
        {
            RedSquareSerialNumber = strRedSquareSerialNumber;
        }

        /// <summary>
        /// At the given index, the first byte is the block size, the second is the data length, and
        /// the data follows; e.g. [25, 3, 'A', 'B', 'C'] at index 0 gives BlockSizeInBytes 25 and
        /// serial "ABC".
        /// </summary>
        public SkytunnelPacketExtension(byte[] buffer, int indexOfWellevioPacketExtensionBlock)
        {
            BlockSizeInBytes = buffer[indexOfWellevioPacketExtensionBlock];

            int intLengthOfOData = buffer[indexOfWellevioPacketExtensionBlock+ 1];

            // Rejects a length larger than the bytes after the two header bytes; in the example, 3
            // > 5 - 2 is false, so it passes.
            if (intLengthOfOData > buffer.Length - (indexOfWellevioPacketExtensionBlock + 2))
            {
                throw new ArgumentException("The packet extension data length exceeds the size of the buffer.", nameof(buffer));
            }

            byte[] arrOData = new byte[intLengthOfOData];

            Array.Copy(buffer, indexOfWellevioPacketExtensionBlock + 2, arrOData, 0, intLengthOfOData);

            RedSquareSerialNumber = Encoding.ASCII.GetString(arrOData);
        }

        public string RedSquareSerialNumber { get; private set; }
        public int BlockSizeInBytes { get; private set; }
        /// <summary>
        /// The character count equals the byte count because ASCII encodes one byte per character.
        /// </summary>
        public int LengthODataWithoutPadding
        {
            get { return RedSquareSerialNumber.Length; }
        }


        public byte[] GetBytesWithoutPadding()
        {
            return Encoding.ASCII.GetBytes(RedSquareSerialNumber);
        }
    }
}
