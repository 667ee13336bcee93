using System;

namespace IXLAVO.Integriti.Common.Scheduler
{
    /// <summary>
    /// Runs once at TriggerStartDate. With an end time and an interval it also repeats, but only on
    /// the start date's day.
    /// </summary>
    [Serializable]
    public class SimpleTimeTrigger : TimeTrigger
    {
        public SimpleTimeTrigger() : base()
        {
        }

        protected override DateTimeOffset? GetTriggerTimeAfter(DateTimeOffset? referenceTime)
        {
            if (Enabled == false)
                return null;

            if (referenceTime == null)
                referenceTime = DateTimeOffset.UtcNow;

            //if we are after the expiration date, return null
            if (TriggerExpiryDate != null)
            {
                if (referenceTime.Value > TriggerExpiryDate.Value)
                    return null;
            }

            //if we are earlier than the initial trigger start date, return that date
            if (referenceTime.Value < TriggerStartDate)
                return TriggerStartDate;


            //if the user hasn't selected repeating, just return null - we have triggered
            if (RepeatingEnabled == false)
                return null;

            //if not, calcuate the amount of seconds between the reference time and the start date
            //which will equal n*repeat interval, so round up to the next repeat interval, thats our new time
            //(we already know its between the start date and end date)
            double diff = (referenceTime.Value - TriggerStartDate).TotalSeconds;
            // The + 1 always moves strictly past the reference. With the start at 08:00, a
            // 15-minute interval and a reference of 08:20, diff is 1200 s and numIntervals is 2,
            // so the next run is 08:30. A reference of exactly 08:15 gives 08:30 too.
            long numIntervals = (long)(diff / RepeatInterval.TotalSeconds) + 1L;
            DateTimeOffset nextRunTime = TriggerStartDate.AddSeconds(numIntervals * RepeatInterval.TotalSeconds);

            //he could change repeat interval to something erratic
            if (TimesOnSameDate(nextRunTime, TriggerStartDate) == false)
                return null;

            //all OK, ship it
            if (TimeEarlierThanEndTime(nextRunTime) == true)
                return nextRunTime;

            return null;
        }

        private bool RepeatingEnabled
        {
            get
            {
                if ((EndTime == null) || (RepeatInterval == TimeSpan.Zero))
                    return false;

                return true;
            }
        }

        public override string ToString()
        {
            // Both placeholders take the same value, the local start date and time.
            string returnMe = string.Format("Schedule to run at {0} on {1}", this.TriggerStartDate.LocalDateTime, this.TriggerStartDate.LocalDateTime);
            if (RepeatingEnabled == true)
                returnMe += string.Format("\r\n repeating every {0} until {1}", RepeatInterval.ToString(), EndTime.Value.LocalDateTime);

            return returnMe;
        }

        public override string TriggerType()
        {
            return "One Time";
        }
    }
}
