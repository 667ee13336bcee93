using System;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>The review cache's de-duplication window: timestamps are rounded down to the allowance's whole seconds.</summary>
    public class ReviewCacheClockDriftTests
    {
        [Fact]
        public void ApplyClockDriftRoundsDownToTheAllowanceAndLeavesSentinelsAlone()
        {
            var t = new DateTime(2026, 5, 6, 7, 8, 13, 250);

            Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 10, 250), ReviewCache<Review>.ApplyClockDrift(t, TimeSpan.FromSeconds(5)));
            Assert.Equal(t, ReviewCache<Review>.ApplyClockDrift(t, TimeSpan.FromSeconds(1)));
            Assert.Equal(t, ReviewCache<Review>.ApplyClockDrift(t, TimeSpan.Zero));
            Assert.Equal(DateTime.MinValue, ReviewCache<Review>.ApplyClockDrift(DateTime.MinValue, TimeSpan.FromSeconds(5)));
        }
    }
}
