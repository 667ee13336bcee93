/*
 * Keeps an in-memory map from endpoint ID to that endpoint's field-of-view geometry, and answers
 * which endpoints can see a given location. The static Lazy instance must be set by Initialize
 * before Instance is read, or Instance throws. The first read runs the constructor, which loads
 * the map from the database and subscribes to data-changed messages. Changed endpoint IDs are
 * gathered under a lock, and a delayed callback reloads only those endpoints. Dispose removes the
 * message handler.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Schematics;

namespace Singletons
{
    /// <summary>
    /// Cache of the initial load from database
    /// </summary>
    public class EndpointCache : IDisposable
    {
        private static Lazy<EndpointCache> _instance;

        static public EndpointCache Instance
        {
            get { return _instance.Value; }
        }

        public static void Initialize(DatabaseManager source)
        {
            // Nothing is queried here; the database load happens on the first Instance read.
            _instance = new Lazy<EndpointCache>(()=> new EndpointCache(source));
        }
        public EndpointCache(DatabaseManager source)
        {
            serverConnection = source;
            LoadCache();
        }
        private DatabaseManager serverConnection;
        
        private Dictionary<Guid, FieldOfViewEntry> _cachedFOVs = new Dictionary<Guid, FieldOfViewEntry>();

        private class FieldOfViewEntry : SchematicBounds
        {
            public List<(SchematicBounds, string)> FieldOfViewBounds { get; set; }

            public FieldOfViewEntry(ILocationProvider location, IFieldOfViewProvider fov)
                : base(location, fov.Bounds)
            {
                // A null FieldsOfView gives an empty list. Each pair holds a field's region and
                // its PtzId. Each field's bounds are folded into the entry's own Bounds, so the
                // outer Bounds can serve as a coarse filter in GetEndpointsInView.
                FieldOfViewBounds = fov.FieldsOfView?.Select(ce => (new SchematicBounds(ce, ce.Bounds), ce.PtzId))?.ToList() ?? new List<(SchematicBounds, string)>();
                foreach ((SchematicBounds, string) cep in FieldOfViewBounds)
                    LocationHelper.AddBounds(this.Bounds, cep.Item1.Bounds);
            }
        }

        private void LoadCache()
        {
            using (ISession session = serverConnection.GetSession())
            {
                var wp1 = session.CreateLinqQuery<IntegratedDeviceEndpoint>();

                // Only rows with serialized bounds or fields of view are fetched;
                // CheckForCachingFOV applies the stricter rules.
                foreach (var ce in wp1.
                    Where(c1 => c1.BoundsSerialized != null || c1.FieldsOfViewSerialized != null).ToList())
                {
                    CheckForCachingFOV(ce);
                }
            }

            serverConnection.MessagingServices.MessageReceived += session_MessageReceived;
        }

        public void Dispose()
        {
            serverConnection.MessagingServices.MessageReceived -= session_MessageReceived;
        }

        void session_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // IsAssignableFrom also accepts subtypes of IntegratedDeviceEndpoint. Identities that
            // are not Guids are skipped.
            if (!(e.Message is DataChangedMessage dcm) || !typeof(IntegratedDeviceEndpoint).IsAssignableFrom(dcm.EntityType))
                return;
            lock (_lockObject)
            {
                foreach (Guid id in dcm.Identities.OfType<Guid>())
                    hasFOVChanges.Add(id);
            }

            // IDs keep building up in the set until the callback drains it, so a burst of messages
            // can be served by one reload.
            _throttledAction.Debounce(OnFOVBoundsConfigurationChanged, true);
        }
        HashSet<Guid> hasFOVChanges = new HashSet<Guid>();

        ThrottledAction _throttledAction = new ThrottledAction(TimeSpan.FromMilliseconds(100));
        object _lockObject = new object();

        void OnFOVBoundsConfigurationChanged()
        {
            List<Guid> ids = new List<Guid>();
            lock (_lockObject)
            {
                // The set is copied and cleared under the lock. IDs that arrive during the
                // database query stay in the set for the next run.
                ids = hasFOVChanges.ToList();
                hasFOVChanges.Clear();
            }
            if (!ids.Any())
                return;

            using (ISession session = serverConnection.GetSession())
            {
                var wp = session.CreateLinqQuery<IntegratedDeviceEndpoint>();

                foreach (var integratedDeviceEndpoint in wp.Where(p => ids.Contains(p.ID)).ToList())
                    CheckForCachingFOV(integratedDeviceEndpoint);
            }
        }
        void CheckForCachingFOV(IntegratedDeviceEndpoint endpoint)
        {
            // An endpoint is skipped if it has no location or no fields of view. Otherwise its
            // entry for the same ID is replaced.
            if (!LocationHelper.HasLocation((ILocationProvider)endpoint.LocationProvider))
                return;

            var fovs = endpoint.FieldsOfView;
            if (fovs == null || !fovs.Any())
                return;

            lock (_cachedFOVs)
                _cachedFOVs[endpoint.ID] = new FieldOfViewEntry(endpoint.LocationProvider, endpoint);
        }

        /// <summary>
        /// The returned list holds at most one pair per endpoint. Among fields that contain the
        /// location, the one nearest the location's GPS position is taken.
        /// </summary>
        public List<(Guid, string)> GetEndpointsInView(ILocationProvider location)
        {
            List<(Guid, string)> result = new List<(Guid, string)>();
            List<KeyValuePair<Guid, FieldOfViewEntry>> enumerable;
            lock (_cachedFOVs)
                enumerable = _cachedFOVs.Where(cep => LocationHelper.LocationWillAffect(location, cep.Value.Bounds)).ToList();
            if (!enumerable.Any())
                return result;

            foreach (KeyValuePair<Guid, FieldOfViewEntry> kvp in enumerable)
            {
                if (LocationHelper.LocationIsInAffectedArea(location, kvp.Value.Bounds))
                {
                    foreach ((SchematicBounds, string) cep in kvp.Value.FieldOfViewBounds.OrderBy(a => LocationHelper.GetGpsPositionOf(location).DistanceTo(a.Item1.Position)))
                    {
                        if (LocationHelper.LocationIsInFieldOfView(location, cep.Item1.Region, cep.Item1.Bounds))
                        {
                            result.Add((kvp.Key, cep.Item2));
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
