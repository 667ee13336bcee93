/*
 * Caches, per door list ID, whether any of its doors appears in the device data's LocksList and
 * which doors do. The data comes from an entity monitor that watches DoorList changes. Initialise
 * must run before Start, because Initialise creates the monitor that Start polls. Each non-empty
 * batch updates the cache and advances the monitor's synced row version. Entries newer than the
 * Initialise row version are then passed on through CacheUpdated.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using Sentinels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SaltoPlugin
{
    /// <summary>
    /// A new instance has SaltoDoorIDs null and IsSaltoZone false until UpdateCachedInfo fills
    /// both.
    /// </summary>
    public class SaltoCachedDoorListInfo
    {
        HashSet<long> saltoLinkedDevices;
        bool saltoZone;

        public SaltoCachedDoorListInfo()
        {

        }

        public HashSet<long> SaltoDoorIDs
        {
            get { return saltoLinkedDevices; }
            set { saltoLinkedDevices = value; }
        }
        public bool IsSaltoZone
        {
            get { return saltoZone; }
            set { saltoZone = value; }
        }
    }
    public class SaltoDoorListCache
    {
        #region Variables

        protected Dictionary<long, SaltoCachedDoorListInfo> m_cachedInfo = new Dictionary<long, SaltoCachedDoorListInfo>();
        SaltoGenericDeviceData m_deviceData = null;
        IApi m_api = null;
        IntegritiEntityMonitor m_monitor = null;
        long m_lastDoorListRowVersion = 0;

        /// <summary>
        /// This is a public delegate field rather than an event. HandleCacheUpdated raises it with
        /// the filtered batch after the cache has been updated.
        /// </summary>
        public EventHandler<List<IRowVersionedObject>> CacheUpdated;

        bool m_bIsProcessing = false;

        #endregion Variables

        #region properties 

        public bool IsProcessing
        {
            get
            {
                return m_bIsProcessing;
            }
            set
            {
                m_bIsProcessing = value;
            }
        }

        #endregion properties

        public SaltoDoorListCache(IApi api, SaltoGenericDeviceData deviceData)
        {
            this.m_deviceData = deviceData;
            this.m_api = api;

            m_cachedInfo = new Dictionary<long, SaltoCachedDoorListInfo>();
        }

        #region Methods

        public void Initialise(long lastRowVersion)
        {
            // This value stays unchanged afterwards, so every later batch is filtered against it
            // rather than against the latest synced version.
            m_lastDoorListRowVersion = lastRowVersion;
            m_monitor = new IntegritiEntityMonitor(m_api, 0L);
            m_monitor.RegisterTypes(new List<Type>() { typeof(DoorList) });
            m_monitor.CachedObjectsChanged += m_monitor_DoorListMonitor_OnUpdateSignal;
            m_monitor.Initialize(lastRowVersion);
            m_monitor.Start();

        }

        public void Start()
        {
            // Throws NullReferenceException if Initialise has not yet created the monitor.
            m_monitor.Poll();
        }
        public void Stop()
        {
            // The null check lets Stop be called even when Initialise never ran.
            if (m_monitor != null)
            {
                m_monitor.CachedObjectsChanged -= m_monitor_DoorListMonitor_OnUpdateSignal;
                m_monitor.Stop();
            }
        }

        void m_monitor_DoorListMonitor_OnUpdateSignal(object sender, IXLAVO.Util.EventArgs<List<IRowVersionedObject>> e)
        {
            // Returning early also keeps Max below from throwing on an empty sequence.
            if (e.Data.Any() == false)
                return;

            UpdateCachedInfo(e.Data);

            // For a batch with row versions 9, 12 and 15, the monitor's synced version becomes 15.
            long lastRowVersion = e.Data.Max(x => x.RowVersion);
            m_monitor.LastSyncedRowVersion = lastRowVersion;


            // With an Initialise row version of 10, that batch forwards only the 12 and 15
            // entries, although the 9 entry still updated the cache.
            List<IRowVersionedObject> signalToSend = e.Data.Where(x => x.RowVersion > m_lastDoorListRowVersion).ToList();

            HandleCacheUpdated(signalToSend);
        }

        protected virtual void UpdateCachedInfo(List<IRowVersionedObject> e)
        {
            foreach (IRowVersionedObject item in e)
            {
                if (item is DoorList)
                {
                    DoorList doorList = item as DoorList;
                    // Both properties are recomputed from the list's current doors on each change,
                    // so old door IDs are replaced, not merged.
                    if (m_cachedInfo.ContainsKey(doorList.ID) == false)
                        m_cachedInfo[doorList.ID] = new SaltoCachedDoorListInfo();

                    // Example: doors 4, 7 and 9, with only 7 in LocksList, give IsSaltoZone true
                    // and SaltoDoorIDs {7}.
                    List<Door> saltoDoors = doorList.Doors.Where(x =>
                                    (m_deviceData.LocksList.Contains(x.ID)))
                                             .ToList();

                    m_cachedInfo[doorList.ID].IsSaltoZone = saltoDoors.Any();
                    // When no door matches, an empty set is stored instead of null, so entries
                    // written here carry a non-null set.
                    m_cachedInfo[doorList.ID].SaltoDoorIDs = saltoDoors.Any() == true ? saltoDoors.Select(x => x.ID).ToHashSet<long>() : new HashSet<long>();
                }
                else if (item is DeletedEntity)
                {
                    DeletedEntity delEnt = item as DeletedEntity;
                    if (delEnt.Entity is DoorList)
                    {
                        if (m_cachedInfo.ContainsKey(delEnt.Entity.ID))
                        {
                            bool rem = m_cachedInfo.Remove(delEnt.Entity.ID);
                        }
                    }
                }
            }
        }


        private void HandleCacheUpdated(List<IRowVersionedObject> e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value
            // if handlers are detached in between.
            EventHandler<List<IRowVersionedObject>> handler = CacheUpdated;
            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        /// <summary>
        /// Method to check whether a doorlist device has been accociated with a salto device
        /// </summary>
        /// <returns>boolean indicating whether the device is a salto zone</returns>
        public bool IsSaltoZone(long id)
        {
            SaltoCachedDoorListInfo info = null;
            // An uncached ID returns false, the same result as a cached list with no Salto doors.
            if (m_cachedInfo.TryGetValue(id, out info) == false)
                return false;

            return info.IsSaltoZone;
        }

        /// <summary>
        /// Method to get linked salto device
        /// </summary>
        /// <returns>the cached info of the door list, or null if it is not cached</returns>
        public SaltoCachedDoorListInfo GetCachedInfo(DoorList dList)
        {
            SaltoCachedDoorListInfo info = null;
            // Callers must handle null for door lists that were never seen in a batch or were
            // deleted.
            if (m_cachedInfo.TryGetValue(dList.ID, out info) == false)
                return null;

            return info;
        }
        #endregion Methods

    }
}
