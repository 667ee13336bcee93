/*
 * Keeps a cache of RTLS asset states keyed by numeric tag ID and uses it to turn incoming tag
 * reports into saved asset changes. UpdateTagStates first refreshes the cache through
 * LoadAssetsForTags, which queries this device's assets for tags that are missing or older than
 * five minutes and can create assets for unmatched tags. It then maps each tag's reported status
 * and battery flag onto its state and saves only the states that changed. UpdateAssetLocation
 * filters a new position against the tag's last accepted one, scales it from floor units to the
 * schematic map, and marks the tag as moving. A per-tag one-shot timer later clears the moving
 * flag and saves the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;

using Support;
using IXLAVO.Integration.Util;

namespace GuardRfidPlugin
{
    public class GuardRfidDatabaseManager
    {
        readonly GuardRfidPersistedConnection.GuardRfidInstance m_Instance;
        /// <summary>
        /// Cached state per tag ID, paired with the time it was loaded or saved; only
        /// LoadAssetsForTags compares that time against expirationTime.
        /// </summary>
        readonly Dictionary<int, (RTLSAssetState db, DateTimeOffset time)> m_TemporaryCacheOfRtlsAssetStates = new();
        /// <summary>
        /// One reusable timer per tag ID, created on the tag's first SetTagMoving call and never
        /// removed.
        /// </summary>
        readonly Dictionary<int, Timer> m_TimersForTagMoving = new();
        /// <summary>
        /// Map and converter per map ID, loaded once and kept with no expiry.
        /// </summary>
        readonly Dictionary<Guid, (SchematicMap map, LocationConverter locationConverter)> m_LocationConvertersByMapId = new();
        /// <summary>
        /// Last accepted position per tag ID, used as the baseline in IsNewLocationValid; rejected
        /// positions never replace it.
        /// </summary>
        readonly Dictionary<int, (Location location, DateTimeOffset timestamp)> m_LastKnownLocations = new();

        public GuardRfidDatabaseManager(GuardRfidPersistedConnection.GuardRfidInstance instance)
        {
            m_Instance = instance ?? throw new ArgumentNullException(nameof(instance));
        }

        /// <summary>
        /// Cache entries older than this are re-queried, e.g. an entry loaded 6 minutes ago is
        /// reloaded, one loaded 4 minutes ago is not.
        /// </summary>
        static readonly TimeSpan expirationTime = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Returns the cached state regardless of its age, or null if the tag has never been loaded
        /// or saved.
        /// </summary>
        public RTLSAssetState GetAssetState(int id)
        {
            lock (m_TemporaryCacheOfRtlsAssetStates)
            {
                if (m_TemporaryCacheOfRtlsAssetStates.TryGetValue(id, out var cached))
                {
                    return cached.db;
                }
            }

            return null;
        }

        public void SaveAssetStates(ICollection<RTLSAssetState> states)
        {
            // A null or empty collection returns before a session is opened.
            if (states is not { Count: > 0 })
                return;

            using var session = m_Instance.IntegritiAPI.CreateSession();
            lock (m_TemporaryCacheOfRtlsAssetStates)
            {
                foreach (var state in states)
                {
                    session.Save(state);
                    // int.Parse throws FormatException on a non-numeric DeviceId, after that state
                    // has already been saved; saving also refreshes the cache time.
                    var id = int.Parse(state.AssociatedAsset.DeviceId);
                    m_TemporaryCacheOfRtlsAssetStates[id] = (state, DateTimeOffset.Now);
                }
            }
        }

        public (SchematicMap map, LocationConverter locationConverter) GetSchematicMapAndLocationConverter(Guid Id)
        {
            lock (m_LocationConvertersByMapId)
            {
                if (m_LocationConvertersByMapId.TryGetValue(Id, out var cached))
                {
                    return cached;
                }

                // The lock is held during the database fetch, so callers for any map ID wait until
                // it finishes.
                using (var session = m_Instance.IntegritiAPI.CreateSession())
                    cached.map = session.GetObject<SchematicMap>(Id);
                cached.locationConverter = new LocationConverter(cached.map);

                m_LocationConvertersByMapId[Id] = cached;
                return cached;
            }
        }

        internal void UpdateTagStates(ICollection<Tag> tags)
        {
            // Must run before the loop so that GetAssetState can find states for newly loaded or
            // created assets.
            LoadAssetsForTags(tags);

            var updatedStates = new HashSet<RTLSAssetState>();
            foreach (var tag in tags)
            {
                // Null when no asset matches the tag and automatic creation is off; such tags are
                // skipped.
                var dbState = GetAssetState(tag.ID);

                if (dbState != null)
                {
                    var state = tag.States.States.FirstOrDefault(s => s.ID == (int)StateID.TagState);
                    if (state != null)
                    {
                        var newState = state.StatusID == (int)StatusID.TagMissing
                                        ? RTLSTagState.Lost
                                        : RTLSTagState.Tracking;

                        // The state is changed only when the reported timestamp differs from the
                        // stored StateData, so a repeated report is not saved again.
                        if (state.Timestamp != dbState.StateData)
                        {
                            dbState.State = newState;
                            dbState.StateData = state.Timestamp;
                            updatedStates.Add(dbState);
                        }
                    }

			        // Check battery state
			        if (dbState.BatteryState != RTLSTagBatteryState.Low)
			        {
				        var batteryState = tag.States.States.FirstOrDefault(s => s.ID == (int)StateID.LowBatteryState);
				        // Once set to Low, the battery state is no longer checked here and this
				        // method never sets it back.
				        if (batteryState is { StatusID: 1000000000 })
                        {
					        dbState.BatteryState = RTLSTagBatteryState.Low;
					        // The HashSet saves a state once even when both the status and battery
					        // branches add it.
					        updatedStates.Add(dbState);
				        }
			        }
                }
            }
            // Saving also stamps the cache entries with the current time, which delays their
            // expiry.
            SaveAssetStates(updatedStates);
        }

        internal void LoadAssetsForTags(ICollection<Tag> tags)
        {
            var time = expirationTime;
            var unknownTags = tags.Where(t =>
            {
                if (m_TemporaryCacheOfRtlsAssetStates.TryGetValue(t.ID, out var cached))
                {
                    return time < (DateTimeOffset.Now - cached.time);
                }

                return true;
            }).ToList();

            // When every tag has a fresh cache entry, no session is opened.
            if (unknownTags.Count == 0)
                return;

            // Build cache for tags which are not cached or whose cache has expired
            var assets = new List<RTLSAsset>();
            using var session = m_Instance.IntegritiAPI.CreateSession();
            // Matches assets of this device whose DeviceId equals a tag ID written as a decimal
            // string.
            assets = session.Query<RTLSAsset>().Where(a => a.AssociatedIntegratedDevice.ID == m_Instance.Device.ID && unknownTags.Select(tag => tag.ID.ToString()).Contains(a.DeviceId)).ToList() ?? new List<RTLSAsset>();

            lock (m_TemporaryCacheOfRtlsAssetStates)
            {
                foreach (var asset in assets)
                {
                    if (int.TryParse(asset.DeviceId, out var id))
                    {
                        m_TemporaryCacheOfRtlsAssetStates[id] = (asset.State, DateTimeOffset.Now);
                    }
                }

                // Returning here leaves unmatched tags uncached, so they are queried again on the
                // next call.
                if (!m_Instance.SystemData.DeviceData.AutomaticAssetCreation)
                    return;

                // Goes over all tags but skips any now cached, so only tags without a matching
                // asset get a new one.
                foreach (var tag in tags.Where(tag => !m_TemporaryCacheOfRtlsAssetStates.ContainsKey(tag.ID)))
                {
                    // Falls back to the type's short name when the label is null or empty. Example:
                    // label "", short name "T1", serial 42 gives "T1 (42)".
                    var name = !string.IsNullOrEmpty(tag.Label) ? tag.Label : tag.TypeShortName;
                    var asset = DeviceHelper.CreateOrUpdateRTLSAsset(new List<RTLSAsset>(), m_Instance.Device.ID, tag.ID.ToString(), $"{name} ({tag.Number})");
                    session.Save(asset);
                    // Caching the new asset's state lets UpdateTagStates update it in the same
                    // pass.
                    m_TemporaryCacheOfRtlsAssetStates[tag.ID] = (asset.State, DateTimeOffset.Now);
                }
            }
        }

        /// <summary>
        /// Returns true only when the position is accepted; on false neither the baseline nor the
        /// state is changed.
        /// </summary>
        public bool UpdateAssetLocation(Location location, DateTimeOffset timestamp, Guid mapId, RTLSAssetState dbAssetState, int tagID)
        {
            if (location.Point == null)
                return false;

            var relevantArea = m_Instance.SystemData.Floors?.FirstOrDefault(a => a.ID == location.FloorID);
            // Width and Height must be positive because they are the divisors in the scaling
            // below; a missing floor list or floor also ends here.
            if (relevantArea is not { Width: > 0, Height: > 0})
                return false;

            // Sanity checks against the last known position
            var newLocation = (location, timestamp);
            // A tag's first position skips the filter and becomes the baseline.
            if (m_LastKnownLocations.TryGetValue(tagID, out var lastKnownPosition))
            {
                // if our new position has not moved enough from the last known position we discard
                if (!IsNewLocationValid(lastKnownPosition, newLocation, relevantArea))
                    return false; // discard
            }

            // Store the last known position
            m_LastKnownLocations[tagID] = newLocation;

            // Update Real World World position
            var mapData = GetSchematicMapAndLocationConverter(mapId);
            var map = mapData.map;
            var converter = mapData.locationConverter;

            // Scales floor units to map units: X 50 on a floor 100 wide with a map 2000 wide gives
            // worldX 1000.
            var worldX = (double)(location.Point.X * map.Width) / (double)relevantArea.Width;
            var worldY = (double)(location.Point.Y * map.Height) / (double)relevantArea.Height;

            var schematicLocation = converter.ConvertPositionToLocation(new Vec2D(worldX, worldY));
            // The new coordinates are not saved here; they are saved when the moving timer clears
            // IsMoving.
            dbAssetState.XPosition = schematicLocation.X;
            dbAssetState.YPosition = schematicLocation.Y;

            // Start Tag Timer 
            SetTagMoving(tagID, dbAssetState);

            // Update location by sending new state
            m_Instance.LoggingOracle.LogRTLSPositionUpdated(dbAssetState.AssociatedAsset, m_Instance.Device, timestamp, "");

            return true;
        }

        /// <summary>
        /// The checks run in order, so a floor or building change is accepted before the distance
        /// and age tests; since the baseline moves only on acceptance, small drifts add up until
        /// one passes.
        /// </summary>
        private bool IsNewLocationValid((Location location, DateTimeOffset timestamp) lastKnownLocation, (Location location, DateTimeOffset timestamp) newLocation, Area area)
        {
            // Empty location?
            if (newLocation.location.Point == null)
                return false;

            // If previous is empty then any new location is valid.
            if (lastKnownLocation.location.Point == null)
                return true;

            // Any movement to a different floor or building is accepted
            if (lastKnownLocation.location.FloorID != newLocation.location.FloorID
                || lastKnownLocation.location.BuildingID != newLocation.location.BuildingID)
                return true;

            // Unchanged position
            if (lastKnownLocation.location.Point.X == newLocation.location.Point.X
                && lastKnownLocation.location.Point.Y == newLocation.location.Point.Y)
                return false;

            // If greater than 2 minutes, update.
            if (newLocation.timestamp - lastKnownLocation.timestamp >= TimeSpan.FromMinutes(2))
                return true;

            // Only accept movements of at least the configured tolerance on either axis.
            var isDeltaAllowedX = Math.Abs(newLocation.location.Point.X - lastKnownLocation.location.Point.X) >= area.Width * m_Instance.SystemData.DeviceData.PositionChangeToLog / 100d;
            var isDeltaAllowedY = Math.Abs(newLocation.location.Point.Y - lastKnownLocation.location.Point.Y) >= area.Height * m_Instance.SystemData.DeviceData.PositionChangeToLog / 100d;
            // With a floor width of 200 and PositionChangeToLog of 5, X must move at least 10; a
            // move of 12 on X is accepted even if Y is unchanged.
            return isDeltaAllowedX || isDeltaAllowedY;
        }


        // Sets the tag as moving. After a set number of seconds the "MovingTimerCleanup" will be called
        // which sets the tag as stationary. Re-calling this method will reset the timer (Pushes back the time before tag is
        // considered Stationary).

        public void SetTagMoving(int tagID, RTLSAssetState dbAssetState)
        {
            // The timer's callback always receives the state object given when this tag's timer
            // was created, not the one from later calls.
            if (!m_TimersForTagMoving.TryGetValue(tagID, out var timer))
            {
                timer = new Timer(MovingTimerCleanup, dbAssetState, Timeout.Infinite, Timeout.Infinite);
                m_TimersForTagMoving[tagID] = timer;
            }

            var timeDueMoving = (int)m_Instance.SystemData.DeviceData.TagInMotionTime.TotalMilliseconds;
            // An infinite period makes the timer fire once, and each call restarts the countdown
            // from TagInMotionTime.
            timer.Change(timeDueMoving, Timeout.Infinite);
            dbAssetState.IsMoving = true;
        }

        /// <summary>
        /// Runs on a timer thread once no position has been accepted for TagInMotionTime; the timer
        /// is kept for the tag's next movement.
        /// </summary>
        private void MovingTimerCleanup(object state)
        {
            // Set not moving
            var newState = (RTLSAssetState)state;
            newState.IsMoving = false;

            // Submit Update 
            using var session = m_Instance.IntegritiAPI.CreateSession();
            // A new session is opened here because the callback runs outside any caller's session.
            session.Save(newState);
        }
    }
}
