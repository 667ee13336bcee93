/*
 * Decides whether a custom item instance fires this trigger, checking in order that the trigger is
 * enabled, that the instance satisfies FilterStack, and that the base schedule accepts the current
 * local time.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using System;

namespace IXLAVO.Integriti.Common.Scheduler
{
	public class CustomItemChangedTrigger : TriggerBase
	{
		public IXLAVO.ORM.Criteria.FilterExpression FilterStack
		{
			get;
			set;
		}

		public CustomItemChangedTrigger()
		{
		}

		public override void LoadSettingsFrom(TriggerBase loadFrom)
		{
			base.LoadSettingsFrom(loadFrom);
			// Base settings are always copied first; the filter is copied only when the source is
			// also a CustomItemChangedTrigger, and is otherwise left unchanged.
			CustomItemChangedTrigger customItemChangedTrigger = loadFrom as CustomItemChangedTrigger;
			if (customItemChangedTrigger == null)
			{
				return;
			}
			this.FilterStack = customItemChangedTrigger.FilterStack;
		}

		public virtual bool IsMatch(CustomItemInstance src)
		{
			if (!base.Enabled)
			{
				return false;
			}
			if (!IXLAVO.ORM.Criteria.TruthEvaluator.IsMatch(src, this.FilterStack))
			{
				return false;
			}
			if (!base.IsWhenValid(DateTime.Now))
			{
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return this.FilterStack?.ToString() ?? string.Empty;
		}

		public override string TriggerType()
		{
			return ResourceStrings.GetString(5660);
		}
	}
}
