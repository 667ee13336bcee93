using System;
using App.Schematics;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The date range dialog's presets (DateTimeRangeForm.GetRangeKind): a range from the first of
    /// this month at the site start time to its last day at the site end time is This Month.
    /// </summary>
    public class DateTimeRangePresetTests
    {
        [Fact]
        public void ThisMonthWithDefaultSiteHoursIsRecognised()
        {
            var now = DateTime.Now;
            var first = new DateTime(now.Year, now.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);

            var kind = DateTimeRangeForm.GetRangeKind(first.AddHours(8), last.AddHours(18), null, null);

            Assert.Equal(DateTimeRangeForm.RangePreset.ThisMonth, kind);
        }
    }
}
