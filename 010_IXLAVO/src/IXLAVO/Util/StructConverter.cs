/*
 * Converts between blittable structs and byte buffers through Marshal. Each conversion goes
 * through a temporary unmanaged buffer of Marshal.SizeOf bytes, which is freed before the method
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Util
{
    public static class StructConverter
    {
        public static byte[] ToBytes<s_type>(s_type value) where s_type : struct
        {
            int length = Marshal.SizeOf<s_type>(value);
            IntPtr buffer = Marshal.AllocHGlobal(length);
            Marshal.StructureToPtr<s_type>(value, buffer, false);
            byte[] bytes = new byte[length];
            Marshal.Copy(buffer, bytes, 0, length);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>
        /// Reads Marshal.SizeOf bytes starting at offset. When fewer remain, only those are copied
        /// and the rest of the struct's bytes stay zero; for example, an 8-byte struct read from a
        /// 10-byte array at offset 4 gets 6 real bytes and 2 zero bytes. The offset must not exceed
        /// bytes.Length.
        /// </summary>
        public static s_type FromBytes<s_type>(byte[] bytes, int offset = 0) where s_type : struct
        {
            int length = Marshal.SizeOf(typeof(s_type));
            byte[] destinationArray = new byte[length];
            if (bytes.Length - offset < length)
                Array.Copy(bytes, offset, destinationArray, 0, bytes.Length - offset);
            else
                Array.Copy(bytes, offset, destinationArray, 0, length);
            IntPtr buffer = Marshal.AllocHGlobal(length);
            Marshal.Copy(destinationArray, 0, buffer, length);
            s_type structure = (s_type)Marshal.PtrToStructure(buffer, typeof(s_type));
            Marshal.FreeHGlobal(buffer);
            return structure;
        }

        /// <summary>
        /// Fills the struct from segments taken in order. A segment is copied whole while it fits,
        /// and only the needed prefix of the segment that completes the struct is copied. For
        /// example, with an 8-byte struct and segments of 3 and 10 bytes, 3 bytes are copied and
        /// then 5. Bytes the segments do not cover stay zero.
        /// </summary>
        public static s_type FromBytes<s_type>(IList<ArraySegment<byte>> buffers) where s_type : struct
        {
            int length = Marshal.SizeOf(typeof(s_type));
            byte[] destinationArray = new byte[length];
            int index1 = 0;
            int index2 = 0;
            while (index2 < length && index1 < buffers.Count)
            {
                ArraySegment<byte> buffer = buffers[index1];
                if (buffer.Count < length - index2)
                    ((ICollection<byte>)buffer).CopyTo(destinationArray, index2);
                else
                    Array.Copy(buffer.Array, buffer.Offset, destinationArray, index2, length - index2);
                // This advances by the full segment count even when only part was copied, which
                // ends the loop once the struct is filled.
                index2 += buffer.Count;
                ++index1;
            }
            IntPtr num = Marshal.AllocHGlobal(length);
            Marshal.Copy(destinationArray, 0, num, length);
            s_type structure = (s_type)Marshal.PtrToStructure(num, typeof(s_type));
            Marshal.FreeHGlobal(num);
            return structure;
        }
    }
}
