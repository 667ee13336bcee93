using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.GuardTour;

namespace Singletons
{
    /// <summary>
    /// The running guard tours, one TourState per tour, that the trigger evaluators check.
    /// </summary>
    public sealed class GuardTourMonitor
    {
        public static readonly GuardTourMonitor Instance = new GuardTourMonitor();

        private readonly ConcurrentDictionary<Guid, TourState> entries = new ConcurrentDictionary<Guid, TourState>();

        private GuardTourMonitor()
        {
        }

        public IEnumerable<TourState> Entries => entries.Values;
    }

    internal static class GuardTourInstanceExtensions
    {
        /// <summary>
        /// The tour's definition as held by its Definition link.
        /// </summary>
        internal static GuardTourDefinition ResolveDefinition(this GuardTourInstance tour) => tour.Definition;
    }
}
