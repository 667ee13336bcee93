using System;
using App.Schematics;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The duration entry the client's editors read through TimeSpanParser (time zone and timed
    /// action fields): over-range parts carry over, and bad input becomes zero rather than an error.
    /// </summary>
    public class EditorTimeEntryTests
    {
        [Fact]
        public void OverRangeHoursCarryIntoDaysAndBareNumbersAreMilliseconds()
        {
            Assert.Equal(new TimeSpan(1, 2, 3, 4), TimeSpanParser.ParseTimeSpan("1.02:03:04"));
            Assert.Equal(new TimeSpan(2, 1, 0, 0), TimeSpanParser.ParseTimeSpan("1.25:00:00"));
            Assert.Equal(TimeSpan.FromMilliseconds(100000000), TimeSpanParser.ParseTimeSpan("100000000"));
        }

        [Fact]
        public void HoursAndMinutesPastADayAreReadAsHoursAndMinutes()
        {
            Assert.Equal(new TimeSpan(25, 30, 0), TimeSpanParser.ParseTimeSpan("25:30"));
        }

        [Fact]
        public void UnreadableEntryGivesZero()
        {
            Assert.Equal(TimeSpan.Zero, TimeSpanParser.ParseTimeSpan("soon"));
            Assert.Equal(TimeSpan.Zero, TimeSpanParser.ParseTimeSpan("1.25:xx:00"));
        }
    }
}
