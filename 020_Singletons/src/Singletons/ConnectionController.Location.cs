/*
 * Collects IDs from position-change messages and hands them in batches to binders kept in a list
 * that all watchers share. Subscribe creates two binders, adds them to that static list and
 * attaches ReceiveMessages to the messaging service. Each PositionChangedMessage ID goes into a
 * locked set, and a one-second ThrottledAction is asked to debounce FlushPendingIdentifiers. A
 * flush takes the whole set out under the lock and passes it to each bound binder. SchematicBounds
 * holds a polygon with its floor-level bounding box and a centre point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using System.Data.Common;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Logging;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Messages;

namespace Singletons
{
    public class SchematicBounds
    {
        public SchematicBounds( ILocationProvider ilp, List<Vec2D> bounds )
        {
            Bounds = bounds;
            BoundingBox = bounds.BoundingBox();

            // Both Z limits are set to the provider's floor depth, so the box is flat at that
            // floor level.
            BoundingBox.MinZ = BoundingBox.MaxZ = ilp.FloorDepth;

            // The centre comes from the provider, not from the bounds list, so it can differ from
            // the box's midpoint.
            CentrePoint = new Vec2D( ilp.CentreX(), ilp.CentreY());
        }

        public List<Vec2D> Bounds { get; set; }
        public ILocationContainer BoundingBox { get; set; }
        public Vec2D CentrePoint { get; set; }
    }

    public class PositionChangeWatcher
    {
        DatabaseManager serverConnection;
        bool m_locationTreeListenerActive = false;
        ThrottledAction m_throttledLocationChangeTrigger = new ThrottledAction(TimeSpan.FromSeconds(1));
        object m_throttleLocationUpdateLock = new object();
        HashSet<TypedIdentifier> m_updatedLocationIds = new HashSet<TypedIdentifier>();

        /// <summary>
        /// Static, so a flush from any watcher reaches the binders registered by all of them.
        /// </summary>
        static List<IIdentifierBinder> m_dboTypesFloorMonitor = new List<IIdentifierBinder>();

        /// <summary>
        /// The handlers this instance added to the shared list.
        /// </summary>
        List<IIdentifierBinder> m_ownBinders = new List<IIdentifierBinder>();

        public PositionChangeWatcher( DatabaseManager a_connection )
        {
            serverConnection = a_connection;
        }

        public void Subscribe()
        {
            m_ownBinders.Add(new AlertDefinitionIndex(serverConnection));
            m_ownBinders.Add(new LocationBoundsTracker(serverConnection));
            // Count - 2 skips all but the two binders just added, so a repeated Subscribe does not
            // register earlier ones twice.
            m_dboTypesFloorMonitor.AddRange(m_ownBinders.Skip(m_ownBinders.Count - 2));

            serverConnection.MessagingServices.MessageReceived += ReceiveMessages;
            m_locationTreeListenerActive = true;
        }
        public void Unsubscribe()
        {
            // Only detaches if Subscribe ran; the flag is never reset here.
            if (!m_locationTreeListenerActive) return;

            serverConnection.MessagingServices.MessageReceived -= ReceiveMessages;

            foreach (var receiver in m_ownBinders)
            {
                m_dboTypesFloorMonitor.Remove(receiver);
                receiver.Dispose();
            }
            m_ownBinders.Clear();
        }

        private void ReceiveMessages( object sender, MessageReceivedEventArgs e )
        {
            PositionChangedMessage pcm = e.Message as PositionChangedMessage;
            if (pcm == null) return;

            // Add the ID to the HashSet so that at some point the calculation gets triggered
            lock (m_throttleLocationUpdateLock)
                m_updatedLocationIds.Add(pcm.ID);

            m_throttledLocationChangeTrigger.Debounce(FlushPendingIdentifiers, true);
        }
        public void FlushPendingIdentifiers()
        {
            List<TypedIdentifier> updatedLocations;

            lock (m_throttleLocationUpdateLock)
            {
                // Snapshot and clear under the lock, so IDs that arrive while binders run wait for
                // the next flush; the set already merges duplicate IDs.
                updatedLocations = m_updatedLocationIds.ToList();
                m_updatedLocationIds.Clear();
            }

            foreach (var receiver in m_dboTypesFloorMonitor.Where(p => p.IsBound))
            {
                try
                {
                    receiver.BindIdentifiers(updatedLocations);
                }
                catch (Exception ex)
                {
                    // A failing binder is logged, and the loop goes on to the rest.
                    Log.WriteException(LogLevel.ERROR, ex, "Error invoking the {0} within a location tree listener", receiver.GetType().Name);
                }
            }
        }

    }
}
