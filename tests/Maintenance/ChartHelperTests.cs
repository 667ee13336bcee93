using System;
using App.Maintenance;
using Xunit;

namespace Security.Tests
{
    /// <summary>The histogram's duration text (036 ChartHelper).</summary>
    public class ChartHelperTests
    {
        [Fact]
        public void SpansOfAWeekOrMoreReadInWeeksAndDays()
        {
            Assert.Equal("2 weeks 0 days", ChartHelper.FormatDuration(TimeSpan.FromDays(14)));
            Assert.Equal("1 weeks 3 days", ChartHelper.FormatDuration(TimeSpan.FromDays(10)));
            Assert.Equal("3 days 0 hours", ChartHelper.FormatDuration(TimeSpan.FromDays(3)));
        }
    }
}
