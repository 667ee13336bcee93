/*
 * Converts structs to and from raw bytes by passing them through a temporary unmanaged buffer
 * sized by Marshal.SizeOf. ToBytes copies a struct out. FromBytes reads one from an array starting
 * at an offset, and FromByteSegments reads one from a list of array segments laid end to end. Both
 * reading methods first allocate a zero-filled array of the struct's size, so short input leaves
 * the missing trailing bytes as zero.
 */
namespace Utilities {
  public static class StructMarshaler {
    public static byte[] ToBytes<T>(T structure) where T: struct {
      int size = System.Runtime.InteropServices.Marshal.SizeOf<T>(structure);
      System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
      System.Runtime.InteropServices.Marshal.StructureToPtr<T>(structure, buffer, false);
      byte[] bytes = new byte[size];
      System.Runtime.InteropServices.Marshal.Copy(buffer, bytes, 0, size);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
      return bytes;
    }
    public static T FromBytes<T>(byte[] data, int offset = 0) where T: struct {
      int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof (T));
      byte[] bytes = new byte[size];
      // When fewer than size bytes remain after offset, only the remaining bytes are copied. For a
      // 16-byte struct, a 10-byte array read at offset 4 copies 6 bytes, and the last 10 stay
      // zero.
      if (data.Length - offset < size) {
        System.Array.Copy(
          data,
          offset,
          bytes,
          0,
          data.Length - offset);
      } else {{
        System.Array.Copy(
          data,
          offset,
          bytes,
          0,
          size);
      }}
      System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
      System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buffer, size);
      T result
       = (T) System.Runtime.InteropServices.Marshal.PtrToStructure(
       buffer,
       typeof (T));
      System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
      return result;
    }
    public static T FromByteSegments<T>(System.Collections.Generic.IList<System.ArraySegment<byte>> segments) where T: struct {
      int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof (T));
      byte[] bytes = new byte[size];
      System.IntPtr buffer;
      int index = 0;
      int position = 0;
      // Segments are used in order until the struct is full or the list runs out; position counts
      // how many bytes of the struct are filled so far.
      while (position < size && index < segments.Count ) {
        System.ArraySegment<byte> segment = segments[index];
        // A segment smaller than the remaining space is copied whole; otherwise only the bytes
        // still needed are taken. Example: for size 8 with segments of 3 and 10 bytes, 3 bytes are
        // copied, then 5 of the 10.
        if (segment.Count < size - position) {{
          ((System.Collections.Generic.ICollection<byte>) segment).CopyTo(bytes, position);
        }} else {{
          System.Array.Copy(segment.Array, segment.Offset, bytes, position, size - position);
        }}
        // position grows by the whole segment length even when only part of it was used, which
        // ends the loop once the struct is full.
        position += segment.Count;
        ++index;
      }
      buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
      System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buffer, size);
      T result
       = (T) System.Runtime.InteropServices.Marshal.PtrToStructure(
       buffer,
       typeof (T));
      System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
      return result;
    }
  }
}
