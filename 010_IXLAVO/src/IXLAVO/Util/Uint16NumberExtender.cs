/*
 * Widens wrapping 16-bit sequence numbers into a running 64-bit count, under a lock.
 */
using System;

namespace IXLAVO.Util
{
	public class Uint16NumberExtender
	{
		public Uint16NumberExtender() => SyncObject = new object();

		public Uint16NumberExtender(string name) : this() => this.name = name;

        public object SyncObject
		{
			get
			{
				return syncObject;
			}
			private set
			{
				syncObject = value;
			}
		}

		/// <summary>
		/// Example: after 65530, a 5 is a wrap and gives 65541. A late 65532 that follows is more
		/// than 49153 ahead, so it returns 65532 and leaves lastSequence unchanged.
		/// </summary>
		public long ExtendRxSequence(ushort seq)
		{
			lock (SyncObject)
			{
				if (seq < lastSequence && lastSequence - seq < 16383)
				{
					Console.WriteLine(Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17365), lastSequence, seq);
				}
				else if (seq < lastSequence)
				{
					highPart += 1L;
				}
				else if (highPart > 0L && seq - lastSequence > 65536 - 16383)
				{
					return (highPart - 1L) << 16 | (long)((ulong)seq);
				}
				lastSequence = seq;
				return highPart << 16 | (long)((ulong)seq);
			}
		}

        private string name;

		private long highPart;

		private ushort lastSequence;

		private object syncObject;
	}
}
