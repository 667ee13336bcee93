using System;
using System.Collections.Generic;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The period rows of the schedule editor (EditSchedulePeriodsControl): a schedule always edits
    /// four periods, so a shorter list is padded with empty ones in place and its own periods keep
    /// their rows; a schedule without periods clears the rows.
    /// </summary>
    public class EditSchedulePeriodsControlTests
    {
        [Fact]
        public void ShortListIsPaddedToFourKeepingItsPeriods()
        {
            var morning = new TimePeriodElement { StartTime = TimeSpan.FromHours(8), EndTime = TimeSpan.FromHours(12) };
            var periods = new List<TimePeriodElement> { morning };
            using (var editor = new EditSchedulePeriodsControl())
            {
                editor.DataSource = periods;

                Assert.Same(periods, editor.DataSource);
                Assert.Equal(4, periods.Count);
                Assert.Same(morning, periods[0]);
                Assert.All(periods, p => Assert.NotNull(p));
            }
        }

        [Fact]
        public void NoPeriodsClearsTheRows()
        {
            using (var editor = new EditSchedulePeriodsControl())
            {
                editor.DataSource = new List<TimePeriodElement>();
                editor.DataSource = null;

                Assert.Null(editor.DataSource);
            }
        }
    }
}
