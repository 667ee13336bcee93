/*
 * Implements the connection interface over the REST client, turning user, module, region, cabinet
 * and event-definition operations into client calls. Connect must run before any other operation,
 * because it creates the client that every method uses. Updating an existing user first reconciles
 * its region and item access group links against the server copy by primary key, then posts the
 * user itself. Disconnect only clears the flag and keeps the client.
 */
using System.Collections.Generic;
using System.Linq;

namespace TrakaPlugin
{
    // implements ITrakaConnection interface
    public class TrakaRESTConnection : ITrakaConnection
    {
        private TrakaDeviceData m_deviceData;
        private TrakaRESTClient m_restClient;
        /// <summary>
        /// Exposed through Connected and changed only by Connect and Disconnect; no other method
        /// reads it.
        /// </summary>
        private bool m_connected;

        public TrakaRESTConnection() {}

        public TrakaConnectionType ConnectionType
        {
            get { return TrakaConnectionType.Traka; }
        }

        public bool Connected
        {
            get { return m_connected; }
            private set { m_connected = value; }
        }

        /// <summary>
        /// Calling this again replaces the earlier device data and client; the logging source name
        /// is fixed.
        /// </summary>
        public void Connect(TrakaDeviceData deviceData)
        {
            m_deviceData = deviceData;

            // Create the rest client.
            m_restClient = new TrakaRESTClient(m_deviceData, new IXLAVO.Integration.Util.LoggingOracle("TrakaTest"));

            Connected = true;
        }

        public void Disconnect()
        {
            Connected = false;
        }

        /// <summary>
        /// For an existing user the link reconciliation runs first; in both cases the user is then
        /// posted to "users".
        /// </summary>
        public void AddOrUpdateUser(TrakaUser user)
        {
            if (m_restClient.CheckResourceExists("users", user.PrimaryKey))
            {
                UpdateUser(user);
            }

            m_restClient.AddOrUpdateResource<TrakaUser>("users", user);
        }

        private void UpdateUser(TrakaUser user)
        {
            TrakaUser userFromServer = m_restClient.GetResource<TrakaUser>("users", user.PrimaryKey);

            // Links are matched only by PrimaryKey: with local regions A and B and server regions
            // B and C, A is posted, C is deleted and B is left alone.
            IEnumerable<TrakaRegion> regionsNeedingPost = user.Regions.Where(r => !userFromServer.Regions.Any(r2 => r.PrimaryKey == r2.PrimaryKey));
            IEnumerable<TrakaRegion> regionsNeedingDelete = userFromServer.Regions.Where(r => !user.Regions.Any(r2 => r2.PrimaryKey == r.PrimaryKey));

            foreach (TrakaRegion region in regionsNeedingPost)
            {
                string resourceString = "/users/ID={0}/regions/ID={1}";
                // The post body is the server's copy of the user, sent to the path that names both
                // the user and the region.
                m_restClient.AddOrUpdateResource<TrakaUser>(string.Format(resourceString, userFromServer.PrimaryKey, region.PrimaryKey), userFromServer);
            }

            foreach (TrakaRegion region in regionsNeedingDelete)
            {
                string resourceString = "/users/ID={0}/regions";
                // DeleteResource appends "/ID=" and the region key, giving
                // "/users/ID=<user>/regions/ID=<region>".
                m_restClient.DeleteResource(string.Format(resourceString, userFromServer.PrimaryKey), region.PrimaryKey);
            }

            // Item access groups use the same diff as regions, but the posted body is the group
            // itself rather than the user.
            IEnumerable<TrakaItemAccessGroup> itemAccessGroupsNeedingPost
                = user.ItemAccessGroups.Where(iag => !userFromServer.ItemAccessGroups.Any(iag2 => iag.PrimaryKey == iag2.PrimaryKey));
            IEnumerable<TrakaItemAccessGroup> itemAccessGroupsNeedingDelete
                = userFromServer.ItemAccessGroups.Where(iag => !user.ItemAccessGroups.Any(iag2 => iag2.PrimaryKey == iag.PrimaryKey));

            foreach (TrakaItemAccessGroup itemAccessGroup in itemAccessGroupsNeedingPost)
            {
                string resourceString = "/users/ID={0}/ItemAccessGroups/ID={1}";
                m_restClient.AddOrUpdateResource(string.Format(resourceString, userFromServer.PrimaryKey, itemAccessGroup.PrimaryKey), itemAccessGroup);
            }

            foreach (TrakaItemAccessGroup itemAccessGroup in itemAccessGroupsNeedingDelete)
            {
                string resourceString = "/users/ID={0}/ItemAccessGroups";
                m_restClient.DeleteResource(string.Format(resourceString, userFromServer.PrimaryKey), itemAccessGroup.PrimaryKey);
            }
        }

        public void DeleteUser(string userID)
        {
            m_restClient.DeleteResource("users", userID);
        }

        public void RegisterIntegrationModule(TrakaModule module)
        {
            m_restClient.AddOrUpdateModule(module);
        }

        public void RemoveIntegrationModule(string moduleName)
        {
            m_restClient.RemoveModule(moduleName);
        }

        public string GetVersion()
        {
            return m_restClient.GetIntegrationEngineVersion();
        }

        public bool CheckUserExists(string userID)
        {
            return m_restClient.CheckResourceExists("users", userID);
        }

        /// <summary>
        /// These reads go through the client's paged loop, so each returns the records from every
        /// page; ToList returns a new list.
        /// </summary>
        public List<TrakaItemAccessGroup> GetAllItemAccessGroups()
        {
            return m_restClient.GetRecordsFromSystem<TrakaItemAccessGroup>("/itemaccessgroups").ToList();
        }

        public List<TrakaRegion> GetAllRegions()
        {
            return m_restClient.GetRecordsFromSystem<TrakaRegion>("/regions").ToList();
        }

        public List<TrakaCabinetSystem> GetAllCabinets()
        {
            return m_restClient.GetRecordsFromSystem<TrakaCabinetSystem>("/cabinets").ToList();
        }

        public List<TrakaEventDefinition> GetAllEventDefinitions()
        {
            // Event definitions come from a single unpaged request rather than the paged loop.
            return m_restClient.GetEventDefinitions().ToList();
        }

        public List<TrakaItemAccessGroup> GetItemAccessGroupsByRegion(string regionID)
        {
            // Returns the client's list directly, read page by page from
            // "/regions/ID=<region>/itemaccessgroups".
            return m_restClient.GetRecordsFromRegion<TrakaItemAccessGroup>("/itemaccessgroups", regionID);
        }

        public void PingIntegrationModule(string moduleName)
        {
            // The boolean is not used: a missing module returns quietly, and any status other than
            // 200 or 404 throws from CheckModuleExists.
            bool pingResponse = m_restClient.CheckModuleExists(moduleName);
        }
    }
}
