using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    public class ConceptLegacyDirectEntryCodecTests
    {
        [Fact]
        public void MangleCardData_ShiftsTheCardBitsUpTo41AndKeepsTheLow40()
        {
            // 26-bit card data 0x2ABCDEF, right-aligned after the bit count in byte 0.
            var raw = new byte[] { 26, 0, 0, 0, 0, 0, 0, 0, 0x02, 0xAB, 0xCD, 0xEF };

            byte[] result = new ConceptLegacyDirectEntryCardDataCodec().MangleCardData(null, raw);

            // (0x2ABCDEF << 15) with the 41st bit dropped is 0x55E6F78000.
            Assert.Equal(new byte[] { 40, 0, 0, 0, 0, 0, 0, 0x55, 0xE6, 0xF7, 0x80, 0x00 }, result);
        }
    }
}
