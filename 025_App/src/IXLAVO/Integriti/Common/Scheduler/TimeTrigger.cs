using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Scheduler
{
    /// <summary>
    /// Describes a trigger type which fires based on time of day.
    /// </summary>
    public abstract class TimeTrigger : TriggerBase
    {
        private DateTimeOffset m_triggerStartDate;

        /// <summary>
        /// Gets or sets the trigger start date's value accounting for client time zone info.
        /// </summary>
        /// <value>The trigger start date.</value>
        [XmlIgnore]
        public DateTimeOffset TriggerStartDate
        {
            get
            {
                // MinValue is returned untouched because converting it to a client offset can fall
                // below the smallest representable time and throw.
                if (m_triggerStartDate == DateTimeOffset.MinValue)
                    return m_triggerStartDate;

                // Milliseconds are dropped before the offset change so the value the scheduler
                // compares against lands on whole seconds.
                DateTimeOffset trimmedStart = TrimMilliseconds(m_triggerStartDate);

                // The offset is looked up at the stored instant itself, so a start date taken in
                // summer keeps the summer offset when read in winter.
                return trimmedStart.ToOffset(ClientTimeZoneInfo.GetUtcOffset(m_triggerStartDate));
            }
            set
            {
                m_triggerStartDate = value;
            }
        }

        [IRCategory("Options")]
        [IRDisplayName("Expiry Enabled")]
        [XmlIgnore]
        public bool ExpiryEnabled
        {
            get { return m_triggerExpiryDate != null; }
            // Enabling expiry always replaces any existing expiry with one day from now, and
            // disabling clears it to null.
            set { m_triggerExpiryDate = value == false ? m_triggerExpiryDate = null : DateTimeOffset.Now.AddDays(1); }
        }

        [IRCategory("Options"), XmlIgnore, IRDisplayName("Expiry")]
        public DateTimeOffset? TriggerExpiryDate
        {
            get
            {
                // Both null and MinValue mean no expiry, so deserialised defaults read as
                // disabled.
                if (m_triggerExpiryDate == null || m_triggerExpiryDate == DateTimeOffset.MinValue)
                    return null;

                DateTimeOffset expireTemp = TrimMilliseconds((DateTimeOffset)m_triggerExpiryDate);

                return expireTemp.ToOffset(ClientTimeZoneInfo.GetUtcOffset((DateTimeOffset)m_triggerExpiryDate));
            }
            set
            {
                m_triggerExpiryDate = value;
            }
        }

        private DateTimeOffset? m_triggerExpiryDate { get; set; }

        [IRCategory("Options"), XmlIgnore, IRDisplayName("Repeat Enabled")]
        public bool RepeatEnabled
        {
            // A zero interval is what marks repeat as off; there is no separate flag.
            get { return RepeatInterval != TimeSpan.Zero; }
            set
            {
                // Turning repeat on resets the interval to 5 minutes and the end time to one day
                // ahead, discarding earlier values.
                RepeatInterval = value == false ? TimeSpan.Zero : TimeSpan.FromMinutes(5);

                EndTime = value == false ? EndTime = null : DateTimeOffset.Now.AddDays(1);
            }
        }

        /// <summary>
        /// The editor range is 2 minutes (120000 ms) to 5 hours (18000000 ms).
        /// </summary>
        [IXLAVO.Integriti.DbObjects.TimeEditor(MinimumValueMS = 60 * 2 * 1000, MaximumValueMS = 5 * 60 * 60 * 1000, EditMask = "hh:mm")]
        [IRCategory("Options"), XmlIgnore, IRDisplayName("Repeat Task Every")]
        public TimeSpan RepeatInterval { get; set; }

        /// <summary>
        /// Sets the end time custom editor specific. Repeat interval should be specified in minutes only, as the time editor is limited to minutes.
        /// </summary>
        /// <value>The end time date time.</value>
        [TimeEditor()]
        [IRCategory("Options"), XmlIgnore, IRDisplayName("Repeat Task Until")]
        public DateTime? EndTimeDateTime
        {
            get
            {
                if (EndTime == null)
                    return null;

                // Only the clock time in the client offset is handed to the editor, and the offset
                // is dropped.
                return EndTime.Value.DateTime;
            }
            set
            {
                // A DateTime converted this way takes an offset from its Kind, so an unspecified
                // or local value picks up the machine's offset, not the client time zone.
                EndTime = (DateTimeOffset?)value;
            }
        }

        /// <summary>
        /// Duration of the trigger active period. If enabled, the trigger will repeat with the 'Repeat Interval' property value, until the current trigger time is later than the EndTime property.
        /// </summary>
        /// <value>The end time.</value>
        [XmlIgnore]
        public DateTimeOffset? EndTime
        {
            get
            {
                if (m_endTime == null)
                    return null;

                DateTimeOffset trimmedEnd = TrimMilliseconds((DateTimeOffset)m_endTime);

                return trimmedEnd.ToOffset(ClientTimeZoneInfo.GetUtcOffset((DateTimeOffset)m_endTime));
            }
            set
            {
                m_endTime = value;
            }
        }

        /// <summary>
        /// Backing assignment. Should not be exposed.
        /// </summary>
        /// <value>The backing variable.</value>
        private DateTimeOffset? m_endTime { get; set; }

        [XmlElement("EndTime"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string EndTimeXml
        {
            get
            {
                // Only read when EndTimeXmlSpecified is true, because Value throws when EndTime is
                // null.
                return EndTime.Value.ToString("o");
            }
            set
            {
                // Round-trip parsing keeps the offset written by the "o" format.
                EndTime = DateTimeOffset.Parse(value, null, DateTimeStyles.RoundtripKind);
            }
        }

        [XmlIgnore, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool EndTimeXmlSpecified
        {
            // The XmlSerializer reads this Specified property to leave out the EndTime element
            // when there is no end time.
            get { return EndTime != null; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), XmlElement("RepeatInterval")]
        public string RepeatIntervalXml
        {
            // TimeSpan.ToString gives the "c" form, for example "00:05:00", which TimeSpan.Parse
            // reads back.
            get { return RepeatInterval.ToString(); }
            set { RepeatInterval = TimeSpan.Parse(value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), XmlElement("TriggerStartDate")]
        public string TriggerStartDateXml
        {
            get
            {
                return TriggerStartDate.ToString("o");
            }
            set
            {
                TriggerStartDate = DateTimeOffset.Parse(value, null, DateTimeStyles.RoundtripKind);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), XmlElement("TriggerExpiryDate")]
        public string TriggerExpiryDateXml
        {
            // Only serialised when TriggerExpiryDateXmlSpecified is true, so Value is not reached
            // for a null expiry.
            get { return TriggerExpiryDate.Value.ToString("o"); }
            set
            {
                TriggerExpiryDate = DateTimeOffset.Parse(value, null, DateTimeStyles.RoundtripKind);
            }
        }

        [XmlIgnore, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool TriggerExpiryDateXmlSpecified
        {
            get { return TriggerExpiryDate != null; }
        }

        [XmlElement("ClientTimeZoneInfo"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string ClientTimeZoneInfoXml
        {
            get
            {
                if (ClientTimeZoneInfo == null)
                    return null;
                return ClientTimeZoneInfo.Id;
            }
            set
            {
                try
                {
                    // An unknown or null id is swallowed, so the zone keeps its current value,
                    // which is the local zone by default.
                    ClientTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(value);
                }
                catch { }
            }
        }

        /// <summary>
        /// Gets or sets the client time zone info. Is automatically set to local system on first call, 
        /// as client-server systems from Integriti 5 do not need to share NTP sources.
        /// </summary>
        /// <value>The client time zone info.</value>
        [XmlIgnore]
        [IRCategory("Options")]
        [IRDisplayName("Client Time Zone Info")]
        public TimeZoneInfo ClientTimeZoneInfo { get; set; } = TimeZoneInfo.Local;

        /// <summary>
        /// Returns the datetime the trigger should fire from the current reference time.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <returns>The next trigger time, or null if there is none.</returns>
        protected abstract DateTimeOffset? GetTriggerTimeAfter(DateTimeOffset? referenceTime);

        public TimeTrigger()
        {
            // Milliseconds are trimmed so repeat arithmetic starting from this time stays on whole
            // seconds.
            m_triggerStartDate = TrimMilliseconds(DateTimeOffset.Now);
        }

        /// <summary>
        /// Calculates the trigger time after the referenceTime specified and returns the specified dateTimeOffset.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <returns>The next valid trigger time, or null if there is none.</returns>
        public DateTimeOffset? CalculateTriggerTimeAfter(DateTimeOffset? referenceTime)
        {
            DateTimeOffset? triggerTime = GetTriggerTimeAfter(referenceTime);

            //search a max of a month of results before we call it quits..
            DateTimeOffset timeOut = !triggerTime.HasValue ? DateTimeOffset.MinValue : triggerTime.Value + TimeSpan.FromDays(32);
            // An interval of one minute or less, including zero when repeat is off, steps a whole
            // day so the search moves forward.
            TimeSpan newValue = RepeatInterval.TotalMinutes <= 1 ? TimeSpan.FromDays(1) : RepeatInterval;

            while (triggerTime.HasValue && triggerTime.Value <= timeOut)
            {
                // Expiry is checked before the When period so a time past expiry ends the search
                // instead of being skipped.
                if (TriggerExpiryDateXmlSpecified)
                {
                    if (triggerTime.Value.CompareTo((DateTimeOffset)TriggerExpiryDate) > 0)
                    {
                        return null;
                    }
                }

                // The When period is tested in UTC; the TimePeriod applies its own time zone
                // rules.
                if (IsWhenValid(triggerTime.Value.UtcDateTime))
                {
                    return triggerTime;
                }

                else
                {
                    // The next candidate is looked up from one step past the rejected time, so the
                    // same time is never returned again.
                    DateTimeOffset newDateTime = triggerTime.Value.AddMinutes(newValue.TotalMinutes);

                    triggerTime = GetTriggerTimeAfter(newDateTime);
                }
            }

            return null;
        }

        private static DateTime ConvertFromDateTimeOffset(DateTimeOffset dateTime)
        {
            // A zero offset is treated as UTC even if the local zone is also UTC+0.
            if (dateTime.Offset.Equals(TimeSpan.Zero))
                return dateTime.UtcDateTime;

            // Only an offset matching the machine's local zone at that time is kept as Local; any
            // other offset becomes UTC.
            if (dateTime.Offset.Equals(TimeZoneInfo.Local.GetUtcOffset(dateTime.DateTime)))
                return DateTime.SpecifyKind(dateTime.DateTime, DateTimeKind.Local);

            return dateTime.UtcDateTime;
        }

        /// <summary>
        /// Determine if an hourly/minutely timetrigger is within its time.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <param name="ret">The next trigger time on the same day.</param>
        /// <returns><c>true</c> if a trigger time on the same day was found, <c>false</c> otherwise.</returns>
        protected bool TryCalculateDaysNextTime(DateTimeOffset? referenceTime, out DateTimeOffset? ret)
        {
            // The reference time must be non-null, because the cast throws otherwise.
            TimeSpan currentTime = ToClientLocalTime((DateTimeOffset)referenceTime).TimeOfDay;
            TimeSpan triggerTime = ToClientLocalTime(TriggerStartDate).TimeOfDay;
            // Before the start time of day, the first firing today is the start time itself.
            if (currentTime < triggerTime)
            {
                ret = CombineDateAndTimeUTC(referenceTime.Value, TriggerStartDate);
                return true;
            }
            else if (EndTime != null)
            {
                // Counts whole intervals since the start time and adds one to get the next slot.
                // With start 08:00, now 08:07 and a 5 minute interval, 7 / 5 = 1, plus 1 gives 2,
                // so 08:10.
                long iterations = (long)((currentTime - triggerTime).TotalSeconds / RepeatInterval.TotalSeconds) + 1;
                DateTimeOffset nextTime = CombineDateAndTimeUTC(referenceTime.Value, TriggerStartDate).AddSeconds(iterations * RepeatInterval.TotalSeconds);
                TimeSpan nt = ToClientLocalTime(nextTime).TimeOfDay;
                // The end time of day is exclusive, so a slot exactly at the end time does not
                // fire.
                if (nt < ToClientLocalTime(EndTime.Value).TimeOfDay)
                    if (TimesOnSameDate(referenceTime.Value, nextTime)) // If the proper trigger time is on the next day, we handle it with DaysFromMidnight logic in this overriders
                    {
                        ret = ValidateAgainstExpiry(nextTime);
                        return true;
                    }
            }


            // Returning false tells the caller to look for the next valid day.
            ret = null;
            return false;
        }

        /// <summary>
        /// Validates the against the expiry and if the reference time is valid.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <returns>The reference time, or null if it is on or after the expiry.</returns>
        protected DateTimeOffset? ValidateAgainstExpiry(DateTimeOffset? referenceTime)
        {
            if (referenceTime.HasValue)
                if (referenceTime.Value >= TriggerExpiryDate)
                    return null;

            return referenceTime;
        }

        /// <summary>
        /// Trims the milliseconds inplace to prevent float calculations causing inaccurate hourly triggers
        /// </summary>
        /// <param name="offset">The time to be formatted.</param>
        /// <returns>DateTimeOffset.</returns>
        private DateTimeOffset TrimMilliseconds(DateTimeOffset offset)
        {
            // The offset is kept as it is; only the sub-second part is cut.
            return new DateTimeOffset(offset.Year, offset.Month, offset.Day, offset.Hour, offset.Minute, offset.Second, offset.Offset);
        }

        /// <summary>
        /// Loads settings from an existing source - will only load if there is a valid cast from one abstract type to another.
        /// </summary>
        /// <param name="loadFrom">The load from.</param>
        public override void LoadSettingsFrom(TriggerBase loadFrom)
        {
            base.LoadSettingsFrom(loadFrom);

            TimeTrigger timeTrigger = loadFrom as TimeTrigger;

            if (timeTrigger == null)
                return;

            Enabled = timeTrigger.Enabled;
            // Copies the converted getter value, so milliseconds are dropped and the client offset
            // is applied.
            TriggerStartDate = timeTrigger.TriggerStartDate;
            TriggerExpiryDate = timeTrigger.TriggerExpiryDate;
            RepeatInterval = timeTrigger.RepeatInterval;
            EndTime = timeTrigger.EndTime;
            ClientTimeZoneInfo = timeTrigger.ClientTimeZoneInfo;
        }

        /// <summary>
        /// Returns the client offset time from a UTC reference time rather than use TimeZoneInfo.Local.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <returns>DateTimeOffset.</returns>
        public DateTimeOffset ToClientLocalTime(DateTimeOffset reference)
        {
            // A null zone, for example after deserialisation, falls back to the local zone and is
            // stored.
            if (ClientTimeZoneInfo == null)
                ClientTimeZoneInfo = TimeZoneInfo.Local;
            // The offset is looked up at the given instant, so daylight saving changes are
            // honoured for each date.
            return reference.ToOffset(ClientTimeZoneInfo.GetUtcOffset(reference));
        }

        /// <summary>
        /// Returns whether or not the reference time date is equal to the reference,
        /// after the time has been converted to the client native offset.
        /// </summary>
        /// <param name="time1">The time1.</param>
        /// <param name="time2">The time2.</param>
        /// <returns><c>true</c> if both times fall on the same client date, <c>false</c> otherwise.</returns>
        protected bool TimesOnSameDate(DateTimeOffset time1, DateTimeOffset time2)
        {
            return ToClientLocalTime(time1).Date == ToClientLocalTime(time2).Date;
        }

        /// <summary>
        /// Returns whether or not a reference time is on or before
        /// the specified EndTime.
        /// </summary>
        /// <param name="referenceTime">The reference time.</param>
        /// <returns><c>true</c> if the time of day is earlier than the end time, <c>false</c> otherwise.</returns>
        protected bool TimeEarlierThanEndTime(DateTimeOffset referenceTime)
        {
            if (EndTime == null)
                return false;
            return ToClientLocalTime(referenceTime).TimeOfDay < ToClientLocalTime((DateTimeOffset)EndTime).TimeOfDay;
        }

        /// <summary>
        /// Creates a new DateTimeOffset from the combined time and date portion of a reference.
        /// </summary>
        /// <param name="dateReference">The date reference.</param>
        /// <param name="timeReference">The time reference.</param>
        /// <returns>The combined time in UTC.</returns>
        protected DateTimeOffset CombineDateAndTimeUTC(DateTimeOffset dateReference, DateTimeOffset timeReference)
        {
            DateTimeOffset clientNativeOffsetDate = ToClientLocalTime(dateReference);
            DateTimeOffset clientNativeOffsetTimeReference = ToClientLocalTime(TriggerStartDate);
            // The timeReference argument is not used; the time of day always comes from
            // TriggerStartDate. The offset is taken at the target date, so a daylight saving
            // change between the start date and that date keeps the wall-clock time.
            return new DateTimeOffset(clientNativeOffsetDate.Date.Year, clientNativeOffsetDate.Date.Month, clientNativeOffsetDate.Date.Day, clientNativeOffsetTimeReference.Hour, clientNativeOffsetTimeReference.Minute, clientNativeOffsetTimeReference.Second, clientNativeOffsetTimeReference.Millisecond, ClientTimeZoneInfo.GetUtcOffset(clientNativeOffsetDate)).ToUniversalTime();
        }

        public override bool IsPropertyVisible(string propertyName)
        {
            // The expiry field is hidden while expiry is off; other properties fall through to the
            // base rules.
            if (!ExpiryEnabled)
            {
                if (propertyName.Equals("TriggerExpiryDate"))
                    return false;
            }

            if (!RepeatEnabled)
            {
                if (propertyName.Equals("RepeatInterval") ||
                    propertyName.Equals("EndTimeDateTime"))
                    return false;
            }

            return base.IsPropertyVisible(propertyName);
        }
    }
}
