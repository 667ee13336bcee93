/*
 * Frames a byte payload with a four-byte checksum and checks such frames when they come back. The
 * checksum is the first four bytes of the payload's SHA-256 hash, read as an int. AppendChecksum
 * writes that value after the payload. VerifyChecksum splits it off and recomputes it through the
 * same VerifyData, so a frame passes only if the payload bytes are unchanged. The two transform
 * helpers run a whole buffer through an ICryptoTransform in one final-block call.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Singletons
{
    public static class ChecksumCipher
    {

        public static byte[] AppendChecksum(byte[] payload)
        {
            // BitConverter.GetBytes on an int always yields four bytes, which is the fixed trailer
            // length both methods assume.
            byte[] signedChecksum = BitConverter.GetBytes(VerifyData(payload));
            byte[] data;

            // The capacity is the exact final size, so a 10-byte payload gives a 14-byte result.
            using (var stream = new MemoryStream(payload.Length + 4))
            {
                stream.Write(payload, 0, payload.Length);
                stream.Write(signedChecksum, 0, 4);
                stream.Flush();
                data = stream.ToArray();
                stream.Close();
            }
            return data;
        }

        public static bool VerifyChecksum(byte[] payloadAndSignedCheckSum, out byte[] payload)
        {
            // Input shorter than the trailer cannot hold a checksum, so the result is an empty
            // payload and false.
            if (payloadAndSignedCheckSum.Length < 4)
            {
                payload = new byte[0];
                return false;
            }

            // For a 14-byte input, bytes 0 to 9 become the payload and bytes 10 to 13 are read
            // back as the stored checksum.
            payload = new byte[payloadAndSignedCheckSum.Length - 4];
            Array.Copy(payloadAndSignedCheckSum, 0, payload, 0, payloadAndSignedCheckSum.Length - 4);

            return VerifyData(payload) == BitConverter.ToInt32(payloadAndSignedCheckSum, payloadAndSignedCheckSum.Length - 4);
        }

        public static byte[] ApplyTransform(byte[] inputData, ICryptoTransform transform)
        {
            return transform.TransformFinalBlock(inputData, 0, inputData.Length);
        }

        public static byte[] ApplyTransformCopy(byte[] inputData, ICryptoTransform transform)
        {
            return transform.TransformFinalBlock(inputData, 0, inputData.Length);
        }

        /// <summary>
        /// Returns the checksum of the data
        /// </summary>
        /// <param name="dataToSign"></param>
        /// <returns></returns>
        static int VerifyData(byte[] dataToSign)
        {
            var hashValue = new SHA256Managed();

            byte[] signedChecksum = hashValue.ComputeHash(dataToSign);
            // Only the first 4 of the 32 hash bytes are kept, so the checksum is a 32-bit value.
            return BitConverter.ToInt32(signedChecksum, 0);
        }
    }
}
