using System;
using IXLAVO.Integriti.DbObjects.Controllers;
using Xunit;

namespace Security.Tests
{
    public class ControllerTimeZoneTests
    {
        [Fact]
        public void StoredZoneIsUsedAfterTheBlankZoneWasRead()
        {
            var controller = new UnknownThirdPartyController();
            Assert.Equal(TimeZoneInfo.Local.Id, controller.TimeZone.Id);

            var zone = TimeZoneInfo.CreateCustomTimeZone("Mend63 Zone", TimeSpan.FromMinutes(345), "Mend63 Zone", "Mend63 Zone");
            controller.TimeZoneSerialized = zone.ToSerializedString();

            Assert.Equal("Mend63 Zone", controller.TimeZone.Id);
        }
    }
}
