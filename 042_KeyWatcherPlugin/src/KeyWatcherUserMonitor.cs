using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// The user sync of one device, written from its callers: the description starts it with the
    /// device's system data and stops it (StopDataSync); the event monitor reads its map of
    /// platform users to KeyWatcher users; its state (KeyWatcherStateData: the last row version
    /// and that map) is kept in the host's state cache. Users whose IsKeyWatcherUser custom field
    /// is checked are added to the KeyWatcher system through the shared system user manager (the
    /// centre connection) and to the configured site; users unchecked or deleted are removed.
    /// </summary>
    public class KeyWatcherUserMonitor : EntitySyncManager
    {
        /// <summary>Created by the first device whose settings are valid for this host.</summary>
        public static KeyWatcherSystemUserManager CentreConnection { get; set; }

        public static KeyWatcherSystemUserManager CreateCentreConnection(IApi api, IHostInterface hostInterface, KeyWatcherConnectionDetails connectionDetails, Guid deviceID)
        {
            KeyWatcherSystemUserManager manager = new KeyWatcherSystemUserManager(api, hostInterface, connectionDetails, deviceID);
            KeyWatcherSystemUserManager.Initialise(manager);
            return manager;
        }

        public XmlDictionary<long, SiteUserDetails> m_integritiToKeyWatcherUserMap;

        private readonly KeyWatcherSystemData m_systemData;
        private readonly KeyWatcherStateData m_stateData;

        public KeyWatcherUserMonitor(DeviceInfo device, KeyWatcherSystemData systemData, IApi api, IHostInterface hostInterface, KeyWatcherPluginDescription.ConnectionStatus status, LoggingOracle loggingOracle)
            : base(device.ID, api, hostInterface, "KeyWatcher", loggingOracle, device)
        {
            m_systemData = systemData;
            m_stateData = hostInterface.RetrieveStateCache(device.ID).DeserializeItem<KeyWatcherStateData>() ?? new KeyWatcherStateData();
            m_integritiToKeyWatcherUserMap = m_stateData.IntegritiToKeyWatcherUserMap;

            ConnectionStateUpdate += (sender, e) => status.SetUserMonitorState(e.Data.State, e.Data.Message);
            RowVersionUpdate += (sender, e) => { m_stateData.LastRowVersion = e.Data; PersistState(); };

            if (systemData.DeviceData.SyncUsers)
            {
                Start(m_stateData.LastRowVersion);
            }
        }

        public void StopDataSync()
        {
            Stop();
        }

        protected override List<Type> GetSyncableTypes()
        {
            return new List<Type> { typeof(User) };
        }

        protected override void ProcessEntityChanges(List<IRowVersionedObject> data)
        {
            KeyWatcherConnectionDetails details = m_systemData.DeviceData;
            SiteDetails site;
            if (!m_systemData.SiteNameToIDMap.TryGetValue(details.KeyWatcherSiteName ?? "", out site))
            {
                throw new Exception("KeyWatcher site " + details.KeyWatcherSiteName + " is not known: refresh the device");
            }

            KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(details, m_deviceInfo.ID);

            foreach (IRowVersionedObject entry in data)
            {
                User user = entry as User ?? (entry as DeletedEntity)?.Entity as User;
                if (user == null)
                    continue;

                bool isKeyWatcherUser = entry is User && (user.CustomFieldAccessor[details.CustomFieldIsKeyWatcherUser] as bool? ?? false);
                if (isKeyWatcherUser)
                {
                    if (!CentreConnection.UpdateSystemUser(details, m_deviceInfo.ID, site.ID, user, m_logOracle))
                        continue;

                    int systemUserID = CentreConnection.GetSystemUserID(details, user.ID);
                    int touchID = CentreConnection.GetSystemUserTouchID(details, user.ID);
                    KWAdminSite.MW_User siteUser = new KWAdminSite.MW_User
                    {
                        mID = systemUserID,
                        SuID = systemUserID,
                        mFName = user.Name,
                        mKWTUserID = touchID,
                        mProfileID = ProfileID(site, user.CustomFieldAccessor[details.CustomFieldKeyWatcherUserProfile] as string),
                        mKWTUserAccLevel = Convert.ToInt32(user.CustomFieldAccessor[details.CustomFieldKeyWatcherTrueTouchAccessLevel] ?? 0),
                    };
                    if (connection.AddOrUpdateSiteUser(site.ID, siteUser, m_logOracle))
                    {
                        m_integritiToKeyWatcherUserMap[user.ID] = new SiteUserDetails(systemUserID, user.Name, touchID);
                    }
                }
                else if (m_integritiToKeyWatcherUserMap.TryGetValue(user.ID, out SiteUserDetails siteUser))
                {
                    if (connection.DeleteKeyWatcherUser(site.ID, siteUser.ID, m_logOracle))
                    {
                        CentreConnection.RemoveSystemUser(details, site.ID, m_deviceInfo.ID, user, m_logOracle);
                        m_integritiToKeyWatcherUserMap.Remove(user.ID);
                    }
                }
            }
            m_logOracle.WriteToLog(LogLevel.Debug, $"KeyWatcher user sync processed {data.Count} changes");
            PersistState();
        }

        /// <summary>The site's profile of that name (from the last refresh), or -1.</summary>
        private int ProfileID(SiteDetails site, string profileName)
        {
            m_systemData.UserProfileMap.TryGetValue(site.ID, out List<ProfileDetails> profiles);
            return profiles?.FirstOrDefault(p => p.Name == profileName)?.ID ?? -1;
        }

        private void PersistState()
        {
            m_hostInterface.SetStateCache(m_deviceInfo.ID, m_stateData.SerializeItem());
        }
    }
}
