/*
 * Wraps a scheduled task in a context, optionally with a user, and publishes descriptors merged
 * from other contexts plus an operator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
	[IRDisplayName("Scheduled Task Context")]
	public class ScheduledTaskContext: ContextBase
	{
		public ScheduledTaskContext(ScheduledTask task)
		{
			Task = task;
		}

		/// <summary>
		/// Only this constructor passes a user to the base; the other uses the parameterless one.
		/// </summary>
		public ScheduledTaskContext(ScheduledTask task, User user):base(user)
		{
			Task = task;
		}

		public ScheduledTask Task { get; set; }

		public new static List<PropertyDescriptor> GetPropertyDescriptors()
		{
			var l = new List<PropertyDescriptor>();
			l.AddRange(ReviewContext.GetPropertyDescriptors());

			// Union drops descriptors that compare equal to ones already present and keeps
			// first-seen order.
			l = l.Union(CustomItemChangedContext.GetPropertyDescriptors()).ToList();

			l.Add(
				new DynamicPropertyDescriptor(nameof(Operator), typeof(Operator),
					new Attribute[] {new IRDisplayNameAttribute("Operator")}));

			return l;
		}
	}
}
