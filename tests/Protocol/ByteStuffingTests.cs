using System;
using System.Linq;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    public class ByteStuffingTests
    {
        // Zero runs of 1, 2, 3 and 300 bytes (the last split over two 0xFE groups), literal 0xFE
        // bytes and ordinary bytes.
        static readonly byte[] Sample = new byte[] { 1, 0, 2, 0, 0, 3, 0, 0, 0, 0xFE, 4, 0xFE, 0xFE }
            .Concat(new byte[300]).Concat(new byte[] { 0xFD, 0x80 }).ToArray();

        [Fact]
        public void StuffedBytesDecodeBackToTheOriginal()
        {
            var stuffed = new byte[ByteStuffing.CountStuffedLength(Sample, 0)];
            int written = 0;
            ByteStuffing.StuffBytes(Sample, 0, stuffed, ref written);
            Assert.Equal(stuffed.Length, written);
            Assert.True(stuffed.Length < Sample.Length);

            Assert.Equal(Sample.Length, ByteStuffing.CountDecodedLength(stuffed, 0, stuffed.Length));
            var decoded = new byte[Sample.Length];
            int read = 0;
            ByteStuffing.UnstuffBytes(stuffed, ref read, stuffed.Length, decoded, 0, true);
            Assert.Equal(stuffed.Length, read);
            Assert.Equal(Sample, decoded);
        }

        [Fact]
        public void EscapesAndShortZeroRunsAreWrittenAsTheProtocolSays()
        {
            var output = new byte[16];
            int written = 0;
            ByteStuffing.StuffBytes(new byte[] { 0, 0, 0xFE, 0, 0, 0, 7 }, 0, output, ref written);
            Assert.Equal(new byte[] { 0, 0, 0xFE, 0xFE, 0xFE, 3, 7 }, output.Take(written).ToArray());
        }

        [Fact]
        public void AnEscapeCutOffAtTheEndOfTheRangeIsRejected()
        {
            var stuffed = new byte[] { 5, 0xFE, 3 };
            int read = 0;
            Assert.Throws<IndexOutOfRangeException>(() => ByteStuffing.UnstuffBytes(stuffed, ref read, 2, new byte[8], 0, true));
            Assert.Throws<IndexOutOfRangeException>(() => ByteStuffing.CountDecodedLength(stuffed, 0, 2));
        }

        [Fact]
        public void BoundedDecodeStopsWhenAZeroRunFillsTheOutput()
        {
            var stuffed = new byte[] { 5, 0xFE, 10 };
            var output = new byte[4];
            int read = 0;
            ByteStuffing.UnstuffBytes(stuffed, ref read, stuffed.Length, output, 0, true);
            Assert.Equal(new byte[] { 5, 0, 0, 0 }, output);
        }

        [Fact]
        public void PaddingMayStartWith0x80ButMustOtherwiseBeZero()
        {
            Assert.True(ByteStuffing.IsPaddingValid(new byte[] { 9, 0x80, 0, 0 }, 1));
            Assert.True(ByteStuffing.IsPaddingValid(new byte[] { 0, 0, 0 }, 0));
            Assert.False(ByteStuffing.IsPaddingValid(new byte[] { 0x80, 0, 1 }, 0));
            Assert.False(ByteStuffing.IsPaddingValid(new byte[] { 0x81, 0 }, 0));
        }
    }
}
