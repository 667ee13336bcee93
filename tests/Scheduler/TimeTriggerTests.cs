using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The next run time the scheduler asks each time trigger for (CalculateTriggerTimeAfter), in UTC.
    /// </summary>
    public class TimeTriggerTests
    {
        private static readonly DateTimeOffset Start = new DateTimeOffset(2024, 1, 7, 10, 0, 0, TimeSpan.Zero); // a Sunday

        [Fact]
        public void EveryOtherWeekRunsTwoWeeksAfterTheStart()
        {
            var trigger = new WeeklyTrigger { ClientTimeZoneInfo = TimeZoneInfo.Utc, TriggerStartDate = Start, RecurCount = 2, ValidDays = new List<DayOfWeek> { DayOfWeek.Sunday } };

            // Asked on the Sunday of the week in between, when it does not run, it names the Sunday after.
            Assert.Equal(Start.AddDays(14), trigger.CalculateTriggerTimeAfter(Start.AddDays(7).AddHours(1)));
        }

        [Fact]
        public void MonthlyTriggerWithoutMonthsHasNoNextRun()
        {
            var trigger = new MonthlyTrigger { ClientTimeZoneInfo = TimeZoneInfo.Utc, TriggerStartDate = Start, TriggerOnDates = true, DatesToRun = new List<int> { 1 } };

            Assert.Null(trigger.CalculateTriggerTimeAfter(Start.AddDays(60)));
        }

        [Fact]
        public void MonthlyTriggerOnADateItsMonthsLackHasNoNextRun()
        {
            var trigger = new MonthlyTrigger
            {
                ClientTimeZoneInfo = TimeZoneInfo.Utc, TriggerStartDate = Start, TriggerOnDates = true,
                ValidMonths = new List<MonthOfYear> { MonthOfYear.February }, DatesToRun = new List<int> { 30 },
            };

            Assert.Null(trigger.CalculateTriggerTimeAfter(Start.AddDays(60)));
        }
    }
}
