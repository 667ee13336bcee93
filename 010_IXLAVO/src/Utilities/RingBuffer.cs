/*
 * Keeps bytes in a fixed array as a first-in, first-out store. Write appends at m_end and Read
 * consumes from m_start, each copying in up to two pieces when the data wraps past the array end.
 * Both positions count modulo twice the capacity, so equal positions mean empty and positions one
 * capacity apart mean full.
 */
namespace Utilities
{
    using System;

    /// <summary>
    /// Implements a fixed size circular byte buffer.
    /// </summary>
    public class RingBuffer
    {
        #region Fields

        private byte[] m_buffer;

        /// <summary>
        /// m_start and m_end range from 0 to 2*capacity-1. ReadIndex and WriteIndex reduce them
        /// modulo capacity to get the array index.
        /// </summary>
        private int m_start;

        private int m_end;
        #endregion

        public RingBuffer(int capacity)
        {
            this.m_buffer = new byte[capacity];
        }

        public int WriteIndex
        {
            get
            {
                return m_end % this.m_buffer.Length;
            }
        }

        public int ReadIndex
        {
            get
            {
                return m_start % this.m_buffer.Length;
            }
        }

        public int Capacity
        {
            get
            {
                return this.m_buffer.Length;
            }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            var readReadableCount = Math.Min(count, this.AvailableCount);
            // With capacity 8, ReadIndex 6 and 4 bytes to read, readFromStart is 2, up to the
            // array end. After m_start advances, ReadIndex is 0, and readFromEnd copies the other
            // 2.
            var readFromStart = Math.Min(readReadableCount, this.m_buffer.Length - this.ReadIndex);
            var readFromEnd = readReadableCount - readFromStart;

            System.Array.Copy(this.m_buffer, this.ReadIndex, buffer, offset, readFromStart);
            CrossRollCheck(ref this.m_start, readFromStart);
                        
            System.Array.Copy(this.m_buffer, this.ReadIndex, buffer, offset + readFromStart, readFromEnd);
            CrossRollCheck(ref this.m_start, readFromEnd);

            return readReadableCount;
        }

        public int Write(byte[] buffer, int offset, int count)
        {
            var writeWritableCount = Math.Min(count, this.FreeSpace);
            var writeFromStart = Math.Min(writeWritableCount, this.m_buffer.Length - this.WriteIndex);
            var writeFromEnd = writeWritableCount - writeFromStart;

            System.Array.Copy(buffer, offset, this.m_buffer, this.WriteIndex, writeFromStart);
            CrossRollCheck(ref this.m_end, writeFromStart);

            System.Array.Copy(buffer, offset + writeFromStart, this.m_buffer, this.WriteIndex, writeFromEnd);
            CrossRollCheck(ref this.m_end, writeFromEnd);

            return writeWritableCount;
        }

        public int FreeSpace
        {
            get
            {
                return m_buffer.Length - AvailableCount;
            }
        }

        public int AvailableCount
        {
            get
            {
                // With capacity 4, m_start 6 and m_end 1, this gives (8-6+1)%8 = 3. When both
                // positions are equal it gives 0.
                if (this.m_end <= this.m_start)
                {
                    return (this.m_buffer.Length * 2 - this.m_start + this.m_end) % (2 * this.m_buffer.Length);
                }
                else
                {
                    return this.m_end - this.m_start;
                }
            }
        }

        /// <summary>
        /// Wraps at twice the capacity, not at the capacity, so a full buffer stays distinct from
        /// an empty one.
        /// </summary>
        private void CrossRollCheck(ref int offset, int increment)
        {
            offset = (offset + increment) % (2 * this.m_buffer.Length);
        }
    }
}
