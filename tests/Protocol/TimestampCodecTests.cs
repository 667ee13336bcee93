using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    public class TimestampCodecTests
    {
        // A time stamp as the messages carry it (Timestamp_t in set-time, panel-info, status and
        // review messages): written into the struct and read back through the packet codec.
        [Theory]
        [InlineData(2024, 5, 17, 13, 45, 12, 345, 10, 0)]
        [InlineData(2012, 1, 1, 0, 0, 0, 1, -5, -30)]
        [InlineData(2049, 12, 31, 23, 59, 59, 999, 5, 45)]
        public void TimestampStructReadsBackTheWrittenInstantAndOffset(int y, int mo, int d, int h, int mi, int s, int ms, int oh, int om)
        {
            var offset = new TimeSpan(oh, om, 0);
            var written = new DateTimeOffset(y, mo, d, h, mi, s, ms, offset);
            var stamp = new TSTAMP_T();

            Assert.True(PacketCodec.WriteTimestampStruct(written, ref stamp));
            DateTimeOffset read = PacketCodec.ReadTimestamp(stamp);

            Assert.Equal(written.UtcDateTime, read.UtcDateTime);
            Assert.Equal(offset, read.Offset);
        }

        [Fact]
        public void StructAndArrayWritersGiveTheSameWireBytes()
        {
            // 2049 is past 2^40 ms after 2010, so the carried bit 40 sits in the timezone byte.
            var when = new DateTimeOffset(2049, 6, 1, 8, 0, 0, TimeSpan.FromHours(10));
            var bytes = new byte[6];
            var stamp = new TSTAMP_T();

            Assert.True(PacketCodec.WriteBigEndian(when, bytes, 0));
            PacketCodec.WriteTimestampStruct(when, ref stamp);

            Assert.Equal(bytes, CommonBytes(stamp));
            Assert.Equal(0x80, bytes[5] & 0x80);
            Assert.Equal(when, PacketCodec.ReadTimestamp(bytes, 0));
        }

        static byte[] CommonBytes(TSTAMP_T stamp)
        {
            var b = new byte[6];
            Array.Copy(stamp.Clone_m_tick(0, 5), b, 5);
            b[5] = stamp.m_timezone;
            return b;
        }
    }
}
