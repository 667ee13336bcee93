/*
 * Converts fixed-width integers and six-byte timestamps to and from a caller's byte array at an
 * offset, and formats bytes as hex or printable text. The integer readers and writers wrap a
 * MemoryStream window on the array without copying it. They use BinaryReader or BinaryWriter and
 * change byte order only on big-endian hosts. They return 0 or false when too few bytes remain. A
 * timestamp is five big-endian bytes of milliseconds since 2010-01-01 UTC, then a timezone byte
 * holding 48 plus the offset in quarter hours, whose top bit carries bit 40 of the count. The
 * epoch and maximum builders write such bytes and decode them with ReadTimestamp, so the writers
 * and the reader must keep the same layout.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.IO;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed partial class PacketCodec
    {
        /// <summary>
        /// Equals the ASCII code of '0'; the timezone byte stores quarter hours plus this same 48,
        /// so a zero offset is stored as the character '0'.
        /// </summary>
        public const int AsciiZero = 48;
        /// <summary>
        /// Zero point of the millisecond count; the timestamp writers subtract it from the UTC
        /// instant, and ReadTimestamp adds the count to the same date and time.
        /// </summary>
        static public readonly DateTime Epoch = new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    #region Endian
        /// <summary>
        /// Reverses the bytes if necessary to process them in the remote machine 
        /// format.
        /// </summary>
        static public void ReverseIfBigEndian(Byte[] c)
        {
            // Only big-endian hosts are changed; on little-endian hosts the array already matches
            // the order BinaryReader and BinaryWriter use.
            if (!BitConverter.IsLittleEndian)
            {
                Bits.ReverseByteArrayInPlace(c);
            }
        }

        /// <summary>
        /// Reverses the bytes c[d..d+e) if necessary to process them in the remote machine format.
        /// </summary>
        static public void ReverseIfBigEndian(Byte[] c, int d, int e)
        {
            // Reverses just e bytes from index d, so the rest of a packet stays as it is; the
            // writers use it to turn BinaryWriter output around on big-endian hosts.
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(c, d, e);
            }
        }
    #endregion Endian
    #region ConvertAny (All)
        /// <summary>
        /// Reads a 16-bit value with a BinaryReader over a MemoryStream.
        /// </summary>
        static public Int16 ReadInt16BigEndian(Byte[] c, int d)
        {
            // Returns 0 rather than throwing when the offset is past the end or fewer than two
            // bytes remain, so a stored zero and a short buffer look alike; a negative offset
            // still reaches MemoryStream, which throws.
            if (c.Length < d)
                return 0;
            else if ((c.Length - d) < 2)
                return 0;

            Int16 e = 0;

            // BinaryReader reads least significant byte first, so bytes 34 12 give 0x1234.
            using (MemoryStream f = new MemoryStream(c, d, 2)) 
                    e = new BinaryReader(f).ReadInt16();

            // On little-endian hosts the value is returned as read, matching what
            // WriteBigEndian(Int16) stores on the same host.
            if (BitConverter.IsLittleEndian)
                return e;

            // Other hosts swap the two bytes: 0x1234 becomes 0x3412.
            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;

            return (Int16)((g << 8) | h);
        }

        static public Int32 ReadInt32BigEndian(Byte[] c, int d)
        {
            // Same short-buffer rule as the 16-bit reader, with four bytes needed.
            if (c.Length < d)
                return 0;
            else if ((c.Length - d) < 4)
                return 0;

            Int32 e = 0;

            using (MemoryStream f = new MemoryStream(c, d, 4))
                    e = new BinaryReader(f).ReadInt32();

            // Little-endian hosts return the value as read, so bytes 78 56 34 12 give 0x12345678.
            if (BitConverter.IsLittleEndian)
                return e;

            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;
            var i = (e & 0xFF0000) >> 16;
            // Shifting before masking keeps the sign bits of a negative value out of j.
            var j = (e >> 24) & 0xFF;

            return (g << 24) | (h << 16) | (i << 8) | j;
        }

        static public Int64 ReadInt64BigEndian(Byte[] c, int d)
        {
            // One check covers both an offset past the end and fewer than eight bytes left.
            if (c.Length < (d + 8))
                return 0;

            Int64 e = 0;
            using (MemoryStream f = new MemoryStream(c, d, 8))
                e = new BinaryReader(f).ReadInt64();

            if (BitConverter.IsLittleEndian)
                return e;

            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;
            var i = (e & 0xFF0000) >> 16;
            var j = (e >> 24) & 0xFF;
            var k = (e >> 32) & 0xFF;
            var l = (e >> 40) & 0xFF;
            var m = (e >> 48) & 0xFF;
            var n = (e >> 56) & 0xFF;

            // Reassembles the eight bytes in reverse order; g to n are longs, so shifts up to 56
            // stay within range.
            return (g << 56) | (h << 48) | (i << 40) | (j << 32) | (k << 24) | (l << 16) | (m << 8)
              | (n);
        }

        static public UInt16 ReadUInt16BigEndian(Byte[] c, int d)
        {
            // An offset past the end makes the difference negative, so this also returns 0.
            if (c.Length - d < 2)
                return 0;

            UInt16 e = 0;
            using (MemoryStream f = new MemoryStream(c, d, 2)) 
                    e = new BinaryReader(f).ReadUInt16();

            if (BitConverter.IsLittleEndian)
                return e;

            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;

            return (UInt16)((g << 8) | h);
        }

        static public UInt32 ReadUInt32BigEndian(Byte[] c, int d)
        {
            // Four bytes needed from the offset, otherwise 0.
            if (c.Length - d < 4)
                return 0;

            UInt32 e = 0;
            using (MemoryStream f = new MemoryStream(c, d, 4))
                    e = new BinaryReader(f).ReadUInt32();

            if (BitConverter.IsLittleEndian)
                return e;

            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;
            var i = (e & 0xFF0000) >> 16;
            var j = (e & unchecked((uint)0xFF000000)) >> 24;

            return (g << 24) | (h << 16) | (i << 8) | j;
        }

        static public UInt64 ReadUInt64BigEndian(Byte[] c, int d)
        {
            // Eight bytes needed from the offset, otherwise 0.
            if (c.Length < (d + 8))
                return 0;

            UInt64 e = 0;
            using (MemoryStream f = new MemoryStream(c, d, 8)) 
                    e = new BinaryReader(f).ReadUInt64();

            if (BitConverter.IsLittleEndian)
                return e;

            var g = e & 0xFF;
            var h = (e & 0xFF00) >> 8;
            var i = (e & 0xFF0000) >> 16;
            var j = (e & unchecked((ulong)0xFF000000)) >> 24;
            var k = (e >> 32) & 0xFF;
            var l = (e >> 40) & 0xFF;
            var m = (e >> 48) & 0xFF;
            var n = (e & unchecked((ulong)0xFF00000000000000)) >> 56;

            return (g << 56) | (h << 48) | (i << 40) | (j << 32) | (k << 24) | (l << 16) | (m << 8) | (n);
        }

        /// <summary>
        /// The real no-copy UTCW (not T) timestamp maker.
        /// </summary>
        /// <param name="c">The data to use to construct the timestamp.</param>
        /// <param name="d">The offset within the array</param>
        static public DateTimeOffset ReadTimestamp(Byte[] c, int d)
        {
            // With fewer than six bytes it returns the default DateTimeOffset, year 1 at zero
            // offset, instead of throwing.
            if (c.Length < (d + 6))
                return new DateTimeOffset();


            Int64 delayval = 0;
            // Builds a 40-bit count from bytes d to d+4, most significant first: 00 00 00 03 E8
            // gives 1000.
            for (int i = 0; i <= 4; i++)
            {
                delayval = delayval << 8;
                delayval = delayval + c[d + i];
            }
            // The top bit of the timezone byte carries bit 40 of the time value
            delayval = delayval | ((((long)(byte)(c[d + 5] & 0x80)) >> 7) << 40);

            // The count is milliseconds; times 10000 gives 100-nanosecond ticks, so 1000 is one
            // second.
            var longtime = delayval * 10000;

            // The date is Unspecified because DateTimeOffset rejects a UTC-kind DateTime paired
            // with a nonzero offset.
            DateTime newtime = new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Unspecified).Add(new TimeSpan(longtime));

            // Low seven bits less 48 count quarter hours: 0x38 gives 8 × 15 = 120 minutes, 0x28
            // gives -120. DateTimeOffset accepts at most 14 hours, so values above 104 make the
            // constructor below throw.
            int tzminutes = ((byte)((byte)c[d + 5] & 0x7f) - 48) * 15;

            TimeSpan ts = new TimeSpan();
            // For negative minutes both / and % are negative, so -30 becomes TimeSpan(0, -30, 0).
            ts = ts.Add(new TimeSpan(tzminutes / 60, tzminutes % 60, 0));


            // The count is UTC, so the offset is added for the local clock: 1000 ms with 0x38
            // yields 2010-01-01 02:00:01 +02:00.
            return new DateTimeOffset(newtime.Add(ts), ts); 
        }
    #endregion ConvertAny (All)
    #region Pod Value Convert
        static public Boolean WriteBigEndian(Int16 c, Byte[] d, int e)
        {
            // Returns false and writes nothing when fewer than two bytes fit after the offset; a
            // negative offset makes MemoryStream throw.
            if (d.Length - e < 2)
                return false;

            // A fixed two-byte window on the caller's array, so BinaryWriter writes straight into
            // it, least significant byte first.
            var m = new MemoryStream(d, e, 2);

            try { new BinaryWriter(m).Write(c); }
            finally { if(m!=null)m.Dispose();}
            // Only big-endian hosts reverse, so on little-endian hosts 0x1234 is stored as 34 12,
            // which ReadInt16BigEndian reads back.
            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 2);

            return true;
        }

        static public Boolean WriteBigEndian(Int32 c, Byte[] d, int e)
        {
            // Four bytes must fit, otherwise false.
            if (d.Length - e < 4)
                return false;

            var m = new MemoryStream(d, e, 4);
            try { new BinaryWriter(m).Write(c); }
            finally { if(m!=null)m.Dispose();};

            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 4);

            return true;
        }

        /// <param name="c">The value to convert to bytes</param>
        /// <param name="d">The destination array to place it in</param>
        /// <param name="e">The offset within the destination array</param>
        static public Boolean WriteBigEndian(Int64 c, Byte[] d, int e)
        {
            // Eight bytes must fit, otherwise false.
            if (d.Length - e < 8)
                return false;

            var m = new MemoryStream(d, e, 8);

            try { new BinaryWriter(m).Write(c);}
            finally {if(m!=null)m.Dispose();}

            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 8);

            return true;
        }

        static public Boolean WriteBigEndian(UInt16 c, Byte[] d, int e)
        {
            // Two bytes must fit, otherwise false.
            if (d.Length - e < 2)
                return false;

            var m = new MemoryStream(d, e, 2);

            try { new BinaryWriter(m).Write(c); }
            finally { if (m != null)m.Dispose();}

            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 2);

            return true;
        }

        static public Boolean WriteBigEndian(UInt32 c, Byte[] d, int e)
        {
            // Four bytes must fit, otherwise false.
            if (d.Length - e < 4)
                return false;

            var m = new MemoryStream(d, e, 4);

            try{new BinaryWriter(m).Write(c);}
            finally { if(m!=null)m.Dispose();}

            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 4);

            return true;
        }

        static public Boolean WriteBigEndian(UInt64 c, Byte[] d, int e)
        {
            // Eight bytes must fit, otherwise false.
            if (d.Length - e < 8)
                return false;

            var m = new MemoryStream(d, e, 8);

            try { new BinaryWriter(m).Write(c); }
            finally { if (m != null)m.Dispose();}

            if (!BitConverter.IsLittleEndian)
                ReverseIfBigEndian(d, e, 8);

            return true;
        }

        /// <summary>
        /// Toggles the most significant bit of the byte.
        /// </summary>
        static private Byte MSBAlter(Byte c)
        {
            // d is bit 7 of c inverted, and it replaces bit 7 while the low bits are kept: 0x38
            // becomes 0xB8, 0xB8 becomes 0x38.
            var d = (byte)(~c & 0x80);
            return (byte)((c & ~0x80) | d);
        }

        /// <summary>
        /// The real no-copy UTCW (not T) timestamp maker.
        /// </summary>
        static public Boolean WriteBigEndian(DateTimeOffset c, Byte[] d, int e)
        {
            // Six bytes are needed: five count bytes and the timezone byte.
            if (d.Length - e < 6)
                return false;

            // Uses the UTC instant, so one moment written at different offsets gives the same five
            // count bytes.
            TimeSpan testValue = c.ToUniversalTime() - Epoch;
            // Integer division drops sub-millisecond ticks.
            Int64 testValueMath = testValue.Ticks / 10000;
            byte addOne;
            // Fills d[e+4] down to d[e] from the low byte up, making the five bytes big-endian;
            // after five shifts, testValueMath holds bit 40 and above.
            for (int i = e + 4; i >= e; i--)
            {
                d[i] = (byte)(testValueMath % 256);
                testValueMath = testValueMath >> 8;
            }
            TimeSpan timezoneval = c.Offset;
            // Quarter hours plus 48: +02:00 gives 120 / 15 + 48 = 56. The division is in double
            // and the cast truncates, so any remainder below a quarter hour is lost.
            addOne = (byte)((timezoneval.TotalMinutes / 15) + 48);

            // Put in the odd bit - 40 bits for time stamp, one timezone based on multiples of 15 minutes...
            var offByOne = testValueMath & 0x1;
            // For offsets from -12 to +14 hours the byte is below 128, so toggling sets its top
            // bit, which ReadTimestamp reads as bit 40.
            if (offByOne != 0)
                addOne = MSBAlter(addOne);
            
            // Only bits 0 to 40 of the count are kept, limiting the range to under 2^41 ms, about
            // 69.7 years from the epoch.
            d[e + 5] = addOne;
            return true;
        }

        /// <summary>
        /// The real no-copy UTCW (not T) timestamp maker. Works for Timestamp_t types.
        /// </summary>
        static public Boolean WriteTimestampStruct(DateTimeOffset c, ref TSTAMP_T testTimestamp)
        {
            // Same encoding as the array writer, but with no length check and an unconditional
            // true result.
            TimeSpan testValue = c.ToUniversalTime() - Epoch;
            Int64 testValueMath = testValue.Ticks / 10000;
            Byte[] b = new byte[5];
            byte addOne;
            // b[0] receives the most significant byte of the 40-bit count.
            for (int i = 4; i >= 0; i--)
            {
                b[i] = (byte)(testValueMath % 256);
                testValueMath = testValueMath >> 8;
            }
            testTimestamp.SetArrayValue(b);
            TimeSpan timezoneval = c.Offset;
            addOne = (byte)((timezoneval.TotalMinutes / 15) + 48);

            // Put in the odd bit - 40 bits for time stamp, one timezone based on multiples of 15 minutes...
            var oddValue = testValueMath & 0x1;
            // Bit 40 is folded into the timezone byte's top bit, as in the array writer.
            if (oddValue != 0)
                addOne = MSBAlter(addOne);

            testTimestamp.m_timezone = addOne;
            return true;
        }


        /// <summary>
        /// Reads a Timestamp_t struct: its five tick bytes and timezone byte, as ReadTimestamp reads
        /// them from an array.
        /// </summary>
        static public DateTimeOffset ReadTimestamp(TSTAMP_T c)
        {
            Byte[] b = new Byte[6];
            // Array.Copy needs Clone_m_tick(0, 5) to return at least five bytes.
            Array.Copy(c.Clone_m_tick(0, 5), b, 5);
            b[5] = c.m_timezone;
            return ReadTimestamp(b, 0);
        }

    #endregion Pod Value Convert
    #region utilities
        /// <summary>
        /// A useful formatter
        /// </summary>
        static public String ToSpacedHex(Byte[] c)
        {
            return ToSpacedHex(c, 0, c.Length);
        }

        /// <summary>
        /// As above.
        /// </summary>
        static public String ToSpacedHex(Byte[] c, int d)
        {
            return ToSpacedHex(c, d, c.Length - d);
        }

        /// <summary>
        /// As above
        /// </summary>
        static public String ToSpacedHex(Byte[] c, int d, int e)
        {
            var w = "";
            // The loop also stops at the array end, so too large an e is clipped; an empty range
            // gives an empty string.
            for (int i = d; i < (d + e) && (i < c.Length); i++)
            {
                // A hyphen precedes every fourth byte after the first: 01 02 03 04 05 renders as
                // 01020304-05.
                if (d != i && (i - d) % 4 == 0)
                    w += string.Format("{0}", "-");
                w += string.Format("{0:X2}", c[i]);
            }
            return w;
        }

        static public String ToPrintableString(Byte[] c)
        {
            return ToPrintableString(c, 0, c.Length);
        }

        static public String ToPrintableString(Byte[] c, int d)
        {
            return ToPrintableString(c, d, c.Length - d);
        }

        static public String ToPrintableString(Byte[] c, int d, int e)
        {
            // Encoding.ASCII decodes bytes above 127 as '?', and the check below turns control
            // bytes under 32 into '.', so 41 00 42 FF renders as A.B?.
            var w = System.Text.Encoding.ASCII.GetChars(c, d, e);
            var a = "";
            for (int i = 0; i < w.Length; i++)
            {
                if (w[i] < 32 || w[i] > 127)
                    a += ".";
                else
                    a += w[i];
            }
            return a;
        }

        #endregion utilities
        #region generator functions
        static public DateTimeOffset RandomTimestamp(Random c)
        {
            int limitYears = 68;
            // Up to 68 × 365 - 1 days plus random hours, minutes, seconds and milliseconds; 68
            // years stays under the roughly 69.7 years the 41-bit count holds.
            TimeSpan yearAdd = new TimeSpan(c.Next(limitYears * 365), c.Next(24), c.Next(60),
                c.Next(60), c.Next(1000));

            // Random.Next excludes its upper bound, so offsets run from -12 to +13 whole hours.
            int timezonesign = c.Next(-12, 14);
            // Midnight on the local clock at that offset, so for +3 the UTC instant is 2009-12-31
            // 21:00.
            DateTimeOffset newTimestamp = new
                DateTimeOffset(2010, 1, 1, 0, 0, 0, new TimeSpan(timezonesign, 0, 0));

            return newTimestamp + yearAdd;
        }

        static public DateTimeOffset CreateEpochUtc()
        {
            // Offset zero gives timezone byte 48 and 2010-01-01 00:00:00 +00:00.
            return CreateEpochAtOffset(0);
        }

        static public DateTimeOffset CreateEpochLocal()
        {
            var newTimestamp = DateTimeOffset.Now;
            var i = newTimestamp.Offset;
            // Casting TotalHours truncates, so a +05:30 local offset becomes 5.
            return CreateEpochAtOffset((Int32)i.TotalHours);
        }

        static public DateTimeOffset CreateMaxUtc()
        {
            // 2^40 - 1 ms past the epoch, at offset zero.
            return CreateMaxAtOffset(0);
        }

        static public DateTimeOffset CreateEpochAtOffset(Int32 c)
        {
            // Only whole hours from -12 to +14 pass; others throw ArgumentOutOfRangeException with
            // the formatted value as parameter name.
            if (c < -12 || c > 14)
                throw new ArgumentOutOfRangeException(string.Format("{0:0,0}", c));

            byte[] test = new byte[6];
            test[0] = test[1] = test[2] = test[3] = test[4] = 0;
            // Hours × 4 are quarter hours, plus 48: -5 gives 28, +14 gives 104. With a zero count
            // the result is the epoch instant at that offset.
            test[5] = (byte)((c * 4) + 48);

            return ReadTimestamp(test,0);
        }

        static public DateTimeOffset CreateMaxUtcSigned()
        {
            return CreateMaxAtOffsetSigned(0);
        }

        static public DateTimeOffset CreateMaxLocalSigned()
        {
            var newTimestamp = DateTimeOffset.Now;
            var i = newTimestamp.Offset;
            // Local offset in whole hours, truncated as in CreateEpochLocal.
            return CreateMaxAtOffsetSigned((Int32)(i.TotalHours));
        }

        static public DateTimeOffset CreateMaxAtOffset(Int32 c)
        {
            if (c < -12 || c > 14)
                throw new ArgumentOutOfRangeException(string.Format("{0:0,0}", c));

            byte[] test = new byte[6];
            // Five 0xFF bytes with the top timezone bit clear give 2^40 - 1 ms, about 34.8 years
            // after the epoch, in late 2044 UTC.
            test[0] = test[1] = test[2] = test[3] = test[4] = 255;
            test[5] = (byte)((c * 4) + 48)        ;

            return ReadTimestamp(test,0);
        }

        static public DateTimeOffset CreateMaxAtOffsetSigned(Int32 c)
        {
            if (c < -12 || c > 14)
                throw new ArgumentOutOfRangeException(string.Format("{0:0,0}", c));

            byte[] test = new byte[6];
            test[0] = test[1] = test[2] = test[3] = test[4] = 255;
            // In an unchecked context, -20 becomes 236 and 236 + 48 casts back to 28, matching
            // CreateMaxAtOffset's byte.
            test[5] = (byte)(((byte)(c * 4) + 48));
            // Setting the top bit adds bit 40, giving 2^41 - 1 ms, about 69.7 years after the
            // epoch, in 2079 UTC.
            test[5] = MSBAlter(test[5]);

            return ReadTimestamp(test, 0);
        }
        #endregion
    }
}
