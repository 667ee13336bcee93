namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.Common.Scheduler;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Scheduler;

    // Call proxies of ScheduledTriggerCache (custom item triggers); each hides one call.

    /// <summary>Call proxy: the reload delay of the trigger cache, in seconds.</summary>
    internal static partial class Delay
    {
        internal static TimeSpan c6d42727a81d8ac7743b18d76d716f596(double seconds) => TimeSpan.FromSeconds(seconds);
    }

    internal static partial class InstanceHolder53
    {
        internal static int cb0e0a2ef5edde80d05008e5d2bce0aad(List<TriggerBinding<ScheduledTask, CustomItemChangedTrigger>> list) => list.Count;
    }

    internal static partial class TokenHolder114
    {
        internal static List<TriggerBinding<ScheduledTask, CustomItemChangedTrigger>>.Enumerator cb0e0a2ef5edde80d05008e5d2bce0aad(List<TriggerBinding<ScheduledTask, CustomItemChangedTrigger>> list) => list.GetEnumerator();
    }

    internal static partial class ValueHolder97
    {
        internal static bool c6d42727a81d8ac7743b18d76d716f596(ref List<TriggerBinding<ScheduledTask, CustomItemChangedTrigger>>.Enumerator enumerator) => enumerator.MoveNext();
    }

    internal static partial class InstanceHolder0532
    {
        internal static TriggerBinding<ScheduledTask, CustomItemChangedTrigger> c6d42727a81d8ac7743b18d76d716f596(ref List<TriggerBinding<ScheduledTask, CustomItemChangedTrigger>>.Enumerator enumerator) => enumerator.Current;
    }

    internal static partial class SingletonHolder816
    {
        internal static bool cb0e0a2ef5edde80d05008e5d2bce0aad(CustomItemChangedTrigger trigger, CustomItemInstance item) => trigger.IsMatch(item);
    }

    internal static partial class InstanceHolder67
    {
        internal static CustomItemChangedTrigger cb0e0a2ef5edde80d05008e5d2bce0aad(TriggerBinding<ScheduledTask, CustomItemChangedTrigger> binding) => binding.Trigger;
    }

    internal static partial class Holder58
    {
        internal static ScheduledTask cb0e0a2ef5edde80d05008e5d2bce0aad(TriggerBinding<ScheduledTask, CustomItemChangedTrigger> binding) => binding.Source;
    }

    internal static partial class Holder070
    {
        internal static ScheduledCustomItemChangedTrigger c6d42727a81d8ac7743b18d76d716f596() => new ScheduledCustomItemChangedTrigger();
    }

    internal static partial class SelfHolder009
    {
        internal static Guid cb0e0a2ef5edde80d05008e5d2bce0aad(CustomItemInstance item) => item.ID;
    }

    internal static partial class TriggerItemBinder
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ScheduledCustomItemChangedTrigger trigger, Guid customItemId) => trigger.CustomItemID = customItemId;
    }

    internal static partial class InstanceHolder203
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ScheduledCustomItemChangedTrigger trigger, ScheduledTask task) => trigger.Task = task;
    }
}
