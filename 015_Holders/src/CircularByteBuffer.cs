/*
 * Keeps bytes in a fixed array where Write adds them at writeIndex, Read takes them from
 * readIndex, and committedIndex marks how far Read may go. Bytes written past committedIndex can't
 * be read until SetCommittedIndex moves it forward, and RollbackWrite drops them. Write and Read
 * each copy in two pieces, so a span that crosses the end of the array carries on from index 0.
 */
namespace Holders
{
	/// <summary>
	/// A fixed-size circular byte buffer.
	/// </summary>
	internal sealed class CircularByteBuffer
	{
		private byte[] buffer;
		private int readIndex;
        private int writeIndex;
		/// <summary>
		/// End of the readable region: ContiguousReadLength counts only up to here, and
		/// RollbackWrite moves writeIndex back to it.
		/// </summary>
		private int committedIndex;
        public CircularByteBuffer(int capacity)
		{
			buffer = new byte[capacity];
		}
		public int WriteIndex => writeIndex;
		public int ReadIndex => readIndex;
		public int CommittedIndex => committedIndex;
		public int Capacity => buffer.Length;
		/// <summary>
		/// One slot is always left empty, so equal indices are never ambiguous. With capacity 8,
		/// Distance(2, 5) is 3, Distance(5, 2) is 5, and Distance(3, 3) is 0.
		/// </summary>
		public int ContiguousReadLength => Distance(readIndex, committedIndex);
		/// <summary>
		/// Free space is capacity minus the bytes from readIndex to writeIndex, minus the one slot
		/// kept empty. With capacity 8, readIndex 2 and writeIndex 5, this gives 8 - 3 - 1 = 4.
		/// </summary>
		public int ContiguousWriteLength => Capacity - Distance(readIndex, writeIndex) - 1;
		public int UncommittedLength => Distance(committedIndex, writeIndex);
		public int Write(byte[] source, int offset, int count)
		{
			int total = InternalSingletonHolder113.Run(count, ContiguousWriteLength);
			// secondPart is whatever of total that firstPart leaves. If the first Advance wraps
			// writeIndex to 0, the second copy starts at the front of the array.
			int firstPart = InternalSingletonHolder113.Run(total, buffer.Length - writeIndex);
			int secondPart = total - firstPart;
			Meadow.Run(buffer, writeIndex, source, offset, firstPart);
			Advance(ref writeIndex, firstPart);
			Meadow.Run(buffer, writeIndex, source, offset + firstPart, secondPart);
			Advance(ref writeIndex, secondPart);
			return total;
		}
		public void RollbackWrite()
		{
			writeIndex = committedIndex;
		}
		/// <summary>
		/// The index is stored without any range check. The return value only says whether it
		/// differed from the old value.
		/// </summary>
		public bool SetCommittedIndex(int index)
		{
			var changed = committedIndex != index;
            committedIndex = index;
			return changed;
		}
		public int Read(byte[] destination, int offset, int count)
		{
			int total = InternalSingletonHolder113.Run(count, ContiguousReadLength);
			int firstPart = InternalSingletonHolder113.Run(total, buffer.Length - readIndex);
			int secondPart = total - firstPart;
			Meadow.Run(destination, offset, buffer, readIndex, firstPart);
			Advance(ref readIndex, firstPart);
			Meadow.Run(destination, offset + firstPart, buffer, readIndex, secondPart);
			Advance(ref readIndex, secondPart);
			return total;
		}
		/// <summary>
		/// When from is greater than to, the span wraps past the end of the array and the two
		/// pieces are added together.
		/// </summary>
		private int Distance(int from, int to)
		{
			if (from > to)
				return Capacity - from + to;
			return to - from;
		}
		private void Advance(ref int index, int amount)
		{
			// The modulo wraps the index. With capacity 8, index 6 advanced by 3 becomes 1.
			index = (index + amount) % buffer.Length;
		}
	}
}
