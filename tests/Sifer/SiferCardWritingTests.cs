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
    }
}
