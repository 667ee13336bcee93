using System.Collections.Generic;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    // Call proxies of ReviewTriggerRunner (and Singletons.cs's tour trigger check); each hides one call.
    internal static class SingletonHolder812 { internal static HashSet<long> Create() => new HashSet<long>(); }
    internal static class SingletonHolder0442 { internal static bool Invoke(HashSet<long> set, long id) => set.Add(id); }
    internal static class TourInstanceAccessor { internal static User Invoke(GuardTourInstance tour) => tour.Guard; }
    internal static class SharedInstanceHolderG { internal static TriggerBase Invoke(TriggerBinding2 binding) => binding.Trigger; }
    internal static class Holder083 { internal static HashSet<Transitions> Invoke(TriggerBinding2 binding) => binding.TriggerTransitions; }
}
