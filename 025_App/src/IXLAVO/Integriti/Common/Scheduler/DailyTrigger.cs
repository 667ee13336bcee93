/*
 * Computes when a schedule that recurs every RecurCount days next fires, starting at
 * TriggerStartDate and ending at TriggerExpiryDate, and builds its display text. The text adds a
 * repeat clause when RepeatingEnabled holds.
 */
using App.Mqtt;
using System;

namespace IXLAVO.Integriti.Common.Scheduler
{
	public class DailyTrigger : TimeTrigger
	{
		public int RecurCount
		{
			get;
			set;
		}

		/// <summary>
		/// True only when an end time is set and the repeat interval is non-zero.
		/// </summary>
		private bool RepeatingEnabled
		{
			get
			{
				if (base.EndTime.HasValue)
				{
					return base.RepeatInterval != TimeSpan.Zero;
				}
				return false;
			}
		}

		public override void LoadSettingsFrom(TriggerBase loadFrom)
		{
			base.LoadSettingsFrom(loadFrom);
			DailyTrigger dailyTrigger = loadFrom as DailyTrigger;
			if (dailyTrigger == null)
			{
				return;
			}
			this.RecurCount = dailyTrigger.RecurCount;
		}

		protected override DateTimeOffset? GetTriggerTimeAfter(DateTimeOffset? referenceTime)
		{
			if (!base.Enabled)
			{
				return null;
			}
			if (!referenceTime.HasValue)
			{
				referenceTime = DateTimeOffset.UtcNow;
			}
			DateTimeOffset? triggerExpiryDate = base.TriggerExpiryDate;
			// Past the expiry there is no next firing; this applies only when both the reference
			// time and the expiry have values.
			if (referenceTime.GetValueOrDefault() > triggerExpiryDate.GetValueOrDefault() & referenceTime.HasValue & triggerExpiryDate.HasValue)
			{
				return null;
			}
			DateTimeOffset triggerStartDate = base.TriggerStartDate;
			if (referenceTime.HasValue && referenceTime.GetValueOrDefault() < triggerStartDate)
			{
				return base.TriggerStartDate;
			}
			// Counts whole calendar days from the start date; a multiple of RecurCount means the
			// reference falls on a recurrence day, so a firing later that same day is tried first.
			long totalDays = (referenceTime.Value.Date - base.TriggerStartDate.Date).Days;
			if (totalDays % this.RecurCount == 0)
			{
				DateTimeOffset? calcTime;
				if (this.TryCalculateDaysNextTime(referenceTime, out calcTime))
				{
					return calcTime;
				}
			}
			// Moves to the next recurrence day: with RecurCount 3 and totalDays 4, 4 % 3 = 1, so 2
			// days are added (day 6); on a recurrence day whose time could not be used, 3 full
			// days are added.
			referenceTime = referenceTime.Value.AddDays(this.RecurCount - totalDays % this.RecurCount);
			return this.ValidateAgainstExpiry(CombineDateAndTimeUTC(referenceTime.Value, base.TriggerStartDate));
		}

		public override string ToString()
		{
			string loadString = ResourceStrings.GetString(5695);
			object localDateTime = base.TriggerStartDate.LocalDateTime;
			string recurrence = (this.RecurCount <= 1 ? ResourceStrings.GetString(5792) : string.Concat(this.RecurCount, ResourceStrings.GetString(5799)));
			string description = string.Format(loadString, localDateTime, recurrence, base.TriggerStartDate.LocalDateTime);
			if (this.RepeatingEnabled)
			{
				description = string.Concat(description, string.Format(ResourceStrings.GetString(5810), base.RepeatInterval.ToString(), base.EndTime.Value.LocalDateTime));
			}
			return description;
		}

		public override string TriggerType()
		{
			return ResourceStrings.GetString(5917);
		}
	}
}
