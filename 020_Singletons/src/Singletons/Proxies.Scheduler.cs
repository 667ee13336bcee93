using System.Collections.Generic;

namespace Singletons
{
    /// <summary>Call proxy: List&lt;PeriodicJob&gt;.Add (a job of CardReviewScheduler).</summary>
    internal static class Holder1343
    {
        internal static void Add(List<PeriodicJob> list, PeriodicJob job) => list.Add(job);
    }
}
