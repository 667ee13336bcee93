using System;
using SIFERHardwareInterface;
using Xunit;

namespace Security.Tests.Sifer
{
    public class SiferCardWritingTests
    {
        [Fact]
        public void ProgrammingACardRejectsBadSiteCodesBeforeTalkingToTheReader()
        {
            var reader = new SiferHardwareConnection();
            Assert.Throws<ArgumentException>(() => reader.ProgramSiteCodeCard("16777216", "1", false));
            Assert.Throws<ArgumentException>(() => reader.ProgramCustomSiteCodeCard("1", "1", "1050", "1", null));
            Assert.Throws<ArgumentException>(() => reader.ProgramSiteCodeCard("12", "card", false));
        }

        [Fact]
        public void CardNumberWithItsTopBitSetReadsAsAPositiveNumber()
        {
            // Card number bytes 0..3 little-endian (0x80000000), then site code bytes 4..6.
            var card = new CardIdentifiedEventArgs { SiferData = "00000080040100" };
            Assert.Equal(2147483648UL, card.DataAsCardNumber);
        }
    }
}
