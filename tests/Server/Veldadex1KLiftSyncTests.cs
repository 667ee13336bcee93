using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The VELDADEX 1000 lift service's jobs that run without the lift system: the access log's
    /// session bookkeeping and the credential value the profile sync sends for a card.
    /// </summary>
    public class Veldadex1KLiftSyncTests
    {
        [Fact]
        public void AccessLog_OpenSessionIsKeptUntilItsCloseEntry_DuplicateOpenKeepsTheFirst()
        {
            var service = new VeldadexElevatorService2();
            var open = new SessionOpenLogEntry { SessionId = 5, UserId = 42, AreaId = 3 };

            service.HandleLogEntry(open);
            service.HandleLogEntry(new SessionOpenLogEntry { SessionId = 5, UserId = 7 });
            service.HandleLogEntry(new UnknownMediaLogEntry { AreaId = 3 });

            Assert.Single(service.SessionIdToLogEntry);
            Assert.Same(open, service.SessionIdToLogEntry[5]);

            service.HandleLogEntry(new SessionCloseLogEntry { AccessSessionId = 6 });
            Assert.Single(service.SessionIdToLogEntry);

            service.HandleLogEntry(new SessionCloseLogEntry { AccessSessionId = 5 });
            Assert.Empty(service.SessionIdToLogEntry);
        }

        [Fact]
        public void CardValue_PinGoesFirst_LongValuesKeepTheirTrailingBits()
        {
            Assert.Equal("1200012345", AccessProfileSync.GetCardValue(new Card { CardNumber = "00012345" }, "12", null));

            // A value with a hex length prefix: 0x1A = 26 bits, so the last 7 characters are kept.
            Assert.Equal("ABCDEF1", AccessProfileSync.ExtractCardValue("1A0000000000000000ABCDEF1"));
        }
    }
}
