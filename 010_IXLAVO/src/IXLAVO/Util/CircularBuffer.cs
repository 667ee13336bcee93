using System;
using System.Linq;
using System.Security.Policy;

namespace IXLAVO.Util;
/// <summary>
/// Circular buffer of bytes.
/// </summary>
public class CircularBuffer
{
    // Store our buffer (allocate size)
    byte[] Buffer;

    // Private class variables
    private int putIdx;
    /// <summary>
    /// putIdx and getIdx run over 0 to 2*size-1 instead of 0 to size-1. This way equal indices mean
    /// empty, while a difference of size means full. Example with size 4: put at 4 and get at 0
    /// gives 4 bytes readable.
    /// </summary>
    private int getIdx;

    /// <summary>
    /// Allocate buffer.
    /// </summary>
    public CircularBuffer(int size)
    {
        // The size must be positive. With zero, the modulo in the index properties divides by
        // zero.
        Buffer = new byte[size];
    }

    /// <summary>
    /// Gets the buffer index for putting data into this circular buffer.
    /// </summary>
    public int BuffIxPut { get { return putIdx % Buffer.Length; } }
    /// <summary>
    /// Gets the buffer index for getting data out of this circular buffer.
    /// </summary>
    public int BuffIxGet { get { return getIdx % Buffer.Length; } }
    public int BufferSize { get { return Buffer.Length; } }
    /// <summary>
    /// Get count bytes data from this circular buffer.
    /// </summary>
    public int Get(byte[] buffer, int offset, int count)
    {
        var _count = Math.Min(count, BytesCanGet);
        // A read that crosses the end of the array is split in two. With size 8, get at 6 and 5
        // bytes available, it copies 2 bytes from the end, then 3 from the start.
        var count0 = Math.Min(_count, Buffer.Length - BuffIxGet);
        var count1 = _count - count0;
        Array.Copy(Buffer, BuffIxGet, buffer, offset, count0);
        AdvancePutIndexByCount(ref getIdx, count0);
        // get remainder
        Array.Copy(Buffer, BuffIxGet, buffer, offset + count0, count1);
        AdvancePutIndexByCount(ref getIdx, count1);

        return _count;
    }
    /// <summary>
    /// Put data into this circular buffer.count bytes
    /// </summary>
    public int Put(byte[] buffer, int offset, int count)
    {
        // The amount written is capped at free space, so excess input is dropped. The return value
        // tells the caller how many bytes were actually stored.
        var _count = Math.Min(count, BytesCanPut);
        var count0 = Math.Min(_count, Buffer.Length - BuffIxPut);
        var count1 = _count - count0;
        Array.Copy(buffer, offset, Buffer, BuffIxPut, count0);
        AdvancePutIndexByCount(ref putIdx, count0);
        // Put remainder at start of buffer
        Array.Copy(buffer, offset + count0, Buffer, BuffIxPut, count1);
        AdvancePutIndexByCount(ref putIdx, count1);

        return _count;
    }

    /// <summary>
    /// HELPER function to get indices for get and put operations
    /// </summary>
    private void AdvancePutIndexByCount(ref int Idx, int count)
    {
        // Wrapping at 2*size keeps the extra lap bit that tells a full buffer from an empty one.
        Idx = (Idx + count) % (2 * Buffer.Length);
    }
    /// <summary>
    /// Gets the number of bytes that can be put into this circular buffer.
    /// </summary>
    public int BytesCanPut
    {
        get
        {
            return Buffer.Length - BytesCanGet;
        }
    }

    /// <summary>
    /// Gets the number of bytes that can be retrieved from this circular buffer.
    /// </summary>
    public int BytesCanGet
    {
        get
        {
            // Equal indices give (2n) % 2n = 0, i.e. empty. When put is behind get, it has wrapped
            // the doubled range, so 2n is added back.
            if (putIdx <= getIdx)
                return (Buffer.Length * 2 - getIdx + putIdx) % (Buffer.Length * 2);

            return putIdx - getIdx;
        }
    }
}
