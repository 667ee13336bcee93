/*
 * Supplies the ordering used to sort WellevioPacket values, testing each key only when every
 * earlier key is equal.
 */
using System.Collections.Generic;

namespace App
{
    public sealed class LogEntryComparer
        : IComparer<WellevioPacket>
    {
        public LogEntryComparer()
        {
        }

        /// <summary>
        /// Packets sort by Time, then by Direction, then by Sequence, then by SubPacketNumber.
        /// </summary>
        public int Compare(WellevioPacket l, WellevioPacket r)
        {
            if (l.Time != r.Time) {
                var olf = l.Time;
                return olf.CompareTo(r.Time);
            }
            // When Times match, a packet whose Direction differs from its type's default value
            // sorts before one that holds the default.
            if (l.Direction != r.Direction) {
                    if (l.Direction != default)
                        return -1;
                    else
                        return 1;
            }

            int olfi;
            if (l.Sequence != r.Sequence) {
                olfi = l.Sequence;
                return olfi.CompareTo(r.Sequence);
            }
	            // Time, Direction and Sequence all tie here, so SubPacketNumber alone decides, and
	            // 0 comes back only on a full tie.
	            olfi = l.SubPacketNumber;
	            return olfi.CompareTo(r.SubPacketNumber);
        }

    }
}
