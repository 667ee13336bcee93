using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.GuardTour;
using Xunit;

namespace Security.Tests
{
    public class ContextDescriptorTests
    {
        [Fact]
        public void GuardTourTimeFieldReadsWhenItOccurred()
        {
            var occurred = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.Zero);
            var context = new GuardTourContext(new GuardTourInstance(), null, occurred);

            var field = GuardTourContext.GetPropertyDescriptors().Single(d => d.PropertyType == typeof(DateTimeOffset));

            Assert.Equal(occurred, field.GetValue(context));
        }

        [Fact]
        public void IntegrationEventDeviceFieldReadsTheDevice()
        {
            var camera = new CCTVCamera();
            var context = new IntegrationEventContext(camera, null, default(ReviewBase.Transitions), DateTimeOffset.Now, null);

            var field = IntegrationEventContext.GetPropertyDescriptors().Single(d => d.PropertyType == typeof(IntegratedDevice));

            Assert.Same(camera, field.GetValue(context));
        }
    }
}
