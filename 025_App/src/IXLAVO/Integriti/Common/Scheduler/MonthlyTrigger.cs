using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Common.Scheduler
{
    /// <summary>
    /// Next run falls on chosen dates, or on chosen weekday occurrences, within the chosen months.
    /// The dates take the time of day from TriggerStartDate.
    /// </summary>
    public class MonthlyTrigger : TimeTrigger
    {
        public MonthlyTrigger() : base()
        {
        }

        private List<MonthOfYear> validMonths;
        /// <summary>
        /// Never returns null. An empty list matches no month, so a next run time is never found.
        /// </summary>
        public List<MonthOfYear> ValidMonths
        {
            get
            {
                if (this.validMonths == null)
                    this.validMonths = new List<MonthOfYear>();

                return this.validMonths;
            }
            set
            {
                this.validMonths = value;
            }
        }

        private List<int> datesToRun = null;
        /// <summary>
        /// With TriggerOnDates, holds days of the month. The value 32 stands for the last day of
        /// any month.
        /// </summary>
        public List<int> DatesToRun
        {
            get
            {
                if (this.datesToRun == null)
                    this.datesToRun = new List<int>();

                return this.datesToRun;
            }

            set
            {
                this.datesToRun = value;
            }
        }

        public bool TriggerOnDates { get; set; }

        private List<DayOccurrence> dayOccurrences = null;
        public List<DayOccurrence> DayOccurrences
        {
            get
            {
                if (this.dayOccurrences == null)
                    this.dayOccurrences = new List<DayOccurrence>();

                return this.dayOccurrences;
            }

            set
            {
                this.dayOccurrences = value;
            }
        }

        private List<DayOfWeek> validDays = null;
        public List<DayOfWeek> ValidDays
        {
            get
            {
                if (this.validDays == null)
                    this.validDays = new List<DayOfWeek>();

                return this.validDays;
            }

            set
            {
                this.validDays = value;
            }
        }


        /// <summary>
        /// Day and month checks use client local time, but days are stepped on the UTC value. The
        /// result carries TriggerStartDate's time of day.
        /// </summary>
        protected override DateTimeOffset? GetTriggerTimeAfter(DateTimeOffset? referenceTime)
        {
            if (Enabled == false)
                return null;

            if (referenceTime == null)
                referenceTime = DateTimeOffset.UtcNow;

            // A null TriggerExpiryDate makes this comparison false, so such a trigger does not
            // expire here.
            if (referenceTime > TriggerExpiryDate)
                return null;

            //determine the earliest next trigger time from the start date of this trigger
            if (referenceTime < TriggerStartDate)
            {
                //if the trigger start date is a valid day of the month, simple return it
                if (IsValidDay(ToClientLocalTime(TriggerStartDate)))
                    return TriggerStartDate;
                else
                    referenceTime = TriggerStartDate; // we will use the triggerStartDate as our reference date - it should resolve to something.
            }


            // Holds only while the reference month is valid. Otherwise it falls straight through
            // to the search of later months.
            if (TestValidMonths(ToClientLocalTime(referenceTime.Value)))
            {
                //if the current month is a valid month, we need to work out if the current day is valid

                if (IsValidDay(ToClientLocalTime(referenceTime.Value)))
                {
                    //this day is valid, so now lets determine if there are additional run times later today

                    DateTimeOffset? nextTodayTime;
                    // Only a valid day can have a further run later the same day.
                    if (TryCalculateDaysNextTime(referenceTime, out nextTodayTime))
                    {
                        return nextTodayTime;
                    }
                }

                //if we get here, we are still in the valid month, and there is no run left today
                //so look for the next valid day in this month
                int daysRemainingInMonth = DateTime.DaysInMonth(ToClientLocalTime(referenceTime.Value).Year, ToClientLocalTime(referenceTime.Value).Month) - ToClientLocalTime(referenceTime.Value).Day;
                // Checks each later day of the current month only, so the month change is left to
                // the code below.
                for (int i = 0; i < daysRemainingInMonth; i++)
                {
                    //keep incrementing a day until we get something valid
                    referenceTime = referenceTime.Value.AddDays(1);
                    if (IsValidDay(ToClientLocalTime(referenceTime.Value)))
                    {
                        //we found a valid day, so return it
                        return ValidateAgainstExpiry(CombineDateAndTimeUTC(referenceTime.Value, TriggerStartDate));
                    }
                }
            }


            //if we get here we get here we are in a reference time into a month that is not valid
            //so move forward one day until thereference time is valid for this trigger


            //determine how many days this current month
            int daysLeftThisMonth = DateTime.DaysInMonth(ToClientLocalTime(referenceTime.Value).Year, ToClientLocalTime(referenceTime.Value).Month) + 1 - ToClientLocalTime(referenceTime.Value).Day;

            //move the reference time to the first day of the next month, and then calcuate the next place to run.
            //This will automatically move forward in months if thats what is required.
            referenceTime = referenceTime.Value.AddDays(daysLeftThisMonth);


            //we are now move forward loads of days in time. So we are going to do it a month at a time. It will be more efficent
            if (ValidMonths.Count == 0)
                return null;

            while (!TestValidMonths(ToClientLocalTime(referenceTime.Value)))
            {
                // Jumps a month at a time. The reference is already at the first of a month, so it
                // stays on day 1.
                referenceTime = referenceTime.Value.AddMonths(1);
            }

            //this month is valid, find the first valid day
            // The Gregorian calendar repeats every 400 years, so a day not found by then never comes.
            DateTimeOffset searchLimit = referenceTime.Value.AddYears(400);
            while (!IsValidDay(ToClientLocalTime(referenceTime.Value)))
            {
                // Can stay in a valid month with no matching day, for example date 31 in a 30-day
                // month, and walk on into later months.
                referenceTime = referenceTime.Value.AddDays(1);
                if (referenceTime.Value > searchLimit)
                    return null;
            }


            return ValidateAgainstExpiry(CombineDateAndTimeUTC(referenceTime.Value, TriggerStartDate));
        }

        private bool TestValidMonths(DateTimeOffset referenceTime)
        {
            // MonthOfYear values must line up with calendar months 1 to 12.
            return ValidMonths.Contains((MonthOfYear)referenceTime.Month);
        }

        private bool IsValidDay(DateTimeOffset referenceTime)
        {
            if (TestValidMonths(referenceTime) == false)
                return false;

            if (TriggerOnDates == true)
            {
                if (DatesToRun.Contains(referenceTime.Day))
                    return true;

                //This checks for the last day of every month as a special condition.
                if (DatesToRun.Contains(32))
                {
                    if (referenceTime.Day == DateTime.DaysInMonth(referenceTime.Year, referenceTime.Month))
                        return true;
                }
            }
            else
            {
                //trigger occurances are generated by performing integer division on the current day of the month, to 7. It generates the number of the day occurance
                //eg. first Monday, second Friday. This allows us to quickly look up the value in the DayOccurance enumeration to see if its valid this month
                if (ValidDays.Contains(referenceTime.DayOfWeek) == false)
                    return false;

                // Finds which occurrence of the weekday this is. Days 1 to 7 give 1, days 8 to 14
                // give 2, and days 29 to 31 give 5.
                int occuranceVal = ((referenceTime.Day - 1) / 7) + 1;
                // A fifth occurrence has no numbered member, so it can only match through Last
                // below.
                if (occuranceVal < 5)
                {
                    if (DayOccurrences.Contains((DayOccurrence)occuranceVal))
                        return true;
                }

                //special condition for 'last' occurrence day. We will assume last occurance means within the last week of the month
                if (DayOccurrences.Contains(DayOccurrence.Last))
                {
                    // Last means the final seven days of the month. In a 31-day month that is days
                    // 25 to 31.
                    if ((DateTime.DaysInMonth(referenceTime.Year, referenceTime.Month) - referenceTime.Day) < 7)
                        return true;
                }
            }

            return false;
        }

        private bool RepeatingEnabled
        {
            get
            {
                // Repeats need both an end time and a non-zero interval.
                if ((EndTime == null) || (RepeatInterval == TimeSpan.Zero))
                    return false;

                return true;
            }
        }

        public override string ToString()
        {
            string returnMe = "Schedule to run every {0} day(s) in {1} starting at {2} {3}";
            // The format arguments and the placeholder wording do not line up one to one. Keep the
            // argument order when changing the text.
            returnMe = string.Format(returnMe, TriggerStartDate.LocalDateTime, DayDescription, (ValidMonths.Count >= 12) ? "every month" : string.Join(",", ValidMonths.ToArray()), TriggerStartDate.LocalDateTime);

            if (RepeatingEnabled == true)
                returnMe += string.Format("\r\n repeating every {0} until {1}", RepeatInterval.ToString(), EndTime.Value.LocalDateTime);

            return returnMe;
        }

        public string DayDescription
        {
            get
            {
                string returnMe = "";
                if (TriggerOnDates == true)
                {
                    returnMe = "dates " + string.Join(",", DatesToRun.ToArray());

                    // Plain text replace. It turns any "32" in the joined list into the last-date
                    // wording.
                    returnMe = returnMe.Replace("32", "the last date");
                }
                else
                {
                    returnMe = "the " + string.Join(",", DayOccurrences.ToArray());
                    returnMe = returnMe + " " + string.Join(",", ValidDays.ToArray());
                }

                return returnMe;
            }
        }

        public override void LoadSettingsFrom(TriggerBase loadFrom)
        {
            base.LoadSettingsFrom(loadFrom);

            MonthlyTrigger loadTrigger = loadFrom as MonthlyTrigger;
            if (loadTrigger == null)
                return;

            // Assigns the source's list objects, not copies, so both triggers share them
            // afterwards.
            this.ValidDays = loadTrigger.ValidDays;
            this.ValidMonths = loadTrigger.ValidMonths;
            this.DatesToRun = loadTrigger.DatesToRun;
            this.DayOccurrences = loadTrigger.DayOccurrences;
            this.TriggerOnDates = loadTrigger.TriggerOnDates;
        }

        public override string TriggerType()
        {
            return "Monthly";
        }
    }
}
